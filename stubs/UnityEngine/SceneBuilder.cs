// Stand-in for Unity (not rebuilt): scenes are not written, so a scene is built from its root scripts.
// A set-up adds the root scripts and links what must be shared; Finish then fills every public field of a
// Unity-object type that is still null with a placeholder named after the field (a GameObject, or a child
// GameObject holding that component, itself filled the same way), gives strings, lists and serializable
// fields the empty values Unity's serializer gives them, and wakes the roots.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public sealed class SceneBuilder
    {
        readonly List<GameObject> roots = new List<GameObject>();
        readonly List<Component> shared = new List<Component>();
        // Roots wait under an inactive object until the set-up ends, so that none wakes before it is linked.
        readonly GameObject stage = new GameObject("(loading)") { activeSelfFlag = false };

        /// <summary>A root object holding a T; it wakes when the set-up ends, unless the set-up hid it.</summary>
        public T Add<T>(string name = null) where T : Component
        {
            return (T)Engine.Attach(Root(name ?? typeof(T).Name), typeof(T));
        }

        /// <summary>A root object with no script (an object that scripts find by name).</summary>
        public GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(stage.transform, false);
            roots.Add(go);
            return go;
        }

        /// <summary>Another component on the same object as the owner.</summary>
        public T AddTo<T>(Component owner) where T : Component { return (T)Engine.Attach(owner.gameObject, typeof(T)); }

        /// <summary>A child object holding a T under the owner's object.</summary>
        public T AddChild<T>(Component owner, string name) where T : Component
        {
            var go = new GameObject(name) { placeholder = true };
            go.transform.SetParent(owner.transform, false);
            return (T)Engine.Attach(go, typeof(T));
        }

        /// <summary>The one object of its type in the scene: every field of that type gets it.</summary>
        public T Share<T>(T component) where T : Component
        {
            shared.Add(component);
            return component;
        }

        internal void Finish()
        {
            foreach (GameObject root in roots) FillTree(root);
            foreach (GameObject root in roots) root.transform.SetParent(null, false);
            Engine.Forget(stage);
        }

        void FillTree(GameObject go)
        {
            foreach (Component c in go.components.ToList()) Fill(c, shared);
            foreach (Transform child in go.transform.children.ToList()) FillTree(child.gameObject);
        }

        static void Fill(Component c, List<Component> chain)
        {
            if (c is Transform || c.GetType().Assembly == typeof(Object).Assembly && !(c is MonoBehaviour)) return;
            chain = new List<Component>(chain) { c };
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(c);
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if (!ReferenceEquals(value, null) || t.IsAbstract) continue;
                    f.SetValue(c, Placeholder(c, f.Name, t, chain));
                }
                else if (value == null) f.SetValue(c, EmptyValue(t));
            }
        }

        static Object Placeholder(Component owner, string name, Type t, List<Component> chain)
        {
            if (t == typeof(GameObject)) return Child(owner, name);
            if (!typeof(Component).IsAssignableFrom(t)) return Named((Object)Activator.CreateInstance(t, true), name);
            Component link = chain.FirstOrDefault(x => t.IsInstanceOfType(x));
            if (link != null) return link;
            GameObject go = Child(owner, name);
            Component made = t == typeof(Transform) || t == typeof(RectTransform) ? go.transform : Engine.Attach(go, t);
            Fill(made, chain);
            return made;
        }

        /// <summary>A child object of the owner's object, standing for a scene object (see GameObject.GetComponent).</summary>
        public static GameObject Child(Component owner, string name)
        {
            var go = new GameObject(name) { placeholder = true };
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        static Object Named(Object o, string name)
        {
            o.name = name;
            return o;
        }

        static object EmptyValue(Type t)
        {
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.IsClass && !t.IsAbstract && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t))
                return Activator.CreateInstance(t);
            return null;
        }

        /// <summary>The fields Unity would serialize: public ones and [SerializeField] ones, not hidden or static.</summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized
                        && !f.IsDefined(typeof(HideInInspector)))
                        yield return f;
        }
    }
}
