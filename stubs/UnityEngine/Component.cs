// Stand-in for the Unity engine: Component and Behaviour (enabled with OnEnable/OnDisable).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        /// <summary>
        /// In this stub a component may have no GameObject, and transform then gives null; in Unity
        /// every component is attached to a GameObject.
        /// </summary>
        public Transform transform { get { return m_gameObject != null ? m_gameObject.transform : null; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

        internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }
        internal override void SetName(string value) { if (m_gameObject != null) m_gameObject.name = value; else base.SetName(value); }


        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken;      // Awake has run (MonoBehaviour) / component is live
        internal bool m_liveEnabled; // OnEnable has run and OnDisable not yet

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.OnEnabledChanged(this);
            }
        }
    }
}
