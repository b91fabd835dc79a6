using System;
using UnityEngine;

/// <summary>
/// Light-map switch of a scene: keeps its baked light maps and where each renderer sits in them
/// (index and scale/offset), and puts them in place when isOpen, or takes them away.
/// </summary>
public class SceneLightMap : MonoBehaviour
{
	[Serializable]
	public class RendererInfo
	{
		public Renderer renderer;
		public int lightmapIndex;
		public Vector4 lightmapOffsetScale;
	}

	public RendererInfo[] m_RendererInfo = new RendererInfo[0];
	public Texture2D[] m_Lightmaps = new Texture2D[0];
	public bool isOpen = true;

	void Awake()
	{
		reloadLightMap();
	}

	public void reloadLightMap()
	{
		LightmapData[] lightmaps = new LightmapData[isOpen ? m_Lightmaps.Length : 0];
		for (int i = 0; i < lightmaps.Length; i++)
		{
			lightmaps[i] = new LightmapData();
			lightmaps[i].lightmapColor = m_Lightmaps[i];
		}
		LightmapSettings.lightmaps = lightmaps;
		foreach (RendererInfo info in m_RendererInfo)
		{
			info.renderer.lightmapIndex = isOpen ? info.lightmapIndex : -1;
			info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
		}
	}
}
