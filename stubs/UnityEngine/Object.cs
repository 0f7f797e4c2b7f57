// Engine stand-in: Unity's Object, with the null semantics of destroyed objects, Destroy at the end of
// the frame (or after its delay), Instantiate of prefabs and scene objects, and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";

        public string name { get { return m_Name; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : other == null && m_Destroyed;
        }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, Time.now + t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }

        // What Destroy does when its time comes: game objects and components take their own part.
        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        // Every T on an active scene object (the tests use it to count what the scripts spawned).
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                // Only components are collected, so FindObjectsOfType<GameObject>() gives an empty
                // array here. Unity returns the active game objects.
                if (go.activeInHierarchy) found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }
        public static Object Instantiate(Object original) { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }

        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null)
            {
                // This is a shallow copy: reference fields of the original and the copy point at
                // the same objects. Unity's Instantiate of such an asset copies its serialized
                // data instead.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            GameObject clone = source.CopyHierarchy(map);
            clone.name = source.name + "(Clone)";
            Transform t = clone.transform;
            if (placed)
            {
                t.SetParent(parent, false);
                t.position = position;
                t.rotation = rotation;
            }
            else if (parent != null)
            {
                t.SetParent(parent, false);
            }
            foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
            clone.Enter(source.m_ActiveSelf);
            return original is GameObject ? clone : (Object)map[original];
        }

        // Copies the fields Unity serializes (public or [SerializeField]; every field of the engine's own
        // components, and every behaviour's enabled state), pointing references into the copied
        // hierarchy at the copies; lists and dictionaries are copied, not shared.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            if (from is GameObject || from is Transform) return;
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type type = from.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engine && type != typeof(Behaviour) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // Readonly fields are set too, and dictionaries are copied by Remap. Unity
                    // serializes neither, so in Unity those fields keep what the copy's
                    // constructor and initializers gave.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null) return null;
            if (map.TryGetValue(value, out mapped)) return mapped;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary) copy.Add(entry.Key, Remap(entry.Value, map));
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other object, such as an instance of a [Serializable] class, is shared between
            // the original and the copy here. Unity gives the copy its own instance of such a
            // field.
            return value;
        }
    }
}
