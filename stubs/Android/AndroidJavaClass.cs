// Stand-in for UnityEngine.AndroidJavaClass: the "Java class" is the loaded C# class whose full
// name equals the Java class name, and CallStatic invokes its static method by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(className.Replace('$', '+'))).FirstOrDefault(t => t != null);
            if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            var method = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null) throw new Exception("java.lang.NoSuchMethodError: no static method " + methodName + " in " + type.FullName);
            method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
