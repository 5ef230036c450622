// Plain stand-in for the Unity engine: only the members the scripts in src/ call, plus
// GameObject.AddComponent, the engine's way of starting a script.
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Runs the named method at once up to its first yield, then resumes it on a timer after
        /// each WaitForSeconds, without blocking the caller.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Resume((IEnumerator)GetType().GetMethod(methodName, AnyInstance).Invoke(this, null));
        }

        static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Task.Delay(TimeSpan.FromSeconds(wait == null ? 0 : wait.seconds)).ContinueWith(t => Resume(routine));
            }
        }
    }

    public class GameObject
    {
        /// <summary>
        /// Creates the component and calls its Awake, as the engine does when a script is added.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            MethodInfo awake = typeof(T).GetMethod("Awake", MonoBehaviour.AnyInstance);
            if (awake != null)
            {
                awake.Invoke(component, null);
            }
            return component;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// The machine's network state when first read; a test may set it to take the device offline.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } =
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
