using UnityEngine;
using System.Collections.Generic;

namespace Ralnerel.Util {

	/// <summary>
	/// Image object pool.
	/// 내려받은 이미지를 주소나 아이디로 보관한다 (앱이 실행되는 동안).
	/// </summary>
	public static class ImageObjectPool {
		private static Dictionary<string, Texture> pool = new Dictionary<string, Texture>();

		/// <summary>
		/// The image kept under the key, or null.
		/// </summary>
		public static Texture Get(string key) {
			Texture tex;
			if (key != null && pool.TryGetValue(key, out tex) && tex != null) {
				return tex;
			}
			return null;
		}

		/// <summary>
		/// Keeps the image under the key, replacing the one kept before.
		/// </summary>
		public static void Add(string key, Texture2D tex) {
			if (key == null || tex == null) {
				return;
			}
			pool[key] = tex;
		}

		public static void Clear(string key) {
			if (key == null) {
				return;
			}
			pool.Remove(key);
		}
	}
}
