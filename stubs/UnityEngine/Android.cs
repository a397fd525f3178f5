// Stand-in for the Unity engine's Android bridge: each call is printed with its class, method and arguments.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            // Constructor arguments are dropped here; Unity passes them to the Java constructor.
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            // Gives the type's default value in this stub; Unity returns what the Java method
            // returns.
            return default;
        }

        public override string ToString()
        {
            return className;
        }

        protected void Print(string methodName, object[] args)
        {
            Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(className + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Result<T>(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        // What Java hands back prints as what it is.
        static T Result<T>(string what)
        {
            return typeof(T) == typeof(string) ? (T)(object)what : (T)(object)new AndroidJavaObject(what);
        }
    }
}
