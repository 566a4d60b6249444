// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components share their
// GameObject's name and tag; MonoBehaviours get lifecycle calls, coroutines and Invoke timers
// from the frame loop in UnityHost.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string tag) => owner.CompareTag(tag);

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour mb) UnityHost.Sync(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => UnityHost.StartRoutine(this, routine);

        public void StopCoroutine(Coroutine routine) => UnityHost.StopRoutines(this, c => c == routine);
        public void StopAllCoroutines() => UnityHost.StopRoutines(this, c => true);

        public void Invoke(string methodName, float time) => UnityHost.AddInvoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => UnityHost.AddInvoke(this, methodName, time, repeatRate);
    }
}
