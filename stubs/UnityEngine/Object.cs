// Stand-in for UnityEngine.Object: names, Unity's "destroyed equals null" rule, deferred Destroy,
// and Instantiate, which copies a whole hierarchy and every component's instance fields by
// reflection, pointing references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Unity's null rule: a destroyed object compares equal to null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        // Destroyed at the end of the current frame, or after t seconds of scaled time.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            UnityHost.ScheduleDestroy(obj, t);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, false, position, rotation);

        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) =>
            Clone(original, parent, worldPositionStays, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            Clone(original, parent, false, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                // A plain asset (Sprite, AudioClip, Material...): a memberwise copy.
                var copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CopyTree(sourceGo, map, pairs);
            root.name = sourceGo.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);

            Transform t = root.transform, st = sourceGo.transform;
            if (parent != null)
            {
                t.localPosition = worldStays ? st.position : st.localPosition;
                t.localRotation = worldStays ? st.rotation : st.localRotation;
                t.localScale = worldStays ? st.lossyScale : st.localScale;
                t.SetParent(parent, worldStays);
            }
            else
            {
                t.localPosition = st.position;
                t.localRotation = st.rotation;
                t.localScale = st.lossyScale;
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;

            // The copy is built as an asset (no lifecycle calls) and enters the scene once placed,
            // unless it was parented into an asset.
            if (parent == null || !parent.gameObject.isAsset) UnityHost.AddToScene(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform.GetType(), asset: true);
            go.tag = src.tag;
            go.activeSelfValue = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            var tr = go.transform;
            tr.localPosition = src.transform.localPosition;
            tr.localRotation = src.transform.localRotation;
            tr.localScale = src.transform.localScale;
            pairs.Add((src.transform, tr));
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children)
            {
                var cgo = CopyTree(child.gameObject, map, pairs);
                cgo.transform.parentTransform = tr;
                tr.children.Add(cgo.transform);
            }
            return go;
        }

        // Fields declared below these base classes belong to the stand-in's own bookkeeping.
        static bool IsEngineBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledValue = b.enabledValue;
            for (Type t = from.GetType(); t != null && !IsEngineBase(t) && t != typeof(object); t = t.BaseType)
            {
                // Every instance field is copied in this stub, private fields and those marked
                // NonSerialized included; Unity's Instantiate copies only serialized fields and
                // leaves the rest at the values the new instance's constructor gives them.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object) return value;
            // A UnityEvent becomes a new empty event in this stub, unlike Unity, where Instantiate
            // copies the event's persistent listeners along with the rest of the serialized data.
            if (value is Events.UnityEvent) return Activator.CreateInstance(value.GetType());
            Type type = value.GetType();
            if (value is Array arr)
            {
                var copy = (Array)arr.Clone();
                if (arr.Rank == 1 && !type.GetElementType().IsValueType)
                    for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // Unity serialises [Serializable] classes of the game by value.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System")
                && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                map[value] = copy;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }

    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
