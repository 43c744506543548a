// Stand-in for UnityEngine.Transform and RectTransform (Unity engine): parent/children order, siblings, positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            // World position here is the parent's position plus localPosition, ignoring parent
            // rotation and scale, unlike Unity, which applies both.
            get { return mParent is null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent is null ? value : value - mParent.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                var p = mParent is null ? new Vector3(1f, 1f, 1f) : mParent.lossyScale;
                return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
            }
        }

        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Direct children by name (inactive included); "a/b" walks a path.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }

        IList Siblings => mParent is null ? (IList)EngineHost.roots : mParent.children;
        object Self => mParent is null ? gameObject : (object)this;

        public int GetSiblingIndex() => Siblings.IndexOf(Self);

        public void SetSiblingIndex(int index)
        {
            var s = Siblings;
            s.Remove(Self);
            s.Insert(Mathf.Clamp(index, 0, s.Count), Self);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var go = gameObject;
            bool was = go.activeInHierarchy;
            var world = position;
            int scene = Root().gameObject.mScene;
            if (mParent is null) EngineHost.roots.Remove(go); else mParent.children.Remove(this);
            mParent = p;
            if (p is null)
            {
                go.mScene = scene;
                EngineHost.roots.Add(go);
            }
            else p.children.Add(this);
            if (worldPositionStays) position = world;
            bool now = go.activeInHierarchy;
            if (!was && now) EngineHost.Activate(go);
            else if (was && !now) EngineHost.Deactivate(go);
        }

        Transform Root()
        {
            var t = this;
            while (t.mParent is not null) t = t.mParent;
            return t;
        }

        // Children by index, live, as Unity's enumerator (children destroyed with Destroy stay until the end of the frame).
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++) yield return GetChild(i);
        }

        // AddComponent<RectTransform>() on an object that has a plain Transform: the new one takes its place.
        internal Transform Replace(Transform n)
        {
            n.gameObject = gameObject;
            n.mParent = mParent;
            n.children = children;
            n.localPosition = localPosition; n.localScale = localScale; n.eulerAngles = eulerAngles; n.rotation = rotation;
            if (mParent is not null) mParent.children[mParent.children.IndexOf(this)] = n;
            foreach (var c in children) c.mParent = n;
            var comps = gameObject.components;
            comps[comps.IndexOf(this)] = n;
            destroyed = true;
            return n;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// The rect here is always centred on the origin, which Unity gives only for a pivot of
        /// (0.5, 0.5).
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
    }
}
