// Stand-in for UnityEngine.GameObject: components, tag, layer and the active state of a hierarchy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        private bool _active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => _active;

        public bool activeInHierarchy =>
            _active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            if (was != activeInHierarchy)
                ActiveChanged(!was);
        }

        internal void ActiveChanged(bool active)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (active) Host.Wake(behaviour);
                else behaviour.Disable();
            }
            foreach (var child in transform.children.ToList())
                if (child.gameObject._active)
                    child.gameObject.ActiveChanged(active);
        }

        /// <summary>
        /// Runs Awake and OnEnable on this active hierarchy, or holds them while a scene is built.
        /// </summary>
        internal void Woken()
        {
            if (activeInHierarchy)
                ActiveChanged(true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                Host.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string value) => tag == value;

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, _active = _active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
            {
                var clone = component.Clone(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in transform.children)
                child.gameObject.CloneTree(map).transform.Attach(copy.transform);
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy)
                ActiveChanged(false);
            foreach (var child in transform.children.ToList())
                child.gameObject.DestroyNow();
            transform.Attach(null);
            foreach (var component in components)
                component.destroyed = true;
            Host.objects.Remove(this);
            destroyed = true;
        }
    }
}
