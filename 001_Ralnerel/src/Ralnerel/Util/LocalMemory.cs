using UnityEngine;
using System.IO;
using System.Xml.Serialization;

namespace Ralnerel.Util {

	/// <summary>
	/// Local memory.
	/// 받아온 데이터를 기기에 저장해 두고 (PlayerPrefs) 오프라인일 때 다시 읽는다.
	/// A string is kept as it is, any other value as XML.
	/// </summary>
	public static class LocalMemory {
		private const string PREFIX = "LocalMemory.";

		public static void Save<T>(string key, T value) {
			if (value == null) {
				PlayerPrefs.DeleteKey(PREFIX + key);
				return;
			}

			if (value is string) {
				PlayerPrefs.SetString(PREFIX + key, value as string);
				return;
			}

			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using (StringWriter writer = new StringWriter()) {
				serializer.Serialize(writer, value);
				PlayerPrefs.SetString(PREFIX + key, writer.ToString());
			}
		}

		/// <summary>
		/// The value saved under the key, or default (null) when nothing was saved.
		/// </summary>
		public static T Load<T>(string key) {
			if (PlayerPrefs.HasKey(PREFIX + key) == false) {
				return default(T);
			}

			string text = PlayerPrefs.GetString(PREFIX + key);
			if (typeof(T) == typeof(string)) {
				return (T)(object)text;
			}

			try {
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				using (StringReader reader = new StringReader(text)) {
					return (T)serializer.Deserialize(reader);
				}
			}
			catch (System.InvalidOperationException e) {
				Debug.Log("LocalMemory: " + key + " could not be read: " + e.Message);
				return default(T);
			}
		}
	}
}
