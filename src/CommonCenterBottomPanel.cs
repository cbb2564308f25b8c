/*
 * Runs a bottom strip of item slot buttons that shows either the consumable or the equipped item
 * slots held in GlobalApp's m_lsd. Awake records the strip's starting local position, so each
 * OnEnable can reset it and spring it up from 200 units below. Each refresh first returns the
 * strip's btn_ children to the pool, then lays out one button per slot, left to right. Wear-on and
 * wear-off handlers change the slot lists through GlobalApp, rebuild the strip and ask GuiMgr to
 * refresh the item panel, so both views show the same slots.
 */
using UnityEngine;

public class CommonCenterBottomPanel : PanelBase {
	public GameObject m_grp_item_slot;
	/// <summary>
	/// Public, but Awake overwrites it with the slot group's starting local position.
	/// </summary>
	public Vector3 m_v3_grp_items_org_pos;
	public BOTTOM_PANEL_TAB m_focus_tab;
	
	void Awake() {
		this.m_v3_grp_items_org_pos = this.m_grp_item_slot.transform.localPosition;
	}
	
	void OnEnable() {
		StartBeginDirect();
		UpdateBtnLocale();
	}
	
	void StartBeginDirect() {
		m_grp_item_slot.transform.localPosition = this.m_v3_grp_items_org_pos;
		// The position is reset first so that MoveFrom measures from the original spot, not from
		// wherever an interrupted tween stopped. With an original y of 0, the strip starts at -200
		// and springs back to 0 over 0.3 s after a 0.2 s delay.
		iTween.MoveFrom(m_grp_item_slot, iTween.Hash("delay", 0.2f, "time", 0.3f, "easeType", "spring", "islocal", true, "y", m_grp_item_slot.transform.localPosition.y - 200));
	}
	
	/// <summary>
	/// Clears every child whose name starts with btn_, so a refresh of either tab starts from an
	/// empty row while other children such as lbl_name stay.
	/// </summary>
	void InitItemBtns() {
		foreach(Transform child in this.m_grp_item_slot.transform) {
			if (child.name.StartsWith("btn_")) {
				SingleTon<GameObjectPoolMgr>.inst.Destroy(child.gameObject, 0.0f);
			}
		}
	}
	
	public void RefreshConsumeItemBtns() {
		InitItemBtns ();
		
		// Slot k, counting from 0, sits at x = -130 + 90k. Three slots land at -130, -40 and 50,
		// all at the same y.
		float n_x_pos = -130f;
		float n_y_pos = -12.4f;
		foreach(ITEM_ID item_id in SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots) {
			// The owned count is found by using the item id's integer value as an index into
			// l_own_class_items.
			int n_cnt = SingleTon<GlobalApp>.inst.m_lsd.l_own_class_items[(int)item_id].n_cnt;
			GameObject g = SingleTon<GameObjectPoolMgr>.inst.Create("btn_consume_item", Vector3.zero, Quaternion.identity, this.m_grp_item_slot.transform, true);
			// Appending the item id gives each consume button a distinct name.
			g.name = g.name + "_" + item_id.ToString();
			g.transform.localPosition = new Vector3 (n_x_pos, n_y_pos, 0f);
			n_x_pos += 90f;
			g.transform.localScale = new Vector3 (1f, 1f, 1f);
			BtnConsumeItem comp = g.GetComponent<BtnConsumeItem>();
			comp.Open(item_id, n_cnt);
		}
	}
	
	/// <summary>
	/// Buttons are matched by the btn_consume_ prefix and their stored m_item_id. Every match gets
	/// the new count, and if nothing matches, nothing changes.
	/// </summary>
	public void UpdateConsumeItemBtn(ITEM_ID up_item_id, int n_cnt) {
		foreach(Transform child in this.m_grp_item_slot.transform) {
			if (child.name.StartsWith("btn_consume_")) {
				BtnConsumeItem comp = child.gameObject.GetComponent<BtnConsumeItem>();
				if (comp.m_item_id == up_item_id) {
					comp.updateItemValueWithDirect(n_cnt);
				}
			}
		}		
	}
	
	/// <summary>
	/// Returns the world position of the first consume button holding item_id, or Vector3.zero when
	/// there is none.
	/// </summary>
	public Vector3 GetConsumeItemBtnPos(ITEM_ID item_id) {
		Vector3 v3_pos = Vector3.zero;
		foreach(Transform child in this.m_grp_item_slot.transform) {
			if (child.name.StartsWith("btn_consume_")) {
				BtnConsumeItem comp = child.gameObject.GetComponent<BtnConsumeItem>();
				if (comp.m_item_id == item_id) {
					v3_pos = comp.transform.position;
					break;
				}
			}
		}
		return v3_pos;
	}
	
