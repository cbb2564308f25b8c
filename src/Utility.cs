using UnityEngine;

public static class Utility
{
	/// <summary>
	/// Each named button under parent shows the localized text of its name in its label; names
	/// with no button are skipped.
	/// </summary>
	public static void UpdateBtnLocale(Transform parent, string[] names)
	{
		foreach (string name in names)
		{
			Transform tf_btn = parent.FindRecursively(name);
			if (tf_btn == null)
			{
				continue;
			}

			UILabel lbl = tf_btn.gameObject.GetComponentInChildren<UILabel>(true);
			if (lbl != null)
			{
				lbl.text = SingleTon<LocaleMgr>.inst.Get(name);
			}
		}
	}
}
