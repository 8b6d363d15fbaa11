// Stand-in for the Unity engine: serialized values. Prefabs are blank placeholders whose values come
// from a data file beside them (path.json); Instantiate copies serialized values as Unity does.
//
// Data file: one JSON object per GameObject. "active", "tag", "layer" and "position" (local) set the object;
// "children" holds the child objects by name; every other key names a component (the game's own
// or the engine's) with its field values. A field that holds a GameObject or component takes the
// path of an object inside the prefab ("" is the root; missing objects on the path are added);
// "@path" is the prefab at that path under Resources; art takes a name; an array of such
// references may be given as a count. A reference left out becomes the child named like the
// field (added blank if there is none); null leaves it empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType()) && !t.GetElementType().IsArray;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t == typeof(AnimationCurve) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t);
        }

        static bool IsData(Type t)
        {
            return !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
                   && !t.IsGenericType && t != typeof(AnimationCurve) && !typeof(UnityEventBase).IsAssignableFrom(t) && !t.IsValueType;
        }

        static bool IsSceneRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        /// <summary>As Unity's deserializer does: strings, arrays and lists are never null, [Serializable] fields are instances.</summary>
        internal static void FillDefaults(object target) { FillDefaults(target, 0); }
        static void FillDefaults(object target, int depth)
        {
            // Past this depth, nested [Serializable] instances are no longer created here. Unity's
            // serializer stops at a depth limit of 10.
            if (depth > 6) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) { if (IsData(f.FieldType)) FillDefaults(f.GetValue(target), depth + 1); continue; }
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(target, Activator.CreateInstance(t));
                else if (t == typeof(AnimationCurve) || typeof(UnityEventBase).IsAssignableFrom(t)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsData(t))
                {
                    object v = New(t);
                    f.SetValue(target, v);
                    FillDefaults(v, depth + 1);
                }
            }
        }

        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static Object Blank(Type t, string name)
        {
            Object o;
            if (t == typeof(Texture) || t == typeof(Texture2D)) o = new Texture2D(100, 100);
            else o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            if (typeCache.TryGetValue(name, out Type found)) return found;
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().OrderBy(x => x == engine ? 1 : 0))
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException) { continue; }
                Type t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericType);
                if (t != null) return typeCache[name] = t;
            }
            return typeCache[name] = null;
        }

        // ---- building a prefab from its data file ----

        sealed class Build
        {
            public GameObject root;
            public readonly HashSet<string> nulls = new HashSet<string>();
            public readonly List<KeyValuePair<Component, JsonElement>> values = new List<KeyValuePair<Component, JsonElement>>();
        }

        internal static GameObject BuildPrefab(string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            var go = new GameObject(name, true);
            var b = new Build { root = go };
            Type own = FindType(name);
            if (own != null && own.Assembly != typeof(Object).Assembly) Host.AddComponent(go, own, false);
            string file = Path.Combine(Host.ResourcesPath, path + ".json");
            if (File.Exists(file))
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
                {
                    Node(go, doc.RootElement, b);
                    foreach (var pair in b.values) SetFields(pair.Key, pair.Value, pair.Key.gameObject, b);
                }
            }
            foreach (GameObject g in Host.Subtree(go.transform))
                foreach (Component c in g.components.ToArray())
                    if (!(c is Transform)) Blanks(c, g, b, new HashSet<object>());
            return go;
        }

        static void Node(GameObject go, JsonElement node, Build b)
        {
            foreach (JsonProperty p in node.EnumerateObject())
            {
                switch (p.Name)
                {
                    case "active": go.m_ActiveSelf = p.Value.GetBoolean(); break;
                    case "position": go.m_Transform.m_LocalPosition = (Vector3)Value(typeof(Vector3), p.Value, go, b); break;
                    case "tag": go.tag = p.Value.GetString(); break;
                    case "layer": go.layer = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : LayerMask.NameToLayer(p.Value.GetString()); break;
                    case "children":
                        foreach (JsonProperty c in p.Value.EnumerateObject())
                            Node(Child(go, c.Name), c.Value, b);
                        break;
                    default:
                        Type t = FindType(p.Name);
                        // Here a component name that matches no type stops the whole prefab build
                        // with an exception. Unity instead keeps a missing-script placeholder and
                        // loads the rest.
                        if (t == null) throw new InvalidDataException("Unknown component " + p.Name + " on " + go.name);
                        Component comp = go.GetComponent(t) ?? Host.AddComponent(go, t, false);
                        b.values.Add(new KeyValuePair<Component, JsonElement>(comp, p.Value));
                        break;
                }
            }
        }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name, true);
            child.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(child.m_Transform);
            return child;
        }

        static void SetFields(object target, JsonElement obj, GameObject owner, Build b)
        {
            FieldInfo[] fields = Fields(target.GetType());
            foreach (JsonProperty p in obj.EnumerateObject())
            {
                if (p.Name == "enabled" && target is Behaviour beh) { beh.m_Enabled = p.Value.GetBoolean(); continue; }
                FieldInfo f = fields.FirstOrDefault(x => x.Name == p.Name);
                // Here a data key that matches no serialized field throws. Unity silently drops
                // serialized data for fields that no longer exist.
                if (f == null) throw new InvalidDataException("Unknown field " + p.Name + " of " + target.GetType().Name);
                if (p.Value.ValueKind == JsonValueKind.Null) b.nulls.Add(Key(target, f));
                f.SetValue(target, Value(f.FieldType, p.Value, owner, b));
            }
        }

        static string Key(object target, FieldInfo f) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(target) + "." + f.Name; }

        static object Value(Type t, JsonElement v, GameObject owner, Build b)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t);
            if (t == typeof(Vector2)) { float[] a = Floats(v); return new Vector2(a[0], a[1]); }
            if (t == typeof(Vector3)) { float[] a = Floats(v); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
            if (t == typeof(Color)) { float[] a = Floats(v); return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1f); }
            if (t == typeof(AnimationCurve))
                return new AnimationCurve(v.EnumerateArray().Select(k => new Keyframe(k[0].GetSingle(), k[1].GetSingle())).ToArray());
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                var ev = (UnityEventBase)Activator.CreateInstance(t);
                foreach (JsonElement call in v.EnumerateArray())
                {
                    GameObject target = Resolve(b.root, call.GetProperty("target").GetString());
                    string method = call.GetProperty("method").GetString();
                    object arg = call.TryGetProperty("arg", out JsonElement a) ? (object)a.GetDouble() : null;
                    ev.persistent.Add(new PersistentCall(target.components.First(c => c.GetType().GetMethod(method) != null), method, arg));
                }
                return ev;
            }
            if (t.IsArray || t.IsGenericType)
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.ValueKind == JsonValueKind.Number
                    ? Enumerable.Repeat<object>(null, v.GetInt32()).ToList()
                    : v.EnumerateArray().Select(x => Value(e, x, owner, b)).ToList();
                IList list = t.IsArray ? (IList)Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++) { if (t.IsArray) list[i] = items[i]; else list.Add(items[i]); }
                return list;
            }
            if (IsSceneRef(t))
            {
                string path = v.GetString();
                GameObject go = path.StartsWith("@") ? Resources.Load<GameObject>(path.Substring(1)) : Resolve(b.root, path);
                if (t == typeof(GameObject)) return go;
                return go.GetComponent(t) ?? Host.AddComponent(go, Concrete(t), false);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Blank(t, v.GetString());
            object data = New(t);
            SetFields(data, v, owner, b);
            FillDefaults(data);
            return data;
        }

        static float[] Floats(JsonElement v) { return v.EnumerateArray().Select(x => x.GetSingle()).ToArray(); }

        /// <summary>The object at that path inside the prefab; missing objects on the way are added blank.</summary>
        static GameObject Resolve(GameObject root, string path)
        {
            GameObject go = root;
            if (string.IsNullOrEmpty(path)) return go;
            foreach (string part in path.Split('/'))
            {
                Transform t = go.transform.Find(part);
                go = t != null ? t.gameObject : Child(go, part);
            }
            return go;
        }

        static Type Concrete(Type t)
        {
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(UI.Graphic)) return typeof(UI.Image);
            return t;
        }

        /// <summary>Fills unassigned references with blank children named like the field, and art with blank assets.</summary>
        static void Blanks(object target, GameObject owner, Build b, HashSet<object> seen)
        {
            // Unity leaves an unassigned reference null. This stub instead fills each one unless
            // the data file set it to null explicitly: components and GameObjects get a blank
            // child named like the field (the field name plus the index for list entries), and art
            // gets a blank asset.
            if (!seen.Add(target)) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if ((v as Object) == null && !b.nulls.Contains(Key(target, f)))
                        f.SetValue(target, BlankRef(t, f.Name, owner));
                }
                else if (v is IList list && !(v is string))
                {
                    Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (typeof(Object).IsAssignableFrom(e) && (list[i] as Object) == null) list[i] = BlankRef(e, f.Name + i, owner);
                        else if (list[i] != null && IsData(e)) Blanks(list[i], owner, b, seen);
                    }
                }
                else if (v != null && IsData(t)) Blanks(v, owner, b, seen);
            }
        }

        static Object BlankRef(Type t, string name, GameObject owner)
        {
            if (!IsSceneRef(t)) return Blank(t, name);
            Type c = Concrete(t);
            if (c.IsAbstract) return null;
            Transform existing = owner.transform.Find(name);
            GameObject child = existing != null ? existing.gameObject : Child(owner, name);
            if (t == typeof(GameObject)) return child;
            Component comp = child.GetComponent(t) ?? Host.AddComponent(child, c, false);
            foreach (Component x in child.components.ToArray())
                if (!(x is Transform)) Blanks(x, child, new Build { root = child }, new HashSet<object>());
            return comp;
        }
    }

    /// <summary>Instantiate: copies the whole hierarchy with its serialized values; references inside it point at the copies.</summary>
    static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, Vector3? pos, Quaternion? rot, bool worldStays)
        {
            // Unity's Instantiate copies only serialized values. Here an asset that is neither a
            // GameObject nor a Component goes to Copy, which copies every instance field of the
            // top object, serialized or not.
            if (!(original is GameObject) && !(original is Component)) return (Object)Copy(original, new Dictionary<object, object>(), true);
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
            clone.name = src.name + "(Clone)";
            foreach (GameObject g in Host.Subtree(clone.transform)) g.isAsset = false;
            if (parent != null)
            {
                clone.m_Transform.m_Parent = parent;
                parent.m_Children.Add(clone.m_Transform);
            }
            else Host.AddRoot(clone);
            if (pos.HasValue) { clone.transform.position = pos.Value; clone.transform.rotation = rot.Value; }
            Host.Awaken(clone.transform);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, m_ActiveSelf = src.m_ActiveSelf };
            map[src] = go;
            Transform st = src.m_Transform, t = go.m_Transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            t.isRect = st.isRect; go.m_Transform.sizeDelta = src.m_Transform.sizeDelta;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = Host.AddComponent(go, c.GetType(), false);
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                map[c] = n;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.m_Transform.m_Parent = t;
                t.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serializer.Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, false));
        }

        static object Copy(object v, Dictionary<object, object> map, bool top)
        {
            if (v == null) return null;
            if (v is Object o && !top) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            // Value types, strings and AnimationCurve instances are passed on as they are, so a
            // clone shares the same AnimationCurve object with its original. In Unity, Instantiate
            // gives the clone its own copy of the curve.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is AnimationCurve) return v;
            if (v is UnityEventBase ev)
            {
                var n = (UnityEventBase)Activator.CreateInstance(t);
                foreach (PersistentCall c in ev.persistent)
                    n.persistent.Add(new PersistentCall((Object)Copy(c.target, map, false), c.method, c.arg));
                return n;
            }
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, false), i);
                return n;
            }
            if (v is IList list)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object x in list) n.Add(Copy(x, map, false));
                return n;
            }
            object d = Serializer.New(t);
            if (v is Object)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(d, f.GetValue(v));
                return d;
            }
            CopyFields(v, d, map);
            return d;
        }
    }
}
