// Stand-in for the Unity engine: objects, components and the messages the engine sends them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>A destroyed object tests false and equals null, as in the engine.</summary>
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.m_Destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float t = 0) { Engine.s_Destroys.Add((obj, Time.time + t)); }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).m_Kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.s_Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_Components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Kept;
        private bool m_Active = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform. Here the first component is always a
            // RectTransform, which the transform getter reads back from index 0.
            AddComponent<RectTransform>();
            Engine.s_Objects.Add(this);
        }

        /// <summary>Every transform here is a RectTransform; its rect is empty unless a scene sets it.</summary>
        public Transform transform { get { return (Transform)m_Components[0]; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public static GameObject Find(string name)
        {
            return Engine.s_Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.m_GameObject = this;
            m_Components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.s_Behaviours.Add(behaviour);
                if (!Engine.s_Building && activeInHierarchy)
                {
                    behaviour.Activate();
                }
            }
            return component;
        }

        public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }

        /// <summary>This object's behaviours and those of all its children.</summary>
        internal List<MonoBehaviour> Behaviours()
        {
            return m_Components.OfType<MonoBehaviour>().Concat(transform.m_Children.SelectMany(c => c.gameObject.Behaviours())).ToList();
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
            {
                return;
            }
            List<MonoBehaviour> before = Behaviours().Where(b => b.gameObject.activeInHierarchy).ToList();
            m_Active = value;
            foreach (MonoBehaviour b in Behaviours())
            {
                bool now = b.gameObject.activeInHierarchy;
                if (now && !before.Contains(b))
                {
                    b.Activate();
                }
                else if (!now && before.Contains(b))
                {
                    b.Deactivate();
                }
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in m_Components.OfType<MonoBehaviour>().ToList())
            {
                // A behaviour without a matching method is passed over silently, because Call
                // invokes through a null-conditional. Unity's SendMessage by default logs an error
                // when no component receives the message.
                b.Call(methodName, value == null ? new object[0] : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_Parent; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>
        /// Only the parent link changes, so localPosition and localRotation stay as they were and
        /// the world pose moves with the new parent. Unity's SetParent(parent) by default keeps the
        /// world position and rotation instead.
        /// </summary>
        public void SetParent(Transform parent)
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
        }

        public Vector3 position
        {
            // Parent scale is not applied. A child at local (1, 0, 0) under a parent scaled by 2
            // sits at the parent position plus 1 here, while in Unity it sits at the parent
            // position plus 2.
            get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
            set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public void LookAt(Transform target)
        {
            // FromToRotation only turns local +z toward the target by the shortest rotation, so
            // the roll about that line is left to chance. Unity's LookAt also keeps the up axis
            // toward world up.
            rotation = Quaternion.FromToRotation(new Vector3(0, 0, 1), target.position - position);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour b && b.m_Awoken && gameObject.activeInHierarchy)
                {
                    b.Call(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>Calls a message by name, whatever its visibility; one that returns IEnumerator runs as a coroutine.</summary>
        internal object Call(string methodName, params object[] args)
        {
            System.Reflection.MethodInfo method = Engine.Method(GetType(), methodName, args.Length);
            object result = method?.Invoke(this, args);
            if (result is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
            return result;
        }

        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Call("Awake");
            }
            if (enabled)
            {
                Call("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (enabled && m_Awoken)
            {
                Call("OnDisable");
            }
            Engine.s_Coroutines.RemoveAll(c => c.m_Owner == this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { m_Owner = this, m_Routine = routine };
            Engine.s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            System.Reflection.MethodInfo method = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
            return StartCoroutine((IEnumerator)method.Invoke(this, value == null ? new object[0] : new[] { value }));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.s_Coroutines.RemoveAll(c => c.m_Routine == routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        private IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal float m_Due;
        internal int m_Frame;
        internal bool m_Done;

        /// <summary>Runs the body to its next yield and notes what it waits on.</summary>
        internal void Step()
        {
            m_Frame = Engine.s_Frame;
            if (!m_Routine.MoveNext())
            {
                m_Done = true;
                Engine.s_Coroutines.Remove(this);
                return;
            }
            m_Wait = m_Routine.Current;
            if (m_Wait is WaitForSeconds wait)
            {
                m_Due = Time.time + wait.m_Seconds;
            }
            else if (m_Wait is IEnumerator nested)
            {
                m_Wait = m_Owner.StartCoroutine(nested);
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (endOfFrame)
            {
                return m_Wait is WaitForEndOfFrame;
            }
            return m_Frame != Engine.s_Frame && (m_Wait == null
                || (m_Wait is WaitForSeconds && Time.time >= m_Due)
                || (m_Wait is Coroutine other && other.m_Done));
        }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
