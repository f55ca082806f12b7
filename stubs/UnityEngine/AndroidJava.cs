// Stand-in for the engine's bridge to Java: AndroidJavaClass/AndroidJavaObject dispatch by Java class
// name to the C# classes in stubs/Android that carry [JavaClass("...")]; static and instance calls and
// static fields by name. A Java class with no stand-in throws naming it. Raw JNI handles map to objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class JavaClassAttribute : Attribute
	{
		public readonly string Name;
		public JavaClassAttribute(string name) { Name = name; }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;

		protected AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args)
		{
			type = JavaBridge.ClassFor(className);
			target = Activator.CreateInstance(type, args);
		}
		internal static AndroidJavaObject Wrap(object o)
		{
			if (o == null) return null;
			return new AndroidJavaObject { target = o, type = o.GetType() };
		}

		public void Call(string method, params object[] args) { JavaBridge.Invoke(type, target, method, args); }
		public T Call<T>(string method, params object[] args) { return JavaBridge.As<T>(JavaBridge.Invoke(type, target, method, args)); }
		public void CallStatic(string method, params object[] args) { JavaBridge.Invoke(type, null, method, args); }
		public T CallStatic<T>(string method, params object[] args) { return JavaBridge.As<T>(JavaBridge.Invoke(type, null, method, args)); }
		public T Get<T>(string field) { return JavaBridge.As<T>(JavaBridge.Field(type, target, field)); }
		public T GetStatic<T>(string field) { return JavaBridge.As<T>(JavaBridge.Field(type, null, field)); }
		public IntPtr GetRawObject() { return JavaBridge.Handle(target); }
		public IntPtr GetRawClass() { return JavaBridge.Handle(type); }
		/// <summary>
		/// Does nothing here, whereas Unity's Dispose releases the Java reference the object holds.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { type = JavaBridge.ClassFor(className); }
	}

	public struct jvalue
	{
		public bool z; public byte b; public char c; public short s; public int i; public long j; public float f; public double d;
		public IntPtr l;
	}

	public static class AndroidJNIHelper
	{
		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			// Every argument, primitives included, goes into the l field as a bridge handle; Unity
			// instead stores a bool in z, an int in i and so on, and only objects and strings in
			// l.
			return args.Select(a => new jvalue { l = JavaBridge.Handle(a) }).ToArray();
		}
	}

	public static class AndroidJNI
	{
		/// <summary>
		/// The class and the signature are ignored, and the handle stands for the method name
		/// alone, so CallVoidMethod later picks an overload by name and argument count; Unity looks
		/// the method up by name and JNI signature.
		/// </summary>
		public static IntPtr GetMethodID(IntPtr clazz, string name, string signature) { return JavaBridge.Handle(name); }
		public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			object target = JavaBridge.Resolve(obj);
			JavaBridge.Invoke(target.GetType(), target, (string)JavaBridge.Resolve(methodID), args.Select(a => JavaBridge.Resolve(a.l)).ToArray());
		}
	}

	internal static class JavaBridge
	{
		static readonly Dictionary<IntPtr, object> handles = new Dictionary<IntPtr, object>();
		static readonly Dictionary<object, IntPtr> reverse = new Dictionary<object, IntPtr>();
		static long next = 1;

		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();

		internal static Type ClassFor(string javaName)
		{
			lock (classes)
			{
				Type found;
				if (classes.TryGetValue(javaName, out found)) return found;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					foreach (Type t in SafeTypes(a))
					{
						JavaClassAttribute attr = t.GetCustomAttribute<JavaClassAttribute>();
						if (attr != null && attr.Name == javaName) return classes[javaName] = t;
					}
			}
			throw new TypeLoadException("no stand-in for the Java class " + javaName);
		}

		static Type[] SafeTypes(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
		}

		internal static object Invoke(Type type, object target, string method, object[] args)
		{
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
			// The first public method with this name and argument count wins, whatever the
			// argument types; Unity chooses the Java method from a signature built from those
			// types.
			MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) throw new MissingMethodException("the Java class stand-in " + type.Name + " has no method " + method + "/" + args.Length);
			ParameterInfo[] ps = m.GetParameters();
			object[] conv = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				object a = args[i] is AndroidJavaObject ? ((AndroidJavaObject)args[i]).target : args[i];
				conv[i] = Engine.ConvertArg(a, ps[i].ParameterType);
			}
			return m.Invoke(m.IsStatic ? null : target, conv);
		}

		internal static object Field(Type type, object target, string name)
		{
			BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
			FieldInfo f = type.GetField(name, flags);
			if (f != null) return f.GetValue(f.IsStatic ? null : target);
			PropertyInfo p = type.GetProperty(name, flags);
			if (p != null) return p.GetValue(target);
			throw new MissingFieldException(type.Name, name);
		}

		internal static T As<T>(object v)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)AndroidJavaObject.Wrap(v);
			if (v == null) return default(T);
			return (T)Convert.ChangeType(v, typeof(T));
		}

		internal static IntPtr Handle(object o)
		{
			if (o == null) return IntPtr.Zero;
			lock (handles)
			{
				IntPtr h;
				if (!(o is string) && reverse.TryGetValue(o, out h)) return h;
				h = new IntPtr(next++);
				handles[h] = o;
				if (!(o is string)) reverse[o] = h;
				return h;
			}
		}

		internal static object Resolve(IntPtr h) { lock (handles) { object o; return handles.TryGetValue(h, out o) ? o : null; } }
	}
}
