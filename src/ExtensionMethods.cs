/*
 * Extension methods that search a GameObject's hierarchy by exact name, name substring or tag.
 * They return the first match, all matches, or components of a requested type. Each search gathers
 * the tree with GetComponentsInChildren(true), which includes inactive objects and the parent
 * itself, and filters it with Array.Find or Array.FindAll. Single-result methods therefore return
 * the first match in traversal order. A miss never returns null: every method throws a
 * NullReferenceException whose message comes from the two private helpers and names the type, the
 * key and the parent.
 */
using System;

using UnityEngine;

static public class ExtensionMethods
{
    #region GameObject_Methods_Find
    /// <summary>
    /// The parent is searched too, so a parent whose own name matches is returned ahead of any
    /// child.
    /// </summary>
    static public GameObject FindInTree(this GameObject parent, string name)
    {
        var finded = Array.Find(parent.transform.GetComponentsInChildren<Transform>(true), item => item.name == name);

        if (finded != null)
        {
            return finded.gameObject;
        }
        else
        {
            // Callers that can legitimately get no match must catch this exception, because no
            // null result is ever returned.
            throw new NullReferenceException(GetNullReferenceExceptionMessageForName<GameObject>(parent, name));
        }
    }

    static public GameObject FindInTreeWithSubstring(this GameObject parent, string name)
    {
        // Contains is case-sensitive, so "Btn" does not match "BTN_Reset". With a short substring
        // the first partial match can be an unintended object.
        Transform finded = Array.Find(parent.transform.GetComponentsInChildren<Transform>(true), item => item.name.Contains(name));

        if (finded != null)
        {
            return finded.gameObject;
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForName<GameObject>(parent, name));
        }
    }

    static public GameObject[] FindAllInTree(this GameObject parent, string name)
    {
        // FindAll returns an empty array rather than null, so Length is the only sign of a miss
        // here.
        Transform[] finded = Array.FindAll(parent.transform.GetComponentsInChildren<Transform>(true), item => item.name == name);

        if (finded.Length > 0)
        {
            // The converted GameObjects keep the same traversal order as the matches.
            return Array.ConvertAll(finded, item => item.gameObject);
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForName<GameObject[]>(parent, name));
        }
    }
    #endregion

    #region Transform_Methods_Find
    /// <summary>
    /// Only objects carrying a T are considered, so an object with the right name but no T is
    /// skipped. A component's name is its GameObject's name.
    /// </summary>
    static public T FindInTree<T>(this GameObject parent, string name) where T : Component
    {
        var finded = Array.Find(parent.transform.GetComponentsInChildren<T>(true), item => item.name == name);

        if (finded != null)
        {
            return finded;
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForName<T>(parent, name));
        }
    }

    static public T FindInTreeWithSubstring<T>(this GameObject parent, string name) where T : Component
    {
        var finded = Array.Find(parent.transform.GetComponentsInChildren<T>(true), item => item.name.Contains(name));

        if (finded != null)
        {
            return finded;
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForName<T>(parent, name));
        }
    }

    static public T[] FindAllInTree<T>(this GameObject parent, string name) where T : Component
    {
        // If one matching object holds several T components, each of them appears in the result,
        // so the count can exceed the number of matching objects.
        var finded = Array.FindAll(parent.transform.GetComponentsInChildren<T>(true), item => item.name == name);

        if (finded.Length > 0)
        {
            return finded;
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForName<T[]>(parent, name));
        }
    }
    #endregion

    #region Tag_Methods_Find
    static public GameObject FindInTreeWithTag(this GameObject parent, string tag)
    {
        // Plain string equality on tag, so an undefined tag finds nothing and ends in the throw
        // below.
        var finded = Array.Find(parent.transform.GetComponentsInChildren<Transform>(true), item => item.tag == tag);

        if (finded != null)
        {
            return finded.gameObject;
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForTag<GameObject>(parent, tag));
        }
    }

    static public GameObject[] FindAllInTreeWithTag(this GameObject parent, string tag)
    {
        var finded = Array.FindAll(parent.transform.GetComponentsInChildren<Transform>(true), item => item.tag == tag);

        if (finded.Length > 0)
        {
            return Array.ConvertAll(finded, item => item.gameObject);
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForTag<GameObject[]>(parent, tag));
        }
    }

    static public T FindInTreeWithTag<T>(this GameObject parent, string tag) where T : Component
    {
        var finded = Array.Find(parent.transform.GetComponentsInChildren<T>(true), item => item.tag == tag);

        if (finded != null)
        {
            return finded;
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForTag<T>(parent, tag));
        }
    }

    static public T[] FindAllInTreeWithTag<T>(this GameObject parent, string tag) where T : Component
    {
        var finded = Array.FindAll(parent.transform.GetComponentsInChildren<T>(true), item => item.tag == tag);

        if (finded.Length > 0)
        {
            return finded;
        }
        else
        {
            throw new NullReferenceException(GetNullReferenceExceptionMessageForTag<T[]>(parent, tag));
        }
    }
    #endregion

    #region Private_Method
    /// <summary>
    /// For array overloads typeof(T).Name reads like "GameObject[]", which tells single and
    /// multiple searches apart in the message. The &lt;b&gt; tags show as bold in the Unity
    /// console.
    /// </summary>
    static private string GetNullReferenceExceptionMessageForName<T>(GameObject parent, string name)
    {
        return string.Format("<b>{0}</b> with name <b>{1}</b> not found in <b>{2}</b> child game objects", typeof(T).Name, name, parent.name);
    }

    static private string GetNullReferenceExceptionMessageForTag<T>(GameObject parent, string tag)
    {
        return string.Format("<b>{0}</b> with tag <b>{1}</b> not found in <b>{2}</b> child game objects", typeof(T).Name, tag, parent.name);
    }
    #endregion
}
