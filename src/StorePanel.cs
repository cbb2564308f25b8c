using UnityEngine;

/// <summary>
/// A tab per currency that the store sells.
/// </summary>
public enum STORE_PANEL_TAB
{
	diamond,
	bluestar,
	gold,
}

/// <summary>
/// Store screen: each tab lists the shop rows that sell its currency, with the amount owned.
/// </summary>
public class StorePanel : PanelBase {
	public enum STORE_ITEM_ID
	{
		None,
		DIAMOND_S,
		DIAMOND_L,
		BLUESTAR_S,
		BLUESTAR_L,
		GOLD_S,
		GOLD_L,
	}

	public enum STORE_ITEM_TAG
	{
		None,
		HOT,
		BEST,
	}

	public UIGrid m_grd_shop_item;

	STORE_PANEL_TAB m_first_tab = STORE_PANEL_TAB.diamond;
	STORE_PANEL_TAB m_cur_tab = STORE_PANEL_TAB.diamond;

	void OnEnable() {
		ShowTab(m_first_tab);
	}

	/// <summary>
	/// Takes effect the next time the panel opens.
	/// </summary>
	public void SetFirstTab(STORE_PANEL_TAB spt) {
		m_first_tab = spt;
	}

	public void OnBtnTabDiamond() {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		ShowTab(STORE_PANEL_TAB.diamond);
	}

	public void OnBtnTabBluestar() {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		ShowTab(STORE_PANEL_TAB.bluestar);
	}

	public void OnBtnTabGold() {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		ShowTab(STORE_PANEL_TAB.gold);
	}

	ITEM_ID GetTabItemId(STORE_PANEL_TAB spt) {
		if (spt == STORE_PANEL_TAB.bluestar) {
			return ITEM_ID.Wealth_Bluestar;
		}
		if (spt == STORE_PANEL_TAB.gold) {
			return ITEM_ID.Wealth_Gold;
		}
		return ITEM_ID.Wealth_Diamond;
	}

	void ShowTab(STORE_PANEL_TAB spt) {
		m_cur_tab = spt;

		// Old entries go back to the pool before the tab's rows are listed.
		foreach (Transform child in m_grd_shop_item.transform) {
			if (child.name.StartsWith("sitem_shop_item")) {
				SingleTon<GameObjectPoolMgr>.inst.Destroy(child.gameObject, 0f);
			}
		}

		ITEM_ID tab_item_id = GetTabItemId(spt);
		int n = 0;
		foreach (ShopItemDataRow row in SingleTon<DbMgr>.inst.GetShopItemDataRows()) {
			if (row.item_id != tab_item_id) {
				continue;
			}
			GameObject go_sitem = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_shop_item", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
			// A pooled entry may come back renamed, so the name is set whole.
			go_sitem.name = "sitem_shop_item_" + n;
			SetLabel(go_sitem, "lbl_name", SingleTon<LocaleMgr>.inst.Get(row.name));
			SetLabel(go_sitem, "lbl_item_value", ((int)row.n_item_value).ToString("#,##0"));
			SetLabel(go_sitem, "lbl_cost", string.Format("{0:#,##0} {1}", (int)row.n_cost_value, row.cost_id));
			m_grd_shop_item.AddChild(go_sitem.transform);
			go_sitem.transform.localScale = new Vector3(1, 1, 1);
			n++;
		}
		UpdateShopItemOwnItemValue();
	}

	/// <summary>
	/// Every entry of a tab sells the tab's currency, so all show the same amount owned.
	/// </summary>
	public void UpdateShopItemOwnItemValue() {
		int n_own = SingleTon<GlobalApp>.inst.GetOwnClassItemValue(GetTabItemId(m_cur_tab));
		foreach (Transform child in m_grd_shop_item.transform) {
			if (child.gameObject.activeSelf && child.name.StartsWith("sitem_shop_item")) {
				SetLabel(child.gameObject, "lbl_own_value", n_own.ToString("#,##0"));
			}
		}
	}

	void SetLabel(GameObject go, string lbl_name, string text) {
		Transform t = go.transform.FindRecursively(lbl_name);
		if (t != null) {
			t.gameObject.GetComponent<UILabel>().text = text;
		}
	}
}
