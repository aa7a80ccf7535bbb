// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject): no device is
// here. Each object records the calls made on it; startActivity prints the intent it is given.
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly object[] arguments;
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; arguments = args; }

        // Builder calls such as setAction and putExtra answer the object itself.
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            if (methodName == "startActivity") Engine.Print("startActivity: " + Describe(args[0]));
        }

        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(string) ? (T)(object)(className + "." + fieldName) : (T)(object)new AndroidJavaObject(className + "." + fieldName);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
        }

        static string Describe(object value) => value is AndroidJavaObject o
            ? o.className + "(" + string.Join(", ", o.arguments.Select(Describe)) + ")" + string.Concat(o.calls.Select(c => " " + c.method + "(" + string.Join(", ", c.args.Select(Describe)) + ")"))
            : "\"" + value?.ToString().Replace("\n", "\\n") + "\"";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
