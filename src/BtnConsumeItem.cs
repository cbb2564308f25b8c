using UnityEngine;

/// <summary>
/// A consume item button of the bottom bar: the UISprite on it shows the icon, the child "lbl_cnt"
/// the count.
/// </summary>
public class BtnConsumeItem : MonoBehaviour {
	public ITEM_ID m_item_id;

	public void Open(ITEM_ID item_id, int n_cnt) {
		m_item_id = item_id;

		UISprite spr = GetComponent<UISprite>();
		if (spr != null) {
			spr.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(item_id);
		}
		UpdateCntLabel(n_cnt);
	}

	/// <summary>
	/// Shows the new count with a punch of its label.
	/// </summary>
	public void updateItemValueWithDirect(int n_cnt) {
		UILabel lbl = UpdateCntLabel(n_cnt);
		if (lbl != null) {
			iTween.PunchScale(lbl.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
		}
	}

	UILabel UpdateCntLabel(int n_cnt) {
		Transform t_cnt = transform.FindRecursively("lbl_cnt");
		if (t_cnt == null) {
			return null;
		}
		UILabel lbl = t_cnt.gameObject.GetComponent<UILabel>();
		lbl.text = n_cnt.ToString();
		return lbl;
	}
}
