using UnityEngine;

public enum ANIM_TYPE
{
	idle,
	attack,
}

/// <summary>
/// Character models for the album items.
/// </summary>
public class AlbumnCharacterMgr : SingleTon<AlbumnCharacterMgr>
{
	/// <summary>
	/// Instantiates the model "Character/" + prf_name under parent, replacing any model the
	/// parent held (album items come back reused from the pool).
	/// </summary>
	public GameObject CreateCharacter(string prf_name, Transform parent)
	{
		foreach (Transform child in parent)
		{
			if (child.gameObject.GetComponentInChildren<Animation>(true) != null)
			{
				// Hidden at once, since Destroy only takes effect at the end of the frame.
				child.gameObject.SetActive(false);
				Destroy(child.gameObject);
			}
		}

		GameObject prefab = SingleTon<ResourcesAssetMgr>.inst.Get("Character/" + prf_name) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("AlbumnCharacterMgr: no character " + prf_name);
			return null;
		}

		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(parent, false);
		return go;
	}
}
