using UnityEngine;

/// <summary>
/// Holds one map object per MAP_TYPE and shows one of them at a time.
/// </summary>
public class MapMgr : SingleTon<MapMgr>
{
	public enum MAP_TYPE
	{
		HeroMap,
		FieldMap,
		AlbumnMap,
	}

	// Set in the scene, indexed by MAP_TYPE.
	public GameObject[] m_maps;

	public void ShowMap(MAP_TYPE mt)
	{
		for (int i = 0; i < m_maps.Length; i++)
		{
			if (m_maps[i] != null)
			{
				m_maps[i].SetActive(i == (int)mt);
			}
		}
	}
}
