using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instances of the prefabs "Prefabs/" + name, kept inactive under this object when given back
/// and handed out again by Create.
/// </summary>
public class GameObjectPoolMgr : SingleTon<GameObjectPoolMgr>
{
	// Prefab name of every instance made here.
	private Dictionary<GameObject, string> m_prefab_names = new Dictionary<GameObject, string>();
	// Inactive instances by prefab name.
	private Dictionary<string, List<GameObject>> m_pool = new Dictionary<string, List<GameObject>>();

	public GameObject Create(string prefab_name, Vector3 position, Quaternion rotation, Transform parent, bool active)
	{
		GameObject go = TakeFromPool(prefab_name);
		if (go == null)
		{
			GameObject prefab = SingleTon<ResourcesAssetMgr>.inst.Get("Prefabs/" + prefab_name) as GameObject;
			if (prefab == null)
			{
				Debug.LogError("GameObjectPoolMgr: no prefab " + prefab_name);
				return null;
			}

			go = Instantiate(prefab, position, rotation) as GameObject;
			m_prefab_names[go] = prefab_name;
		}
		else
		{
			// Callers add their click handlers, so a reused button starts without the last user's.
			foreach (UIButton btn in go.GetComponentsInChildren<UIButton>(true))
			{
				btn.onClick.Clear();
			}
		}

		go.name = prefab_name + "(Clone)";
		go.transform.SetParent(parent, false);
		go.transform.position = position;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Gives the instance back to the pool now (delay 0) or after delay seconds; an object not
	/// made here is destroyed.
	/// </summary>
	public void Destroy(GameObject go, float delay)
	{
		if (delay > 0f)
		{
			StartCoroutine(CoRelease(go, delay));
		}
		else
		{
			Release(go);
		}
	}

	IEnumerator CoRelease(GameObject go, float delay)
	{
		yield return new WaitForSeconds(delay);
		Release(go);
	}

	private void Release(GameObject go)
	{
		if (go == null)
		{
			return;
		}

		string prefab_name;
		if (!m_prefab_names.TryGetValue(go, out prefab_name))
		{
			Object.Destroy(go);
			return;
		}

		List<GameObject> l_pool;
		if (!m_pool.TryGetValue(prefab_name, out l_pool))
		{
			l_pool = new List<GameObject>();
			m_pool.Add(prefab_name, l_pool);
		}
		if (l_pool.Contains(go))
		{
			return;
		}

		go.SetActive(false);
		go.transform.SetParent(transform, false);
		l_pool.Add(go);
	}

	private GameObject TakeFromPool(string prefab_name)
	{
		List<GameObject> l_pool;
		if (!m_pool.TryGetValue(prefab_name, out l_pool))
		{
			return null;
		}

		while (l_pool.Count > 0)
		{
			GameObject go = l_pool[l_pool.Count - 1];
			l_pool.RemoveAt(l_pool.Count - 1);
			if (go != null)
			{
				return go;
			}
		}
		return null;
	}
}
