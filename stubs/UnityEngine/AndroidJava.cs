// Stand-in for the Unity engine: AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy. There is no Java side:
// calls print `android: <class> <member>` and return defaults; a proxy can be invoked by name as Java would.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		// An object-typed answer is a blank object (so chained calls go on doing nothing); others are default(T).
		T Answer<T>(string member)
		{
			Engine.Log("android: " + className + " " + member);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(className + "." + member);
			return default(T);
		}
		public void Call(string methodName, params object[] args) { Answer<object>(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName);
		public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface) { }
		// What the Java side does when it calls the interface: run this object's method of that name.
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != methodName || ps.Length != args.Length) continue;
				object[] a = new object[args.Length];
				for (int i = 0; i < a.Length; i++)
					a[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
				object r = m.Invoke(this, a);
				return r as AndroidJavaObject;
			}
			throw new Exception("No such proxy method: " + GetType().Name + "." + methodName + " with " + args.Length + " arguments");
		}
	}
}
