// Stand-in for the Unity engine: the Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI), reaching .NET classes that stand in for the Java ones.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// The Java side: Java class name -> the .NET class standing in for it. Creating an object calls
		// the class's public constructor with the same arguments; Call and Get reach the public instance
		// methods, fields and properties of the same name, CallStatic and GetStatic the static ones.
		// Arguments arrive unwrapped (an AndroidJavaClass as its registered Type, an AndroidJavaObject as
		// the object it holds); a result asked for as AndroidJavaObject comes back wrapped.
		public static readonly Dictionary<string, Type> JavaClasses = new Dictionary<string, Type>();

		internal string m_sClassName;
		internal Type m_pClass;
		internal object m_pObject;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_sClassName = className;
			m_pClass = FindClass(className);
			object[] values = Unwrap(args);
			ConstructorInfo ctor = FindMember<ConstructorInfo>(m_pClass.GetConstructors(), ".ctor", values);
			m_pObject = Invoke(ctor, null, values);
		}

		internal AndroidJavaObject(string className, Type javaClass, object obj)
		{
			m_sClassName = className;
			m_pClass = javaClass;
			m_pObject = obj;
		}

		public void Call(string methodName, params object[] args)
		{
			CallMethod(m_pObject, methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return Convert<ReturnType>(CallMethod(m_pObject, methodName, args));
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return Convert<ReturnType>(CallMethod(null, methodName, args));
		}

		public FieldType Get<FieldType>(string fieldName)
		{
			return Convert<FieldType>(GetField(m_pObject, fieldName));
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return Convert<FieldType>(GetField(null, fieldName));
		}

		public void Dispose()
		{
			m_pObject = null;
		}

		internal static Type FindClass(string className)
		{
			Type type;
			if (!JavaClasses.TryGetValue(className, out type))
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			return type;
		}

		private object CallMethod(object target, string methodName, object[] args)
		{
			object[] values = Unwrap(args);
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			MethodInfo method = FindMember<MethodInfo>(m_pClass.GetMethods(flags), methodName, values);
			return Invoke(method, target, values);
		}

		private object GetField(object target, string fieldName)
		{
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			FieldInfo field = m_pClass.GetField(fieldName, flags);
			if (field != null)
				return field.GetValue(target);
			PropertyInfo property = m_pClass.GetProperty(fieldName, flags);
			if (property != null)
				return property.GetValue(target);
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + m_sClassName + "." + fieldName);
		}

		// The member of that name whose parameters take the arguments.
		private T FindMember<T>(T[] members, string name, object[] values) where T : MethodBase
		{
			foreach (T member in members)
			{
				if (member.Name != name)
					continue;
				ParameterInfo[] parameters = member.GetParameters();
				if (parameters.Length != values.Length)
					continue;
				bool bFits = true;
				for (int i = 0; i < values.Length; i++)
				{
					Type type = parameters[i].ParameterType;
					if (values[i] == null ? type.IsValueType : !type.IsInstanceOfType(values[i]))
						bFits = false;
				}
				if (bFits)
					return member;
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_sClassName + "." + name);
		}

		// Exceptions of the Java side reach the caller as they were thrown.
		private static object Invoke(MethodBase method, object target, object[] values)
		{
			try
			{
				return method is ConstructorInfo ctor ? ctor.Invoke(values) : method.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private static object[] Unwrap(object[] args)
		{
			if (args == null)
				return new object[0];
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] is AndroidJavaClass javaClass)
					values[i] = javaClass.m_pClass;
				else if (args[i] is AndroidJavaObject javaObject)
					values[i] = javaObject.m_pObject;
				else
					values[i] = args[i];
			}
			return values;
		}

		private static T Convert<T>(object value)
		{
			if (value == null)
				return default(T);
			if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value.GetType().FullName, value.GetType(), value);
			if (value is T result)
				return result;
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, FindClass(className), null)
		{
		}
	}

	// A Java exception (a missing class, field or method too) reaching the C# caller.
	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}

	public static class AndroidJNI
	{
		// Nothing is ever pending: a Java exception reaches the caller of Call at once, as a .NET exception.
		public static IntPtr ExceptionOccurred()
		{
			return IntPtr.Zero;
		}

		public static void ExceptionDescribe()
		{
		}

		public static void ExceptionClear()
		{
		}
	}
}
