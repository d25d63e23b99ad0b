// Stand-in for the Unity engine: the Java bridge, which throws, as it does off an Android device (there is no Java VM here).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw NoJavaVM(className);
		}

		internal static Exception NoJavaVM(string className)
		{
			return new Exception("JNI: no Java VM here (not an Android device), cannot use " + className);
		}

		public T Call<T>(string methodName, params object[] args) { throw NoJavaVM(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { throw NoJavaVM(methodName); }
		public T GetStatic<T>(string fieldName) { throw NoJavaVM(fieldName); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
