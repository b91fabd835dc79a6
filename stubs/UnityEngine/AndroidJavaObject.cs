// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: Android is a host these
// machines lack, so they answer as a device without that Java class would: calls do nothing and
// values come back as null or default. The one exception is the static currentActivity of
// com.unity3d.player.UnityPlayer, which a Unity player on Android always has: an activity object
// that logs each call made on it with its method name and arguments, and answers the default of
// its return type. It signs nobody in and pays nothing.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // The Java class of an AndroidJavaClass; null for an object.
        internal string className;

        private bool isActivity;

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (FieldType)(object)new AndroidJavaObject { isActivity = true };
            }
            return default(FieldType);
        }

        public void Call(string methodName, params object[] args)
        {
            if (isActivity)
            {
                Debug.Log("currentActivity." + methodName + (args.Length == 0 ? "" : " " + string.Join(" ", args)));
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return default(ReturnType);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            this.className = className;
        }
    }
}
