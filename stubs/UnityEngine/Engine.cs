// The host side of the Unity engine stand-in (not Unity API): the frame loop that Unity's player runs,
// object activation and destruction, and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class InvokeEntry
        {
            public MonoBehaviour m_Target;
            public string m_Method;
            public double m_Time;
        }

        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static List<Object> s_Pending = new List<Object>();
        private static Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        // Set by Application.Quit.
        public static bool QuitRequested { get; set; }

        // Runs one frame in Unity's order.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            // Sends no FixedUpdate; Unity runs FixedUpdate and its physics step at fixed intervals
            // before Update.
            Time.s_Time += deltaTime;
            Time.s_DeltaTime = deltaTime;
            Time.s_FrameCount++;

            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.m_Live && !behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.m_Live && behaviour.m_Started)
                    Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (!coroutine.m_Finished && coroutine.CanResume())
                    coroutine.Step();
            }
            s_Coroutines.RemoveAll(c => c.m_Finished);
            foreach (InvokeEntry entry in s_Invokes.ToArray())
            {
                if (entry.m_Time <= Time.s_Time + 1e-6 && s_Invokes.Remove(entry) && !entry.m_Target.m_Destroyed
                    && !Call(entry.m_Target, entry.m_Method))
                    Debug.LogError("Trying to Invoke method: " + entry.m_Target.GetType().Name + "." + entry.m_Method + " couldn't be called.");
            }
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.m_Live && behaviour.m_Started)
                    Call(behaviour, "LateUpdate");
            }
            foreach (GameObject go in s_Objects.ToArray())
            {
                Camera camera = go.GetComponent<Camera>();
                if (camera != null && camera.isActiveAndEnabled)
                {
                    foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                    {
                        if (behaviour.m_Live)
                            Call(behaviour, "OnPostRender");
                    }
                }
            }
            // OnGUI is called once per frame here; Unity calls it at least twice, for layout and
            // repaint, and again for each input event.
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.m_Live)
                    Call(behaviour, "OnGUI");
            }
            // Pending destroys take effect only after OnPostRender and OnGUI, so those messages
            // still reach objects destroyed this frame; Unity completes them before rendering.
            Object[] due = s_Pending.ToArray();
            s_Pending.Clear();
            foreach (Object pending in due)
                DestroyNow(pending);
            Input.Clear();
        }

        // Runs 1/60 s frames until that much simulated time has passed, or Application.Quit was called.
        public static void Run(float seconds)
        {
            double end = Time.s_Time + seconds - 1e-6;
            while (Time.s_Time < end && !QuitRequested)
                Frame();
        }

        // Destroys every object and resets time, input, the quit flag and registered resources.
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Transform == null || go.m_Transform.m_Parent == null)
                    DestroyNow(go);
            }
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Pending.Clear();
            Time.s_Time = 0;
            Time.s_DeltaTime = 0f;
            Time.s_FrameCount = 0;
            Input.Clear();
            QuitRequested = false;
            Resources.s_Assets.Clear();
            PlayerPrefs.s_Values = null;
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component component in go.m_Components)
                {
                    if (component is MonoBehaviour behaviour)
                        result.Add(behaviour);
                }
            }
            return result;
        }

        // Awake, OnEnable and OnDisable for everything under go, after its active state changed.
        internal static void UpdateActivation(GameObject go)
        {
            foreach (Component component in go.m_Components.ToArray())
                UpdateActivation(component);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                UpdateActivation(child.m_GameObject);
        }

        internal static void UpdateActivation(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour.m_Destroyed)
                return;
            GameObject go = behaviour.m_GameObject;
            if (go.activeInHierarchy && !behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                Call(behaviour, "Awake");
            }
            bool live = behaviour.m_Enabled && go.activeInHierarchy && !behaviour.m_Destroyed;
            if (live && !behaviour.m_Live)
            {
                behaviour.m_Live = true;
                Call(behaviour, "OnEnable");
            }
            else if (!live && behaviour.m_Live)
            {
                behaviour.m_Live = false;
                Call(behaviour, "OnDisable");
            }
            if (!go.activeInHierarchy)
                StopCoroutines(behaviour);
        }

        internal static void StopCoroutines(MonoBehaviour behaviour)
        {
            foreach (Coroutine coroutine in s_Coroutines)
            {
                if (coroutine.m_Owner == behaviour)
                    coroutine.m_Finished = true;
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                s_Pending.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
                return;
            // Destroyed scripts get OnDisable but never OnDestroy; Unity also sends OnDestroy to
            // each destroyed script that had been awoken.
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject each in tree)
                {
                    foreach (Component component in each.m_Components.ToArray())
                        Disable(component);
                }
                if (go.m_Transform.m_Parent != null)
                    go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                foreach (GameObject each in tree)
                {
                    foreach (Component component in each.m_Components)
                        component.m_Destroyed = true;
                    each.m_Destroyed = true;
                    s_Objects.Remove(each);
                }
            }
            else if (obj is Component component)
            {
                // A Transform is ignored silently here; Unity logs an error saying the Transform
                // can't be destroyed and the GameObject should be destroyed instead.
                if (component is Transform)
                    return;
                Disable(component);
                component.m_Destroyed = true;
                component.m_GameObject.m_Components.Remove(component);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
                Collect(child.m_GameObject, tree);
        }

        private static void Disable(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                StopCoroutines(behaviour);
                if (behaviour.m_Live)
                {
                    behaviour.m_Live = false;
                    Call(behaviour, "OnDisable");
                }
            }
        }

        // Calls a method without parameters (any access, declared on the type or a base class), for
        // messages, SendMessage and Invoke; false when the object has none.
        internal static bool Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name);
            if (method == null)
                return false;
            try
            {
                // The return value is dropped, so an IEnumerator Start or other iterator message
                // never runs its body; Unity starts IEnumerator Start as a coroutine.
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            if (s_Methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && !method.IsGenericMethodDefinition && method.GetParameters().Length == 0)
                    {
                        found = method;
                        break;
                    }
                }
                if (found != null)
                    break;
            }
            s_Methods[key] = found;
            return found;
        }

        // Instantiate: copies a GameObject's hierarchy (or a component's GameObject) with its components
        // and their serialized fields; references into the original hierarchy point into the copy.
        internal static Object Clone(Object original)
        {
            // An original that is neither a GameObject nor a Component fails this cast; Unity's
            // Instantiate also copies other objects such as materials or ScriptableObjects.
            GameObject source = original as GameObject ?? ((Component)original).m_GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, pair.Value, from.GetType(), map);
            }
            // the copy has no parent and keeps the original's place in the world
            copy.m_Transform.m_LocalPosition = source.m_Transform.position;
            copy.m_Transform.m_LocalRotation = source.m_Transform.rotation;
            UpdateActivation(copy);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(true);
            copy.name = source.name;
            copy.tag = source.tag;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            foreach (Component component in source.m_Components)
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.m_GameObject = copy;
                if (component is Behaviour behaviour)
                    ((Behaviour)clone).m_Enabled = behaviour.m_Enabled;
                if (component is Transform transform)
                {
                    Transform t = (Transform)clone;
                    t.m_LocalPosition = transform.m_LocalPosition;
                    t.m_LocalRotation = transform.m_LocalRotation;
                    t.m_LocalScale = transform.m_LocalScale;
                    copy.m_Transform = t;
                }
                copy.m_Components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                GameObject childCopy = CopyTree(child.m_GameObject, map);
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        // Serialized fields: public or [SerializeField] ones of the game's classes; every field of the
        // engine's own component classes. Fields of types Unity doesn't serialize keep their initial value.
        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || field.IsInitOnly || !IsSerializable(field.FieldType))
                        continue;
                    if (!engineType && !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null value stays null; Unity's serializer turns a null array, List or custom
            // serializable class field into an empty one or a default instance.
            if (value == null)
                return null;
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; ++i)
                    array.SetValue(CopyValue(array.GetValue(i), map), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && type.Assembly == typeof(Object).Assembly))
                return value;
            object copy = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null
                ? RuntimeHelpers.GetUninitializedObject(type) : Activator.CreateInstance(type, true);
            CopyFields(value, copy, type, map);
            return copy;
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
                return true;
            if (type.IsArray)
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(type.GetGenericArguments()[0]);
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly)
                return true;
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsAbstract || type.IsGenericType || type.IsPointer)
                return false;
            return (type.Attributes & TypeAttributes.Serializable) != 0 && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }
    }
}
