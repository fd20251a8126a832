// Stand-in for Unity (not the engine's code): the scene's objects, components and transforms.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // a deep copy with its own components, placed at the root and woken at once
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.SetActive(true); // a prefab waits inactive, out of play, as an asset does
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour behaviour in copy.transform.GetComponentsInChildren<MonoBehaviour>())
                Player.Wake(behaviour);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag, unlike Unity, which also sends OnEnable or OnDisable to the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject go = new GameObject(name) { active = active };
            go.transform.SetParent(parent);
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
                if (!(c is Transform)) go.components.Add(c.CopyTo(go));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // this object first, then its active children depth-first
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            foreach (Component c in t.gameObject.components)
                if (c is T item) found.Add(item);
            foreach (Transform child in t.children)
                if (child.gameObject.activeSelf) Collect(child, found);
        }

        internal virtual Component CopyTo(GameObject go)
        {
            // MemberwiseClone copies fields shallowly, so a list field is shared by the copy and
            // the original. Unity's Instantiate gives serialized lists their own copies.
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Player.StartCoroutine(routine);

        internal override Component CopyTo(GameObject go)
        {
            MonoBehaviour b = (MonoBehaviour)base.CopyTo(go);
            b.awoken = b.started = false;
            return b;
        }
    }

    // position and rotation relative to the parent; no scale
    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
            set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
        }

        internal Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        // about its own axes
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        // keeps its place in the world
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public class Material
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component CopyTo(GameObject go)
        {
            MeshRenderer r = (MeshRenderer)base.CopyTo(go);
            r.material = new Material { color = material.color };
            return r;
        }
    }

    // a perspective camera of 60 degrees looking down +z, on a fixed portrait screen of 1080 x 1920
    public class Camera : Component
    {
        const float Width = 1080, Height = 1920;

        public static Camera main
        {
            get
            {
                // This returns the first active camera in creation order, unlike Unity, which
                // looks for a camera tagged MainCamera.
                foreach (GameObject go in GameObject.scene)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && go.activeInHierarchy) return camera;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfHeight = p.z * System.MathF.Tan(System.MathF.PI / 6);
            // Only the camera's position is applied here, not its rotation, unlike Unity.
            return transform.position + new Vector3((p.x / Width * 2 - 1) * halfHeight * Width / Height, (p.y / Height * 2 - 1) * halfHeight, p.z);
        }
    }
}
