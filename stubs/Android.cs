// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy):
// a Java class is the stand-in class whose full C# name is that Java name (see Java.cs).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className) { type = typeof(AndroidJavaClass).Assembly.GetType(className, true); }

        public void CallStatic(string methodName, params object[] args) { type.GetMethod(methodName).Invoke(null, args); }

        public T GetStatic<T>(string fieldName) { return (T)type.GetField(fieldName).GetValue(null); }
    }

    public class AndroidJavaProxy
    {
        /// <param name="javaInterface">The Java interface that the proxy implements.</param>
        public AndroidJavaProxy(string javaInterface) { }

        /// <summary>
        /// The Java side calls the proxy back here, by method name.
        /// </summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
            return null;
        }
    }
}
