using UnityEngine;

/// <summary>
/// A grid entry for an owned item: the UISprite on it shows the icon, the child "lbl_cnt" the count.
/// </summary>
public class ItemScrollItem : MonoBehaviour {
	public ITEM_ID m_item_id;
	public string m_item_uid;

	public void Open(ITEM_ID item_id, int n_cnt, string item_uid) {
		m_item_id = item_id;
		m_item_uid = item_uid;

		UISprite spr = GetComponent<UISprite>();
		if (spr != null) {
			spr.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(item_id);
		}

		Transform t_cnt = transform.FindRecursively("lbl_cnt");
		if (t_cnt != null) {
			t_cnt.gameObject.GetComponent<UILabel>().text = n_cnt.ToString();
		}
	}
}
