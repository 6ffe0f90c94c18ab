// Stand-in for the Unity engine: LayerMask, a bit mask of the 32 layers, and the layer name table.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct LayerMask
	{
		int m_Mask;

		// Unity's built-in layers. The project's own layer names (its project settings are not part of this
		// repository) get the next free user layer, 8 to 31, the first time they are asked for.
		static readonly string[] s_LayerNames = new string[32] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
		static readonly object s_Lock = new object();

		public int value
		{
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer > 31)
				return "";
			lock (s_Lock)
				return s_LayerNames[layer] ?? "";
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			lock (s_Lock)
			{
				for (int i = 0; i < 32; i++)
					if (s_LayerNames[i] == layerName)
						return i;
				for (int i = 8; i < 32; i++)
				{
					if (s_LayerNames[i] == null)
					{
						s_LayerNames[i] = layerName;
						return i;
					}
				}
			}
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null)
				return 0;
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1)
					mask |= 1 << layer;
			}
			return mask;
		}
	}
}
