using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Assets kept by path, on the "Pool" child of ResourcesAssetMgr.
/// </summary>
public class UnityObjectPoolMgr : MonoBehaviour
{
	private Dictionary<string, UnityEngine.Object> m_objects = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// The asset kept for path; loader is called only while none is kept (a null result is not
	/// kept, so a missing asset is asked for again next time).
	/// </summary>
	public UnityEngine.Object Get(string path, Func<string, UnityEngine.Object> loader)
	{
		UnityEngine.Object obj;
		if (m_objects.TryGetValue(path, out obj) && obj != null)
		{
			return obj;
		}

		obj = loader(path);
		if (obj != null)
		{
			m_objects[path] = obj;
		}
		else
		{
			m_objects.Remove(path);
		}
		return obj;
	}

	/// <summary>
	/// Forgets the asset kept for path and hands it to unloader.
	/// </summary>
	public void Del(string path, Action<UnityEngine.Object> unloader)
	{
		UnityEngine.Object obj;
		if (!m_objects.TryGetValue(path, out obj))
		{
			return;
		}

		m_objects.Remove(path);
		if (obj != null && unloader != null)
		{
			unloader(obj);
		}
	}

	public void ClearAll()
	{
		m_objects.Clear();
	}
}
