// Replacement for the maker's framework (elbeRo): serializable records and value wrappers, and the DataContract (XML) serializer they go through.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using UnityEngine;

namespace elbeRo.Serialization
{
	/// <summary>Base of records with a unique id, made once when the record is created and saved with it.</summary>
	[Serializable]
	[DataContract]
	public abstract class SerializedUnique
	{
		[SerializeField]
		[DataMember]
		private string guid = System.Guid.NewGuid().ToString();

		[IgnoreDataMember]
		public string Guid
		{
			get { return guid; }
		}

		/// <summary>False for null, so a record reads like a Unity object in a condition.</summary>
		public static implicit operator bool(SerializedUnique unique)
		{
			return !ReferenceEquals(unique, null);
		}
	}

	[Serializable]
	[DataContract]
	public struct SerializedVector3
	{
		[DataMember] public float x;
		[DataMember] public float y;
		[DataMember] public float z;

		public SerializedVector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static explicit operator SerializedVector3(Vector3 v)
		{
			return new SerializedVector3(v.x, v.y, v.z);
		}

		public static explicit operator Vector3(SerializedVector3 v)
		{
			return new Vector3(v.x, v.y, v.z);
		}
	}

	[Serializable]
	[DataContract]
	public struct SerializedQuaternion
	{
		[DataMember] public float x;
		[DataMember] public float y;
		[DataMember] public float z;
		[DataMember] public float w;

		public SerializedQuaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static explicit operator SerializedQuaternion(Quaternion q)
		{
			return new SerializedQuaternion(q.x, q.y, q.z, q.w);
		}

		/// <summary>A default (all zero) value gives the identity rotation.</summary>
		public static explicit operator Quaternion(SerializedQuaternion q)
		{
			if (q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f) return Quaternion.identity;
			return new Quaternion(q.x, q.y, q.z, q.w);
		}
	}

	/// <summary>Writes and reads objects with the DataContract serializer (XML text); the data contract attributes decide what is kept.</summary>
	public static class DataContractText
	{
		public static string Serialize(object value)
		{
			if (value == null) return null;

			DataContractSerializer serializer = new DataContractSerializer(value.GetType());
			StringBuilder builder = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				serializer.WriteObject(writer, value);
			}
			return builder.ToString();
		}

		public static object Deserialize(string text, Type type)
		{
			DataContractSerializer serializer = new DataContractSerializer(type);
			using (XmlReader reader = XmlReader.Create(new StringReader(text)))
			{
				return serializer.ReadObject(reader);
			}
		}
	}
}
