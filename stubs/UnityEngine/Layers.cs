// Stand-in of the Unity engine: LayerMask and SortingLayer, named by the project's ProjectSettings/TagManager.asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Layer and sorting-layer names read once from ProjectSettings/TagManager.asset.</summary>
	static class TagManager
	{
		static string[] s_Layers;
		static List<SortingLayer> s_SortingLayers;

		internal static string[] Layers { get { Load(); return s_Layers; } }
		internal static List<SortingLayer> SortingLayers { get { Load(); return s_SortingLayers; } }

		/// <summary>Reads the file at first use, so that a missing file is reported as itself and not inside a TypeInitializationException.</summary>
		static void Load()
		{
			if (s_Layers != null)
				return;
			string[] lines = Find();
			string[] layers = new string[32];
			List<SortingLayer> sortingLayers = new List<SortingLayer>();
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
					layers[layer++] = line.Substring(3).Trim();
				else if (section == "m_SortingLayers" && line.StartsWith("  - name:"))
					sortingLayers.Add(new SortingLayer { name = line.Substring(9).Trim(), value = sortingLayers.Count });
			}
			s_SortingLayers = sortingLayers;
			s_Layers = layers;
		}

		/// <summary>The file's lines, looked for in the working and base directories and their parents.</summary>
		static string[] Find()
		{
			string[] starts = { Directory.GetCurrentDirectory(), AppContext.BaseDirectory };
			foreach (string start in starts)
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string f = Path.Combine(d.FullName, "ProjectSettings", "TagManager.asset");
					if (File.Exists(f)) return File.ReadAllLines(f);
				}
			throw new FileNotFoundException("ProjectSettings/TagManager.asset not found in " + starts[0] + ", " + starts[1]
				+ " or a folder above them; the engine stand-in reads the layer and sorting-layer names from it.", "ProjectSettings/TagManager.asset");
		}
	}

	[Serializable]
	public struct LayerMask
	{
		int m_Mask;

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
		public string name { get; internal set; }
		public int value { get; internal set; }

		/// <summary>The layer's place in the draw order (0 for an unknown name).</summary>
		public static int GetLayerValueFromName(string name)
		{
			foreach (SortingLayer s in TagManager.SortingLayers) if (s.name == name) return s.value;
			return 0;
		}
	}
}