	/// <summary>
	/// Beyond the tap sound, nothing happens when the slot list is already at MAX_ITEM_SLOT or
	/// already holds the item, so a consumable never takes two slots.
	/// </summary>
	public void OnBtnConsumeItemWearOn(ITEM_ID item_id) {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.Count == GlobalApp.MAX_ITEM_SLOT) {
			Debug.Log ("CommonCenterBottomPanel::OnBtnConsumeItemWearOn, consume item slot is full");
			return;
		}
		if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.IndexOf(item_id) < 0) {
			SingleTon<GlobalApp>.inst.AddConsumeItemOnSlot(item_id);
			RefreshConsumeItemBtns();
			SingleTon<GuiMgr>.inst.UpdateItemPanelWearBtns();
		}
	}
	
	public void OnBtnConsumeItemWearOff(ITEM_ID item_id) {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.Count == 0) {
			Debug.Log ("CommonCenterBottomPanel::OnBtnWearOff, consume item slot is empty");
			return;
		}
		// Removal happens only when the item is in a slot. Afterwards the strip and the item
		// panel's wear buttons are rebuilt.
		if (SingleTon<GlobalApp>.inst.m_lsd.l_consume_item_slots.IndexOf(item_id) >= 0) {
			SingleTon<GlobalApp>.inst.DelConsumeItemOnSlot(item_id);
			RefreshConsumeItemBtns();
			SingleTon<GuiMgr>.inst.UpdateItemPanelWearBtns();
		}
	}
	
	public void OnBtnEquipItemWearOn(string item_uid) {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		if (SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots.Count == GlobalApp.MAX_ITEM_SLOT) {
			Debug.Log ("CommonCenterBottomPanel::OnBtnEquipItemWearOn, equip item slot is full");
			return;
		}
		// Only the full-slot limit is checked in this method before TakeOnEquipItem. Afterwards
		// the strip and the item panel's equip grid are both rebuilt.
		SingleTon<GlobalApp>.inst.TakeOnEquipItem(item_uid);
		RefreshEquipItemBtns();
		SingleTon<GuiMgr>.inst.RefreshItemPanelGrid(ITEM_PANEL_TAB.equip);
	}
	
	public void OnBtnEquipItemWearOff(string item_uid) {
		SingleTon<SoundMgr>.inst.PlaySound("snd_gui_tap", 0f);
		if (SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots.Count == 0) {
			Debug.Log ("CommonCenterBottomPanel::OnBtnEquipItemWearOn, equip item slot is empty");
			return;
		}
		SingleTon<GlobalApp>.inst.TakeOffEquipItem(item_uid);
		RefreshEquipItemBtns();
		SingleTon<GuiMgr>.inst.RefreshItemPanelGrid(ITEM_PANEL_TAB.equip);
	}
	
	public void RefreshEquipItemBtns() {
		InitItemBtns ();
		float n_x_pos = -130f;
		float n_y_pos = -12.4f;
		foreach(OwnItemObscured item in SingleTon<GlobalApp>.inst.m_lsd.l_equip_item_slots) {
			GameObject g = SingleTon<GameObjectPoolMgr>.inst.Create("btn_equip_item", Vector3.zero, Quaternion.identity, this.m_grp_item_slot.transform, true);
			g.name = g.name + "_" + item.item_id.ToString();
			g.transform.localPosition = new Vector3 (n_x_pos, n_y_pos, 0f);
			n_x_pos += 90f;
			g.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			UIButton btn = g.gameObject.GetComponent<UIButton>();
			// Each equip button is wired at build time to call OnBtnEquipItemWearOff with its own
			// item's uid, so tapping a worn item takes it off.
			EventDelegate ev = new EventDelegate();
			ev.target = this;
			ev.methodName = "OnBtnEquipItemWearOff";
			ev.parameters[0].value = item.uid;
			ev.parameters[0].expectedType = typeof(string);
			EventDelegate.Add (btn.onClick, ev);
			
			UISprite comp = g.gameObject.GetComponent<UISprite>();
			comp.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(item.item_id);
			Transform t_item_lv = g.transform.FindRecursively("lbl_item_lv");
			// The level label is optional. A button without lbl_item_lv shows only the icon.
			if (t_item_lv != null) {
				UILabel comp1 =  t_item_lv.gameObject.GetComponent<UILabel>();
				comp1.text = SingleTon<DbMgr>.inst.GetItemLevelString(item.n_lv);
			}
		}
	}
	
	/// <summary>
	/// Any other tab value leaves the strip unchanged.
	/// </summary>
	public void SetFocusTab(BOTTOM_PANEL_TAB bpt) {
		if (bpt == BOTTOM_PANEL_TAB.consume) {
			RefreshConsumeItemBtns();
		}

		if (bpt == BOTTOM_PANEL_TAB.equip) {
			RefreshEquipItemBtns();
		}
	}

	void UpdateBtnLocale() {
		// Expects a lbl_name child under the slot group and sets its text to the localized ITEM
		// string.
		UILabel lbl_name = this.m_grp_item_slot.transform.FindChild("lbl_name").gameObject.GetComponent<UILabel>();
		lbl_name.text = SingleTon<LocaleMgr>.inst.Get ("ITEM");
	}


}
