// Stands in for the engine's Android bridge: AndroidJavaClass, AndroidJavaObject, JavaVM. A Java class is the C# type
// whose full name equals the Java class name (searched in the loaded assemblies and the Plugins assembly); calls and
// fields go by name through reflection. An unknown class or member is logged once and the call does nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		static readonly HashSet<string> told = new HashSet<string>();
		internal Type type;
		internal object instance;

		internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

		public void Call(string methodName, params object[] args) { Invoke(instance, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(instance, methodName, args)); }

		internal object Invoke(object target, string name, object[] args)
		{
			if (type == null) return null;
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in type.GetMethods(flags))
			{
				object[] values = m.Name == name ? Fit(m.GetParameters(), args) : null;
				if (values != null) return m.Invoke(target, values);
			}
			Unknown(name);
			return null;
		}

		internal object Read(object target, string name)
		{
			if (type == null) return null;
			BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			FieldInfo f = type.GetField(name, flags);
			if (f != null) return f.GetValue(target);
			PropertyInfo p = type.GetProperty(name, flags);
			if (p != null) return p.GetValue(target);
			Unknown(name);
			return null;
		}

		// The arguments as the parameters take them (a wrapped Java object passes what it wraps), or null if they don't fit.
		static object[] Fit(ParameterInfo[] ps, object[] args)
		{
			args = args ?? new object[0];
			if (ps.Length != args.Length) return null;
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				object a = args[i];
				if (a is AndroidJavaObject && !ps[i].ParameterType.IsInstanceOfType(a)) a = ((AndroidJavaObject)a).instance;
				if (a == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(a)) return null;
				values[i] = a;
			}
			return values;
		}

		internal static T As<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
			return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
		}

		internal void Unknown(string what)
		{
			string key = (type != null ? type.FullName : "?") + "." + what;
			if (told.Add(key)) Debug.Log("AndroidJava: no " + key + "; the call does nothing");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Find(className), null)
		{
			if (type == null) Unknown(className);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(null, methodName, args)); }
		public T GetStatic<T>(string fieldName) { return As<T>(Read(null, fieldName)); }

		static Type Find(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null) return t;
			}
			try { return Assembly.Load("Plugins").GetType(name); }
			catch (Exception) { return null; }
		}
	}

	public static class JavaVM
	{
		// The stand-in's Java side runs in this process: there is no thread to attach.
		public static int AttachCurrentThread() { return 0; }
	}
}
