using UnityEngine;

/// <summary>
/// Holds one camera object per map and keeps the one of the shown map in use.
/// </summary>
public class CameraMgr : SingleTon<CameraMgr>
{
	// Set in the scene, indexed by MapMgr.MAP_TYPE.
	public GameObject[] m_cameras;

	// What the camera in use looks at; null for none.
	private GameObject m_target;

	public void SetMainCamera(MapMgr.MAP_TYPE mt, GameObject target)
	{
		for (int i = 0; i < m_cameras.Length; i++)
		{
			if (m_cameras[i] != null)
			{
				m_cameras[i].SetActive(i == (int)mt);
			}
		}
		m_target = target;
	}
}
