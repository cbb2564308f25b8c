/*
 * Drives a three-slot crafting screen. Each ingredient button records which slot has focus and
 * opens a grid of owned object items; picking an item stores it in that slot through GlobalApp and
 * refreshes the slot icons. Crafting needs every slot filled and at least one bluestar. It spends
 * one bluestar, then runs a slide animation with input switched off. When the third button's move
 * completes, iTween calls StartCraftEndDirect, which grants the crafted item, clears the slots and
 * shows a notice whose end callback, OnEndCraftEndDirect, restores the buttons and input. The slot
 * list in GlobalApp's m_lsd is the shared state every refresh reads.
 */
using UnityEngine;
using System;

public class CraftPanel : PanelBase {

	/// <summary>
	/// Dialog holding the owned-item grid; made active by OpenOwnObjectItemGrid and deactivated by
	/// _OnCompleteCloseOwnObjectItemGrid.
	/// </summary>
	public GameObject m_grp_object_item_dlg;
	/// <summary>
	/// Root of the panel widgets: it springs in on enable, fades out while crafting and is set back
	/// to full alpha afterwards, and it is the root searched for localized button labels.
	/// </summary>
	public GameObject m_grp_widgets;


	public UITexture m_tex_bg;
	public UIGrid m_grd_object_item;
	public UIButton m_btn_ingredient_1;
	public UIButton m_btn_ingredient_2;
	public UIButton m_btn_ingredient_3;
	/// <summary>
	/// Layout positions captured in Awake; every animation that moves the buttons first puts them
	/// back here, so tweens start from the layout rather than from wherever an earlier tween left
	/// them.
	/// </summary>
	public Vector3 m_v3_btn_ingredient_1_org_lpos;
	public Vector3 m_v3_btn_ingredient_2_org_lpos;
	public Vector3 m_v3_btn_ingredient_3_org_lpos;

	/// <summary>
	/// -1 until an ingredient button is pressed, then 0, 1 or 2 for buttons 1, 2 and 3; it keeps
	/// the last pressed slot afterwards, and OnBtnObjectItemClick refuses to place items while it
	/// is negative.
	/// </summary>
	int m_n_focus_slot = -1;

	/// <summary>
	/// Awake runs once before the first OnEnable, so these are the untweened editor positions.
	/// </summary>
	void Awake() {
		m_v3_btn_ingredient_1_org_lpos = m_btn_ingredient_1.transform.localPosition;
		m_v3_btn_ingredient_2_org_lpos = m_btn_ingredient_2.transform.localPosition;
		m_v3_btn_ingredient_3_org_lpos = m_btn_ingredient_3.transform.localPosition;
	}

	void OnEnable() {
		StartBeginDirect ();
		UpdateCraftSlotIcons ();
		UpdateBtnLocale ();
	}

