// Stand-in for UnityEngine.Object (Unity engine): fake-null equality, Destroy, Instantiate, FindObjectOfType.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        internal Object MemberwiseCopy()
        {
            var o = (Object)MemberwiseClone();
            o.destroyed = false;
            return o;
        }

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object x, Object y) => x is null ? IsNull(y) : y is null ? x.destroyed : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => EngineHost.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => EngineHost.Destroy(obj, t);
        public static void DestroyObject(Object obj) => EngineHost.Destroy(obj, 0f);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null) return;
            var t = go.transform;
            while (t.mParent is not null) t = t.mParent;
            if (t.gameObject.mScene != EngineHost.AssetScene) t.gameObject.mScene = EngineHost.DontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.LiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static Object Instantiate(Object original) => EngineHost.Clone(original, null, false);
        public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)EngineHost.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)EngineHost.Clone(original, parent, worldPositionStays);
    }
}
