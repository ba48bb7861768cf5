// Stand-in for the game engine (UnityEngine): objects, their components and behaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            // The clone keeps the source's exact name, whereas Unity appends "(Clone)"; the tests
            // find spawned objects by these plain names.
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.transform = source.transform.Copy();
            // Components are shallow copies of the original's.
            foreach (Component c in source.components)
            {
                Component copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.activeSelf = source.activeSelf;
            Engine.Awake(clone);
            if (original is GameObject)
                return (T)(Object)clone;
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            Transform t = clone is GameObject g ? g.transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        // Removes the object t seconds of game time later.
        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject can be passed here, because a component fails the cast, whereas
            // Unity's Destroy also removes a single component.
            Engine.Destroy((GameObject)obj, t);
        }

        // A destroyed object, or a component of one, equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = Gone(a), bGone = Gone(b);
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        static bool Gone(Object o) => (object)o == null || ((o as Component)?.gameObject ?? o as GameObject)?.destroyed == true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();
        // Set when a timed destroy or a scene load removes it.
        internal bool destroyed;
        // A prefab lives outside the scene: it is not run, hit or shown until it is cloned.
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (value)
                Engine.Awake(this);
            else
                Engine.Stop(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Awake(this);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    // Messages (Awake, Start, Update, OnCollisionEnter2D) are found by name.
    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public void Translate(Vector3 translation)
        {
            // The offset is added along the world axes. Unity's Translate(Vector3) moves along the
            // object's own axes by default, so there a rotation changes the result.
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }

        internal Transform Copy() => (Transform)MemberwiseClone();
    }

    public struct Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    // The host gives an object a collider: a circle with a radius.
    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
