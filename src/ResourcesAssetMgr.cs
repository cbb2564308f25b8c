/*
 * Loads assets from the ExportedAssets folder under Resources through a pool that survives scene
 * loads.
 */
using UnityEngine;

public class ResourcesAssetMgr : SingleTon<ResourcesAssetMgr> {

	UnityObjectPoolMgr	m_uopm;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		m_uopm = transform.FindChild("Pool").GetComponent<UnityObjectPoolMgr>();
	}

	public Object Get(string asset_path)
	{
		Object asset = null;

		try
		{
			// Any exception is logged instead of thrown, and the method then returns null.
			asset = m_uopm.Get(asset_path, delegate(string x) { return Resources.Load("ExportedAssets/" + x); } );
		}
		catch(System.NullReferenceException e)
		{
			Debug.LogError("Asset not loaded : " + asset_path + " : " + e.ToString() );
		}
		catch(System.Exception e)
		{
			Debug.LogError( e.ToString() );
		}

		return asset;
	}

	public void Del(string asset_path)
	{
		m_uopm.Del( asset_path, delegate(Object x) { Resources.UnloadAsset(x); } );
	}

	public void ClearAll()
	{
		m_uopm.ClearAll();
	}
}
