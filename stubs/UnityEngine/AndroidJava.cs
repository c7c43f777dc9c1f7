// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject (a small JNI stand-in; the device is not on this machine):
// a Java class name is the full name of a C# type in stubs/Android, reached by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly Type type;
        readonly object instance;   // null for an AndroidJavaClass (statics only)

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindClass(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }

        protected AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

        public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(instance, methodName, args));
        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
        public T Get<T>(string fieldName) => Wrap<T>(Read(instance, fieldName));
        public T GetStatic<T>(string fieldName) => Wrap<T>(Read(null, fieldName));

        /// <summary>
        /// Unity throws AndroidJavaException for a missing class; this stub throws a plain
        /// Exception carrying the Java error text.
        /// </summary>
        protected static Type FindClass(string className) =>
            typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);

        BindingFlags Flags(object target) => BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);

        object Invoke(object target, string methodName, object[] args)
        {
            // Matches by name and argument count only, so overloads of equal arity resolve in
            // reflection order, whereas Unity matches the signature built from the argument types.
            MethodInfo method = type.GetMethods(Flags(target)).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            return method.Invoke(target, Unwrap(args));
        }

        object Read(object target, string fieldName)
        {
            FieldInfo field = type.GetField(fieldName, Flags(target));
            if (field != null) return field.GetValue(target);
            PropertyInfo property = type.GetProperty(fieldName, Flags(target))
                ?? throw new Exception("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
            return property.GetValue(target);
        }

        static object[] Unwrap(object[] args) => args.Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray();

        static T Wrap<T>(object result)
        {
            if (typeof(T) != typeof(AndroidJavaObject)) return (T)result;
            return result == null ? default : (T)(object)new AndroidJavaObject(result.GetType(), result);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }
}
