// Stand-in for Unity's bridge to Java on Android (not Unity itself): a Java class name resolves to the
// stand-in class of the same full name in stubs/, whose static members are called.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null) throw new Exception("AndroidJavaException: java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return (ReturnType)Call(methodName, args); }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public).GetValue(null);
        }

        object Call(string methodName, object[] args)
        {
            MethodInfo m = type.GetMethods(BindingFlags.Static | BindingFlags.Public).First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            return m.Invoke(null, args);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
