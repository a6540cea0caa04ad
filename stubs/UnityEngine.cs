// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.UI): Unity can't run
// here. Plain own code written from what the scripts, the example and the tests call; not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // Como en Unity, un objeto destruido es igual a null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys at once here and accepts only a GameObject. Unity defers destruction to the end
        /// of the frame and also accepts components, which here would fail the cast.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.transform.SetParent(null);
            go.Kill();
        }

        /// <summary>
        /// The copy gets no Awake in this stub, unlike Unity, which calls Awake on an active
        /// instantiated object right away.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = (GameObject)(Object)original;
            return (T)(Object)GameObject.Clone(source, $"{source.name}(Clone)");
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Adding a component sends no Awake in this stub, unlike Unity, which calls Awake at once
        /// on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public bool CompareTag(string value) => tag == value;

        // Llama al metodo de ese nombre, privado o publico, en cada componente.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component answers is silently ignored here, while Unity's
            // SendMessage logs an error by default.
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                object[] arguments = method?.GetParameters().Length == 1 ? new[] { value } : null;
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform replacement)
            {
                components.Remove(transform);
                transform = replacement;
            }
            components.Add(component);
            return component;
        }

        internal void Kill()
        {
            destroyed = true;
            scene.Remove(this);
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Kill();
            }
        }

        internal static GameObject Clone(GameObject source, string name)
        {
            GameObject copy = new GameObject(name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.components.Clear();
            foreach (Component component in source.components)
            {
                copy.Attach(component.Copy());
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                Transform child = source.transform.GetChild(i);
                Transform childCopy = Clone(child.gameObject, child.name).transform;
                childCopy.SetParent(copy.transform);
                childCopy.localPosition = child.localPosition;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name => gameObject.name;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string value) => gameObject.CompareTag(value);

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Collider : Component
    {
    }

    public class MonoBehaviour : Component
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        public static void print(object message) => Console.WriteLine(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            if (routine.MoveNext())
            {
                running.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => running.Remove(coroutine);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
    }

    // Solo del stand-in: un cuadro, Update en cada objeto vivo y activo, luego un paso de cada corrutina.
    public static class Frame
    {
        public static void Run()
        {
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                // Only the object's own flag is checked, so a child of an inactive parent still
                // gets Update here, unlike Unity.
                if (!go.destroyed && go.activeSelf)
                {
                    go.SendMessage("Update");
                }
            }
            foreach (Coroutine coroutine in MonoBehaviour.running.ToArray())
            {
                if (!coroutine.routine.MoveNext())
                {
                    MonoBehaviour.running.Remove(coroutine);
                }
            }
        }
    }

    // Jerarquia solo de traslacion: position = posicion del padre + localPosition.
    public class Transform : Component
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    // Camara ortografica: el viewport (0.5, 0.5) esta en x, y de la camara; z es la distancia en z.
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public static Camera main => GameObject.scene.Where(go => go.CompareTag("MainCamera")).Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        public Vector3 WorldToViewportPoint(Vector3 point)
        {
            Vector3 center = transform.position;
            return new Vector3((point.x - center.x) / (2f * orthographicSize * aspect) + 0.5f, (point.y - center.y) / (2f * orthographicSize) + 0.5f, point.z - center.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (point.x - 0.5f) * 2f * orthographicSize * aspect, center.y + (point.y - 0.5f) * 2f * orthographicSize, center.z + point.z);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.UI
{
}
