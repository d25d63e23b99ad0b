// Replacement for the maker's framework (elbeRo): binder for the binary formatter that finds saved types in the loaded assemblies.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace elbeRo.Serialization
{
	/// <summary>Binds a saved type by its full name in whatever loaded assembly declares it, so saves survive a change of assembly name or version.</summary>
	public sealed class CustomSerializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, false);
			if (type != null) return type;

			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(typeName, false);
				if (type != null) return type;
			}
			return null;
		}
	}
}
