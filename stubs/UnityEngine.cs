// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, TMPro): a plain object model that
// lets the plug-in's code run here. Game objects hold components and child transforms;
// AddComponent runs Awake and destroying runs OnDestroy; Instantiate copies a whole hierarchy.
// Nothing renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        /// <summary>
        /// Copies the whole hierarchy of the original with copies of its components. References
        /// to objects inside the hierarchy point at their copies; serializable data is copied by
        /// value. Local position, rotation and scale are kept under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in root.Hierarchy())
            {
                map[go] = Shallow(go);
                foreach (Component component in go.m_components) map[component] = Shallow(component);
            }
            foreach (object copy in map.Values.ToList()) CopyFields(copy, map);

            var rootCopy = (GameObject)map[root];
            rootCopy.name = root.name + "(Clone)";
            // instantiateInWorldSpace is ignored here and the local pose is always kept. In Unity,
            // true keeps the world pose instead.
            rootCopy.transform.SetParent(parent, false);
            return (T)map[original];
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.m_components.Remove(component);
                component.Send("OnDestroy");
                return;
            }
            // Destroying a game object here only detaches it and sends OnDestroy. Its components
            // stay attached and usable, and it never compares equal to null, unlike Unity, where a
            // destroyed object compares equal to null.
            var go = (GameObject)obj;
            go.transform.SetParent(null, false);
            foreach (GameObject child in go.Hierarchy())
                foreach (Component c in child.m_components.ToList()) c.Send("OnDestroy");
        }

        private static object Shallow(object value) =>
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(value, null);

        private static void CopyFields(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Copy(f.GetValue(target), map));
        }

        private static object Copy(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                case string:
                    return value;
                case Object obj:
                    return map.TryGetValue(obj, out object copy) ? copy : obj;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Copy(array.GetValue(i), map), i);
                    return newArray;
                case IList list when list.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (!type.IsClass || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            object data = Shallow(value);
            CopyFields(data, map);
            return data;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        private bool m_active = true;

        public int layer;

        /// <summary>A Transform type among the components takes the place of the plain transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            Attach((Component)Activator.CreateInstance(transformType));
            foreach (Type t in components.Where(t => t != transformType)) Attach((Component)Activator.CreateInstance(t));
        }

        public Transform transform => (Transform)m_components[0];
        public bool activeSelf => m_active;
        public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => m_active = value;

        public T AddComponent<T>() where T : Component
        {
            // Awake runs here even when the game object is inactive. Unity defers Awake until the
            // object becomes active.
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Hierarchy().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.m_components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Hierarchy() =>
            new[] { this }.Concat(transform.m_children.SelectMany(child => child.gameObject.Hierarchy()));

        private void Attach(Component component)
        {
            component.gameObject = this;
            m_components.Add(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        /// <summary>Calls the engine message (Awake, OnDestroy) that the component's class declares.</summary>
        internal void Send(string message)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method == null) continue;
                method.Invoke(this, null);
                return;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal List<Transform> m_children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>Keeps the local position, rotation and scale, the only form the plug-in uses.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            // worldPositionStays is ignored, so local position, rotation and scale are always
            // kept. In Unity, true changes them so that the world pose stays the same.
            parent?.m_children.Remove(this);
            parent = newParent;
            newParent?.m_children.Add(this);
        }

        /// <summary>
        /// Only direct children are matched by exact name. Unity's Find also takes slash-separated
        /// paths to deeper descendants.
        /// </summary>
        public Transform Find(string childName) => m_children.FirstOrDefault(child => child.name == childName);
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool forceRenderingOff;
        public Material[] sharedMaterials = new Material[0];
        public Bounds bounds;

        public Material[] materials
        {
            // The getter hands back the shared array itself. Unity's materials getter returns
            // instanced copies for this renderer.
            get => sharedMaterials;
            set => sharedMaterials = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component { }

    public class LODGroup : Component { }

    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, never null. Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string shaderName) => new Shader { name = shaderName };
    }

    /// <summary>Keeps its named properties and keywords.</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Shader shader;
        public int renderQueue = 2000;

        public Material(Shader shader) => this.shader = shader;

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            properties = new Dictionary<string, object>(source.properties);
            keywords = new HashSet<string>(source.keywords);
        }

        public bool HasProperty(string property) => properties.ContainsKey(property);
        public void SetFloat(string property, float value) => properties[property] = value;
        public void SetColor(string property, Color value) => properties[property] = value;
        public Color GetColor(string property) => (Color)properties[property];
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    /// <summary>
    /// The asset bundle is a placeholder file with one asset name a line. A listed name loads as a
    /// blank object of that name, the same object on every call; a name not listed loads as null.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly HashSet<string> assetNames;
        private readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        private AssetBundle(IEnumerable<string> assetNames) => this.assetNames = new HashSet<string>(assetNames);

        public static AssetBundle LoadFromFile(string path) =>
            File.Exists(path) ? new AssetBundle(File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0)) { name = Path.GetFileName(path) } : null;

        public T LoadAsset<T>(string assetName) where T : Object
        {
            if (!assetNames.Contains(assetName)) return null;
            if (!loaded.TryGetValue((typeof(T), assetName), out Object asset))
            {
                asset = typeof(T) == typeof(GameObject) ? new GameObject(assetName) : (T)Activator.CreateInstance(typeof(T), true);
                asset.name = assetName;
                loaded[(typeof(T), assetName)] = asset;
            }
            return (T)asset;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    /// <summary>Keeps the Euler angles it was made from; nothing here turns anything.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public struct Rect
    {
        public Vector2 size;
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public override string ToString() => $"Center: {center}, Extents: {extents}";
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }
}

namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        public Vector2 cellSize;
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount;
        public TextAnchor childAlignment;
    }
}

namespace TMPro
{
    public abstract class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
