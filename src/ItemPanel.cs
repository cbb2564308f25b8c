using UnityEngine;

public enum ITEM_PANEL_TAB
{
	consume,
	equip,
}

/// <summary>
/// Tab of the bottom bar's item slots; it follows the item panel's tab.
/// </summary>
public enum BOTTOM_PANEL_TAB
{
	consume,
	equip,
}

/// <summary>
/// Item screen: lists the owned consume or object items; clicking one wears it or takes it off
/// through the bottom panel's handlers.
/// </summary>
public class ItemPanel : PanelBase {
	public UIGrid m_grd_item;

	ITEM_PANEL_TAB m_first_tab = ITEM_PANEL_TAB.consume;
	ITEM_PANEL_TAB m_cur_tab = ITEM_PANEL_TAB.consume;

	void OnEnable() {
		ShowTab(m_first_tab);
	}

	/// <summary>
	/// Takes effect the next time the panel opens.
	/// </summary>
	public void SetFirstTab(ITEM_PANEL_TAB ipt) {
		m_first_tab = ipt;
	}

	public void OnBtnTabConsume() {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		ShowTab(ITEM_PANEL_TAB.consume);
	}

	public void OnBtnTabEquip() {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		ShowTab(ITEM_PANEL_TAB.equip);
	}

	void ShowTab(ITEM_PANEL_TAB ipt) {
		RefreshGrid(ipt);
		if (ipt == ITEM_PANEL_TAB.consume) {
			SingleTon<GuiMgr>.inst.SetBottomPanelFirstTab(BOTTOM_PANEL_TAB.consume);
		} else {
			SingleTon<GuiMgr>.inst.SetBottomPanelFirstTab(BOTTOM_PANEL_TAB.equip);
		}
	}

	public void RefreshGrid(ITEM_PANEL_TAB ipt) {
		m_cur_tab = ipt;

		// Old entries go back to the pool before the list is rebuilt.
		foreach (Transform child in m_grd_item.transform) {
			if (child.name.StartsWith("sitem_item")) {
				SingleTon<GameObjectPoolMgr>.inst.Destroy(child.gameObject, 0f);
			}
		}

		int n = 0;
		if (ipt == ITEM_PANEL_TAB.consume) {
			foreach (OwnItemObscured oio in SingleTon<GlobalApp>.inst.m_lsd.l_own_class_items) {
				if (SingleTon<DbMgr>.inst.GetItemType(oio.item_id) == ITEM_TYPE.Consume && oio.n_cnt > 0) {
					AddItem(oio, n++);
				}
			}
		} else {
			foreach (OwnItemObscured oio in SingleTon<GlobalApp>.inst.m_lsd.l_own_object_items) {
				AddItem(oio, n++);
			}
		}
		UpdateOwnItemWearBtns();
	}

	void AddItem(OwnItemObscured oio, int n) {
		GameObject go_sitem = SingleTon<GameObjectPoolMgr>.inst.Create("sitem_item", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
		// A pooled entry may come back renamed, so the name is set whole.
		go_sitem.name = "sitem_item_" + n;
		ItemScrollItem isi = go_sitem.GetComponent<ItemScrollItem>();
		isi.Open(oio.item_id, (int)oio.n_cnt, oio.uid);

		// The click reaches OnBtnItemClick with this entry's ItemScrollItem.
		EventDelegate ed = new EventDelegate(this, "OnBtnItemClick");
		ed.parameters[0].value = isi;
		ed.parameters[0].expectedType = typeof(ItemScrollItem);
		EventDelegate.Set(go_sitem.GetComponent<UIButton>().onClick, ed);

		m_grd_item.AddChild(go_sitem.transform);
		go_sitem.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Shows the child "spr_wear" on each consume item that sits in a consume slot.
	/// </summary>
	public void UpdateOwnItemWearBtns() {
		foreach (Transform child in m_grd_item.transform) {
			if (!child.gameObject.activeSelf || !child.name.StartsWith("sitem_item")) {
				continue;
			}
			ItemScrollItem isi = child.gameObject.GetComponent<ItemScrollItem>();
			bool b_wear = m_cur_tab == ITEM_PANEL_TAB.consume
				&& SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.IndexOf(isi.m_item_id) >= 0;
			Transform t_wear = child.FindRecursively("spr_wear");
			if (t_wear != null) {
				t_wear.gameObject.SetActive(b_wear);
			}
		}
	}

	public void OnBtnItemClick(ItemScrollItem isi) {
		CommonCenterBottomPanel pnl = SingleTon<GuiMgr>.inst.m_pnl_common_center_bottom.GetComponent<CommonCenterBottomPanel>();
		if (SingleTon<DbMgr>.inst.GetItemType(isi.m_item_id) == ITEM_TYPE.Consume) {
			if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.IndexOf(isi.m_item_id) < 0) {
				pnl.OnBtnConsumeItemWearOn(isi.m_item_id);
			} else {
				pnl.OnBtnConsumeItemWearOff(isi.m_item_id);
			}
		} else {
			pnl.OnBtnEquipItemWearOn(isi.m_item_uid);
		}
	}
}