	void StartBeginDirect() {

		m_tex_bg.alpha = 0.0f;
		// The background is forced to 0 and the tween's from is also set to 0, so every enable
		// fades it from invisible to 0.7 over 0.3 s.
		TweenAlpha ta = TweenAlpha.Begin (m_tex_bg.gameObject, 0.3f, 0.7f);
		ta.from = 0.0f;
		ta.method = UITweener.Method.EaseInOut;

		// ScaleFrom jumps to the given scale and returns to the current one, so the current scale
		// must be reset to 1 first or an interrupted earlier run would become the target.
		m_grp_widgets.transform.localScale = new Vector3 (1, 1, 1);
		iTween.ScaleFrom(m_grp_widgets, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring", "scale", new Vector3(0, 0, 0)) );

		m_btn_ingredient_1.transform.localPosition = m_v3_btn_ingredient_1_org_lpos;
		// Drops the button from local y 1000 back to its restored layout position after the same
		// 0.3 s delay as the group scale.
		iTween.MoveFrom(m_btn_ingredient_1.gameObject, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring", "islocal", true, "y", 1000));

		m_btn_ingredient_2.transform.localPosition = m_v3_btn_ingredient_2_org_lpos;
		iTween.MoveFrom(m_btn_ingredient_2.gameObject, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring", "islocal", true, "y", 1000));

		m_btn_ingredient_3.transform.localPosition = m_v3_btn_ingredient_3_org_lpos;
		iTween.MoveFrom(m_btn_ingredient_3.gameObject, iTween.Hash("delay", 0.3f, "time", 0.1f, "easeType", "spring", "islocal", true, "y", 1000));

		SingleTon<SoundMgr>.inst.PlaySound ("snd_efx_widget_appear", 0.3f);
	}

	public void OnBtnIngredient1() {
		// Slot indexes 0..2 are also the l_craft_item_slots indexes that UpdateCraftSlotIcons
		// reads for each button.
		m_n_focus_slot = 0;
		OpenOwnObjectItemGrid ();
	}

	public void OnBtnIngredient2() {
		m_n_focus_slot = 1;
		OpenOwnObjectItemGrid ();

	}

	public void OnBtnIngredient3() {
		m_n_focus_slot = 2;
		OpenOwnObjectItemGrid ();
	}

	public void OnBtnCraft() {

		// Checks run in order and return before anything is spent; e.g. with two filled slots and
		// a MAX_CRAFT_SLOT of three, only the OK dialog appears.
		if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count < GlobalApp.MAX_CRAFT_SLOT) { // lack of items
			SingleTon<PopupDlgMgr>.inst.ShowOkDlg (SingleTon<LocaleMgr>.inst.Get("HopeFullCraftSlots"), null);
			return;
		}

		if (SingleTon<GlobalApp>.inst.GetOwnClassItemValue (ITEM_ID.Wealth_Bluestar) < 1) { // lack of item "bluestar"
			SingleTon<PopupDlgMgr>.inst.ShowStoreNoDlg (SingleTon<LocaleMgr>.inst.Get("LackOfBluestar"),
				delegate() {
					// Runs when the store dialog's callback fires, opening the store on its
					// diamond tab.
					SingleTon<GuiMgr>.inst.SetStorePanelFirstTab(STORE_PANEL_TAB.diamond);
				}
			);
			return;
		}

		// One bluestar is deducted before the animation, and the count returned by
		// AddOwnClassItemValue is what GuiMgr displays.
		SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, SingleTon<GlobalApp>.inst.AddOwnClassItemValue (ITEM_ID.Wealth_Bluestar, -1, true) );
		StartCraftBeginDirect ();
	}

	// fade out widgets, move side buttons to center
	public void StartCraftBeginDirect() {
		// Input stays off through the whole craft sequence; only OnEndCraftEndDirect turns it back
		// on.
		SingleTon<GlobalApp>.inst.inputEnabled = false;
		float fTime = 3.0f;


		// m_grp_widgets must carry a UIWidget; alpha is set to 1 so the 0.5 s fade to 0 starts
		// visible.
		UIWidget uiw = m_grp_widgets.GetComponent<UIWidget>();
		uiw.alpha = 1.0f;
		TweenAlpha ta = TweenAlpha.Begin (m_grp_widgets, 0.5f, 0.0f);
		ta.method = UITweener.Method.EaseInOut;

		// Buttons 1 and 3 slide to local x 0 over 3 s while button 2 stays put. Only button 3's
		// tween has oncomplete, so StartCraftEndDirect runs once; iTween calls it by name on this
		// gameObject, so renaming the method breaks the chain.
		iTween.MoveTo(m_btn_ingredient_1.gameObject, iTween.Hash("time", fTime, "easeType", "easeInBack", "islocal", true, "x", 0 ));
		iTween.MoveTo(m_btn_ingredient_3.gameObject, iTween.Hash
			("time", fTime, "easeType", "easeInBack", "islocal", true, "x", 0, 
				"oncomplete", "StartCraftEndDirect", "oncompletetarget", gameObject ));

		// Disabled so no slot can be opened or changed mid-animation.
		m_btn_ingredient_1.isEnabled = false;
		m_btn_ingredient_2.isEnabled = false;
		m_btn_ingredient_3.isEnabled = false;
		// The same sound name is stopped in StartCraftEndDirect.
		SingleTon<SoundMgr>.inst.PlaySound ("snd_efx_MAGIC_SPELL_Metallic_Rain_Up", 0.0f);
	}

	/// <summary>
	/// Undoes everything the craft sequence changed: reactivates and enables the buttons, restores
	/// their layout positions and sets widget alpha back to 1 after the fade left it at 0.
	/// </summary>
	public void OnEndCraftEndDirect() {

		m_btn_ingredient_1.gameObject.SetActive (true);
		m_btn_ingredient_2.gameObject.SetActive (true);
		m_btn_ingredient_3.gameObject.SetActive (true);

		m_btn_ingredient_1.isEnabled = true;
		m_btn_ingredient_2.isEnabled = true;
		m_btn_ingredient_3.isEnabled = true;

		m_btn_ingredient_1.transform.localPosition = m_v3_btn_ingredient_1_org_lpos; 
		m_btn_ingredient_2.transform.localPosition = m_v3_btn_ingredient_2_org_lpos; 
		m_btn_ingredient_3.transform.localPosition = m_v3_btn_ingredient_3_org_lpos; 

		UIWidget uiw = m_grp_widgets.GetComponent<UIWidget>();
		uiw.alpha = 1.0f;
		SingleTon<GlobalApp>.inst.inputEnabled = true;
	}
		

	public void StartCraftEndDirect() {

		// Crafted id and level are read before ClearCraftSlot empties the slots, and the same pair
		// is granted and shown in the notice.
		ITEM_ID iid = SingleTon<DbMgr>.inst.GetCraftedItem ();
		int n_level = SingleTon<DbMgr>.inst.GetCraftedItemLevel ();

		SingleTon<GlobalApp>.inst.AddOwnObjectItem(iid, n_level);
		SingleTon<GlobalApp>.inst.ClearCraftSlot();
		UpdateCraftSlotIcons ();

		// Buttons stay hidden while the item notice plays.
		m_btn_ingredient_1.gameObject.SetActive (false);
		m_btn_ingredient_2.gameObject.SetActive (false);
		m_btn_ingredient_3.gameObject.SetActive (false);

		SingleTon<SoundMgr>.inst.StopSound ("snd_efx_MAGIC_SPELL_Metallic_Rain_Up");
		SingleTon<SoundMgr>.inst.PlaySound ("snd_efx_MUSIC_EFFECT_Orchestral_Brass_Positive_09", 0.0f);
		// The notice's end callback is the only path back to restored buttons and input.
		SingleTon<NoticeMgr>.inst.NoticeGetItem (iid, n_level, 0.4f,
			delegate() { // onEnd
				OnEndCraftEndDirect();
			} );
	}

	public void OnBtnReset() {
		SingleTon<GlobalApp>.inst.ResetCraftSlot ();
		UpdateCraftSlotIcons ();
	}

	/// <summary>
	/// Called by grid items through the EventDelegate built in UpdateOwnObjectItemGrid, with that
	/// item as the argument; its m_item_uid goes into the focused slot, then icons and grid are
	/// rebuilt before the dialog closes.
	/// </summary>
	public void OnBtnObjectItemClick(ItemScrollItem isi) {
		if (m_n_focus_slot < 0) {
			Debug.LogError ("focused button is not ready.");
			return;
		}

		SingleTon<GlobalApp>.inst.PutCraftSlot (m_n_focus_slot, isi.m_item_uid);
		UpdateCraftSlotIcons ();
		UpdateOwnObjectItemGrid ();

		CloseOwnObjectItemGrid ();
	}

	public void OnBtnCloseObjectItemGrid() {
		CloseOwnObjectItemGrid ();
	}




	/// <summary>
	/// For button i (0..2) the icon shows only if the slot list has more than i entries; e.g. with
	/// one entry button 1 shows its item icon and buttons 2 and 3 hide their sprite. Each button
	/// needs a child named "Sprite".
	/// </summary>
	void UpdateCraftSlotIcons() {

		// button 1
		if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count > 0) {
			OwnItemObscured oio = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[0];
			UISprite spr = m_btn_ingredient_1.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			spr.enabled = true;

			spr.spriteName =	SingleTon<DbMgr>.inst.GetIconItemSpriteName(oio.item_id);
		} else {
			UISprite spr = m_btn_ingredient_1.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			spr.enabled = false;
		}

		// button 2
		if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count > 1) {
			OwnItemObscured oio = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[1];
			UISprite spr = m_btn_ingredient_2.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			spr.enabled = true;

			spr.spriteName =	SingleTon<DbMgr>.inst.GetIconItemSpriteName(oio.item_id);
		} else {
			UISprite spr = m_btn_ingredient_2.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			spr.enabled = false;
		}
		
