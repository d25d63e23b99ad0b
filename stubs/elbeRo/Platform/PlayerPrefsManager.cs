// Replacement for the maker's framework (elbeRo): typed access to the engine's PlayerPrefs, with values encrypted by the caller's secret.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.Serialization;
using UnityEngine;

namespace elbeRo.Platform
{
	/// <summary>
	/// Without a secret, bools and ints are stored as PlayerPrefs ints, floats as floats, strings as strings and objects as
	/// DataContract XML strings. With a secret, the value's invariant text is stored AES-encrypted (key from the secret's
	/// SHA-256, random IV in front, Base64); a value that does not decrypt with the given secret reads as the default.
	/// Save, DeleteKey and DeleteAll send a PlayerPrefsEvent.
	/// </summary>
	public static class PlayerPrefsManager
	{
		#region Bool
		public static bool GetBool(string key, bool defaultValue = false, string secret = null)
		{
			if (secret == null)
			{
				return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
			}
			string text;
			return TryGetDecrypted(key, secret, out text) ? text == "1" : defaultValue;
		}

		public static void SetBool(string key, bool value, string secret = null)
		{
			if (secret == null)
			{
				PlayerPrefs.SetInt(key, value ? 1 : 0);
			}
			else
			{
				SetEncrypted(key, value ? "1" : "0", secret);
			}
		}
		#endregion

		#region Int
		public static int GetInt(string key, int defaultValue = 0, string secret = null)
		{
			if (secret == null)
			{
				return PlayerPrefs.GetInt(key, defaultValue);
			}
			string text;
			int value;
			return TryGetDecrypted(key, secret, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value, string secret = null)
		{
			if (secret == null)
			{
				PlayerPrefs.SetInt(key, value);
			}
			else
			{
				SetEncrypted(key, value.ToString(CultureInfo.InvariantCulture), secret);
			}
		}
		#endregion

		#region Float
		public static float GetFloat(string key, float defaultValue = 0f, string secret = null)
		{
			if (secret == null)
			{
				return PlayerPrefs.GetFloat(key, defaultValue);
			}
			string text;
			float value;
			return TryGetDecrypted(key, secret, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value, string secret = null)
		{
			if (secret == null)
			{
				PlayerPrefs.SetFloat(key, value);
			}
			else
			{
				SetEncrypted(key, value.ToString("R", CultureInfo.InvariantCulture), secret);
			}
		}
		#endregion

		#region String
		public static string GetString(string key, string defaultValue = "", string secret = null)
		{
			if (secret == null)
			{
				return PlayerPrefs.GetString(key, defaultValue);
			}
			string text;
			return TryGetDecrypted(key, secret, out text) ? text : defaultValue;
		}

		public static void SetString(string key, string value, string secret = null)
		{
			if (secret == null)
			{
				PlayerPrefs.SetString(key, value);
			}
			else
			{
				SetEncrypted(key, value ?? string.Empty, secret);
			}
		}
		#endregion

		#region Object
		/// <summary>The object stored under key, read through its DataContract attributes; defaultValue when there is none or it does not read.</summary>
		public static T GetObject<T>(string key, T defaultValue = default(T), string secret = null)
		{
			if (!PlayerPrefs.HasKey(key))
			{
				return defaultValue;
			}

			string text = GetString(key, null, secret);
			if (string.IsNullOrEmpty(text))
			{
				return defaultValue;
			}

			try
			{
				return (T)DataContractText.Deserialize(text, typeof(T));
			}
			catch (Exception exception)
			{
				Debug.LogWarning("PlayerPrefsManager: could not read " + key + ": " + exception.Message);
				return defaultValue;
			}
		}

		public static void SetObject(string key, object value, string secret = null)
		{
			if (value == null)
			{
				PlayerPrefs.DeleteKey(key);
				return;
			}
			SetString(key, DataContractText.Serialize(value), secret);
		}
		#endregion

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
			SendChanged();
		}

		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
			SendChanged();
		}

		public static void Save()
		{
			PlayerPrefs.Save();
			SendChanged();
		}

		private static void SendChanged()
		{
			EventSystem.Instance.SendEvent<PlayerPrefsEvent>(null);
		}

		#region Encryption
		private static void SetEncrypted(string key, string text, string secret)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(secret));
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
				byte[] stored = new byte[aes.IV.Length + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, stored, 0, aes.IV.Length);
				Buffer.BlockCopy(cipher, 0, stored, aes.IV.Length, cipher.Length);
				PlayerPrefs.SetString(key, Convert.ToBase64String(stored));
			}
		}

		private static bool TryGetDecrypted(string key, string secret, out string text)
		{
			text = null;
			if (!PlayerPrefs.HasKey(key)) return false;

			try
			{
				byte[] stored = Convert.FromBase64String(PlayerPrefs.GetString(key, string.Empty));
				using (Aes aes = Aes.Create())
				{
					aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(secret));
					int ivLength = aes.BlockSize / 8;
					if (stored.Length <= ivLength) return false;
					byte[] iv = new byte[ivLength];
					Buffer.BlockCopy(stored, 0, iv, 0, ivLength);
					byte[] cipher = new byte[stored.Length - ivLength];
					Buffer.BlockCopy(stored, ivLength, cipher, 0, cipher.Length);
					text = Encoding.UTF8.GetString(aes.DecryptCbc(cipher, iv));
					return true;
				}
			}
			catch (FormatException)
			{
				return false;
			}
			catch (CryptographicException)
			{
				return false;
			}
		}
		#endregion
	}
}
