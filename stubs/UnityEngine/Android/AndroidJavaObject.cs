// Stand-in for UnityEngine.AndroidJavaObject: a handle on a Java object, here an instance of the C# stand-in whose full name is the Java class name; calls and fields go to it by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
		const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic;

		internal Type type;
		internal object target;

		internal AndroidJavaObject(Type type, object target)
		{
			this.type = type;
			this.target = target;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(type, target, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(type, target, methodName, args));
		}

		public T Get<T>(string fieldName)
		{
			return Result<T>(Read(type, target, fieldName));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(type, null, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Result<T>(Invoke(type, null, methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			return Result<T>(Read(type, null, fieldName));
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Dispose releases the reference to the
		/// Java object.
		/// </summary>
		public void Dispose()
		{
		}

		internal static Type FindClass(string className)
		{
			lock (classes)
			{
				Type found;
				if (!classes.TryGetValue(className, out found))
				{
					string name = className.Replace('/', '.').Replace('$', '+');
					foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						found = assembly.GetType(name);
						if (found != null)
							break;
					}
					if (found == null)
						throw new Exception("java.lang.ClassNotFoundException: " + className);
					classes[className] = found;
				}
				return found;
			}
		}

		internal static object Invoke(Type type, object target, string methodName, object[] args)
		{
			args = args ?? new object[0];
			BindingFlags flags = members | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			Type owner = target == null ? type : target.GetType();
			// The first method whose name and argument count match is called, without checking
			// argument types, whereas Unity picks the Java method by a signature built from the
			// argument types.
			foreach (MethodInfo method in owner.GetMethods(flags))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name != methodName || parameters.Length != args.Length)
					continue;
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
					values[i] = Pass(args[i], parameters[i].ParameterType);
				try
				{
					return method.Invoke(target, values);
				}
				catch (TargetInvocationException e)
				{
					throw e.InnerException;
				}
			}
			throw new Exception("java.lang.NoSuchMethodError: " + owner.FullName + "." + methodName);
		}

		static object Read(Type type, object target, string fieldName)
		{
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			Type owner = target == null ? type : target.GetType();
			FieldInfo field = owner.GetField(fieldName, flags);
			if (field != null)
				return field.GetValue(target);
			PropertyInfo property = owner.GetProperty(fieldName, flags);
			if (property != null)
				return property.GetValue(target);
			throw new Exception("java.lang.NoSuchFieldError: " + owner.FullName + "." + fieldName);
		}

		internal static object Pass(object value, Type parameterType)
		{
			if (parameterType == typeof(AndroidJavaObject))
				return Wrap(value);
			AndroidJavaObject javaObject = value as AndroidJavaObject;
			return javaObject != null ? javaObject.target : value;
		}

		internal static AndroidJavaObject Wrap(object value)
		{
			if (value == null || value is AndroidJavaObject)
				return (AndroidJavaObject)value;
			return new AndroidJavaObject(value.GetType(), value);
		}

		static T Result<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)Wrap(value);
			if (value == null)
				return default(T);
			if (value is T)
				return (T)value;
			return (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
