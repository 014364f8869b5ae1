// Stand-in for UnityEngine.Object: Instantiate, Destroy at the end of the frame, and Unity's null
// test that a destroyed object passes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _lastId;
        internal int id = NextId();
        internal bool destroyed;

        public virtual string name { get; set; }

        internal static int NextId() => ++_lastId;

        public static bool operator ==(Object a, Object b) =>
            a is null ? !Alive(b) : b is null ? !Alive(a) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => id;

        public override string ToString() => name + " (" + GetType().Name + ")";

        private static bool Alive(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Clones the whole object with its children and components; references inside the clone
        /// point at the clone's own parts.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component) (Object) original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = source.CloneTree(map);
            clone.transform.localPosition = source.transform.position;
            clone.transform.localRotation = source.transform.rotation;
            clone.name = source.name + "(Clone)";
            foreach (var copy in map.Values.OfType<MonoBehaviour>())
                Remap(copy, map);
            clone.Woken();
            return (T) map[original];
        }

        private static void Remap(MonoBehaviour copy, Dictionary<Object, Object> map)
        {
            for (var t = copy.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(copy);
                    if (value is Delegate)
                        f.SetValue(copy, null);
                    else if (value is Object o && map.TryGetValue(o, out var mapped))
                        f.SetValue(copy, mapped);
                    else if (value is IList list)
                    {
                        var copied = value is Array array ? (IList) array.Clone() : (IList) Activator.CreateInstance(value.GetType(), list);
                        for (int i = 0; i < copied.Count; i++)
                            if (copied[i] is Object e && map.TryGetValue(e, out var m))
                                copied[i] = m;
                        f.SetValue(copy, copied);
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                Host.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
                obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component) target).gameObject;
            go.keepOnLoad = true;
        }
    }
}