		// button 3
		if (SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots.Count > 2) {
			OwnItemObscured oio = SingleTon<GlobalApp>.inst.m_lsd.l_craft_item_slots[2];
			UISprite spr = m_btn_ingredient_3.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			spr.enabled = true;
			spr.spriteName = 	SingleTon<DbMgr>.inst.GetIconItemSpriteName(oio.item_id) ;
		} else {
			UISprite spr = m_btn_ingredient_3.transform.FindChild("Sprite").gameObject.GetComponent<UISprite>();
			spr.enabled = false;
		}

	}
	 

	void UpdateOwnObjectItemGrid() {

		// Old entries go back to the pool before rebuilding so the grid never shows duplicates.
		foreach (Transform child in m_grd_object_item.transform) {
			SingleTon<GameObjectPoolMgr>.inst.Destroy (child.gameObject, 0f);
		}

		// Counter that gives each created item a distinct name suffix: _0, _1, and so on.
		int n = 0;
		foreach(OwnItemObscured oio in SingleTon<GlobalApp>.inst.m_lsd.l_own_object_items) {
			// Items are created under GuiMgr's transform, then reparented into the grid by
			// AddChild; scale is reset to 1 after reparenting.
			GameObject go_sitem = SingleTon<GameObjectPoolMgr>.inst.Create ("sitem_craft_object_item", Vector3.zero, Quaternion.identity, SingleTon<GuiMgr>.inst.gameObject.transform, true);
			ItemScrollItem isi = go_sitem.GetComponent<ItemScrollItem> ();
			isi.Open (oio.item_id, oio.n_cnt, oio.uid);

			UIButton ubtn = go_sitem.GetComponent<UIButton>();
			// Binds the click to OnBtnObjectItemClick by name with this item as the first
			// parameter; EventDelegate.Set replaces any handlers a pooled object still carried.
			EventDelegate ed = new EventDelegate(this, "OnBtnObjectItemClick");
			ed.parameters[0].value = isi;
			ed.parameters[0].expectedType = typeof(ItemScrollItem);

			EventDelegate.Set(ubtn.onClick, ed);
			go_sitem.name = go_sitem.name + "_" + n;
			m_grd_object_item.AddChild (go_sitem.transform);
			go_sitem.transform.localScale = new Vector3 (1, 1, 1);
			n++;
		}
	}

	void OpenOwnObjectItemGrid() { // this is the only one way to show object grid..
		
		// The grid is rebuilt on every open, so it reflects items owned at that moment.
		UpdateOwnObjectItemGrid ();
		m_grp_object_item_dlg.SetActive (true);
		m_grp_object_item_dlg.transform.localScale = new Vector3 (1, 1, 1);

		// Dialog grows from zero after a 0.3 s delay over 0.1 s.
		iTween.ScaleFrom (m_grp_object_item_dlg, iTween.Hash 
			("delay", 0.3f, "time", 0.1f, "easeType", "easeInOutQuad", 
			 "scale", new Vector3 (0.0f, 0.0f , 0.0f)));

		SingleTon<SoundMgr>.inst.PlaySound ("snd_gui_button_cute_05", 0.3f);

	}

	/// <summary>
	/// Called directly by CloseOwnObjectItemGrid, so closing is immediate with no tween.
	/// </summary>
	public void _OnCompleteCloseOwnObjectItemGrid() {
		m_grp_object_item_dlg.SetActive (false);
	}


	void CloseOwnObjectItemGrid() {
		_OnCompleteCloseOwnObjectItemGrid ();

		SingleTon<SoundMgr>.inst.PlaySound ("snd_gui_tap", 0.0f);
		SingleTon<SoundMgr>.inst.PlaySound ("snd_efx_WHOOSH_Fast_01", 0.0f);
	}





	/// <summary>
	/// Keys are looked up under m_grp_widgets.
	/// </summary>
	void UpdateBtnLocale() {
		string[] sa = {"btn_craft", "btn_reset"};
		Utility.UpdateBtnLocale(m_grp_widgets.transform, sa);
	}
}
