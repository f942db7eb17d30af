// Stand-in of the Unity engine: LayerMask and SortingLayer, named by the project's ProjectSettings/TagManager.asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Layer and sorting-layer names read once from ProjectSettings/TagManager.asset.</summary>
	static class TagManager
	{
		internal static readonly string[] Layers = new string[32];
		internal static readonly List<SortingLayer> SortingLayers = new List<SortingLayer>();

		static TagManager()
		{
			string[] lines = Find();
			if (lines == null)
			{
				Layers[0] = "Default"; Layers[1] = "TransparentFX"; Layers[2] = "Ignore Raycast"; Layers[4] = "Water"; Layers[5] = "UI";
				SortingLayers.Add(new SortingLayer { name = "Default" });
				return;
			}
			string section = null;
			int layer = 0;
			foreach (string raw in lines)
			{
				string line = raw.TrimEnd();
				if (!line.StartsWith("  ") || line.StartsWith("  layers:") || line.StartsWith("  m_SortingLayers:"))
				{
					section = line.Trim().TrimEnd(':');
					continue;
				}
				if (section == "layers" && line.StartsWith("  -") && layer < 32)
					Layers[layer++] = line.Substring(3).Trim();
				else if (section == "m_SortingLayers" && line.StartsWith("  - name:"))
					SortingLayers.Add(new SortingLayer { name = line.Substring(9).Trim(), value = SortingLayers.Count });
				else if (section == "m_SortingLayers" && line.Trim().StartsWith("uniqueID:") && SortingLayers.Count > 0)
				{
					SortingLayer s = SortingLayers[SortingLayers.Count - 1];
					s.id = int.Parse(line.Trim().Substring(9).Trim());
					SortingLayers[SortingLayers.Count - 1] = s;
				}
			}
		}

		static string[] Find()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string f = Path.Combine(d.FullName, "ProjectSettings", "TagManager.asset");
					if (File.Exists(f)) return File.ReadAllLines(f);
				}
			return null;
		}
	}

	[Serializable]
	public struct LayerMask
	{
		int m_Mask;

		public int value { get => m_Mask; set => m_Mask = value; }

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

		/// <summary>The layer's index, or -1 for an unknown name.</summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(TagManager.Layers, layerName);
		}

		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? TagManager.Layers[layer] ?? "" : "";

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}

	/// <summary>A sorting layer; a higher value draws above a lower one.</summary>
	public struct SortingLayer
	{
		public int id { get; internal set; }
		public string name { get; internal set; }
		public int value { get; internal set; }

		public static SortingLayer[] layers => TagManager.SortingLayers.ToArray();

		/// <summary>The layer's place in the draw order (0 for an unknown name).</summary>
		public static int GetLayerValueFromName(string name)
		{
			foreach (SortingLayer s in TagManager.SortingLayers) if (s.name == name) return s.value;
			return 0;
		}

		public static int NameToID(string name)
		{
			foreach (SortingLayer s in TagManager.SortingLayers) if (s.name == name) return s.id;
			return 0;
		}

		public static string IDToName(int id)
		{
			foreach (SortingLayer s in TagManager.SortingLayers) if (s.id == id) return s.name;
			return null;
		}
	}
}
