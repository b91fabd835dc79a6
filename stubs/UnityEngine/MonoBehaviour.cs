// Stand-in for UnityEngine.MonoBehaviour: a script component. It gets the engine's messages as
// Unity sends them (private methods too, found by name and cached per type) and runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Awoken behaviours of the scene, in the order they woke: the order of Update and the rest.
        internal static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal bool m_Awoken;
        internal bool m_EnableSent;
        internal bool m_Started;

        // Awake when the object first becomes active in the scene, then OnEnable/OnDisable as its
        // active and enabled state changes; coroutines stop when the object goes inactive.
        internal void Reconcile()
        {
            GameObject go = gameObject;
            if (!m_Awoken && !go.m_IsAsset && !m_Destroyed && go.activeInHierarchy)
            {
                m_Awoken = true;
                s_Live.Add(this);
                Send("Awake");
            }
            bool live = !go.m_IsAsset && !m_Destroyed && go.activeInHierarchy;
            bool want = live && m_Awoken && m_Enabled;
            if (want && !m_EnableSent)
            {
                m_EnableSent = true;
                Send("OnEnable");
            }
            else if (!want && m_EnableSent)
            {
                m_EnableSent = false;
                Send("OnDisable");
            }
            if (!live) StopAllCoroutines();
        }

        internal void Shutdown()
        {
            if (m_EnableSent)
            {
                m_EnableSent = false;
                Send("OnDisable");
            }
            StopAllCoroutines();
            if (m_Awoken) Send("OnDestroy");
            s_Live.Remove(this);
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<string, MethodInfo> cache;
            if (!s_Methods.TryGetValue(type, out cache))
            {
                cache = new Dictionary<string, MethodInfo>();
                s_Methods[type] = cache;
            }
            MethodInfo m;
            if (!cache.TryGetValue(name, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters)
                        {
                            m = mi;
                            break;
                        }
                    }
                }
                cache[name] = m;
            }
            return m;
        }

        // Calls a message if the script has it; an exception is logged and the game goes on, as in Unity.
        internal void Send(string message, params object[] args)
        {
            MethodInfo m = FindMethod(GetType(), message);
            if (m == null) return;
            object[] pass = m.GetParameters().Length == 0 ? null : new object[] { args.Length > 0 ? args[0] : null };
            object result;
            try
            {
                result = m.Invoke(this, pass);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null) StartCoroutine(routine);
        }

        // Sends a message to every awoken behaviour of the scene (OnApplicationQuit and the like).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in s_Live.ToArray())
            {
                if (!mb.m_Destroyed) mb.Send(message, args);
            }
        }

        // Start goes to every enabled behaviour that has not had it, until no new ones appear.
        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Live.ToArray())
                {
                    if (mb.m_Started || !mb.m_EnableSent || mb.m_Destroyed) continue;
                    mb.m_Started = true;
                    any = true;
                    mb.Send("Start");
                }
            }
        }

        // Update, LateUpdate or FixedUpdate to every started, enabled behaviour.
        internal static void RunUpdate(string message)
        {
            foreach (MonoBehaviour mb in s_Live.ToArray())
            {
                if (mb.m_Started && mb.m_EnableSent && !mb.m_Destroyed) mb.Send(message);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)FindMethod(GetType(), methodName).Invoke(this, null), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (gameObject.m_IsAsset || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Coroutine.s_Running.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, this) && co.m_Method == methodName) co.Stop();
            }
        }

        internal void StopAllCoroutines()
        {
            foreach (Coroutine co in Coroutine.s_Running.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, this)) co.Stop();
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
