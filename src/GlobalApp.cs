using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the game, in the scene: loads the local save data and enters the title. Holds the
/// save data; every change to the object items and the slots is saved at once, counts of currencies
/// and consume items only when asked, and everything on quit.
/// </summary>
public class GlobalApp : SingleTon<GlobalApp>
{
	const string PREFS_KEY_LOCAL_SAVE_DATA = "LocalSaveData";
	public const int MAX_CRAFT_SLOT = 3;
	public const int MAX_ITEM_SLOT = 4;

	public LocalSaveData m_lsd = null;

	bool m_b_input_enabled = true;

	/// <summary>
	/// False while a transition runs; GuiMgr ignores the back key then.
	/// </summary>
	public bool inputEnabled {
		get { return m_b_input_enabled; }
		set { m_b_input_enabled = value; }
	}

	public bool seenPrologueFirstPlay {
		get { return Lsd().b_seen_prologue_first_play; }
		set { Lsd().b_seen_prologue_first_play = value; SaveLocalData(); }
	}

	public bool winLastBossStage {
		get { return Lsd().b_win_last_boss_stage; }
		set { Lsd().b_win_last_boss_stage = value; SaveLocalData(); }
	}

	public bool rewardedFirstRate {
		get { return Lsd().b_rewarded_first_rate; }
		set { Lsd().b_rewarded_first_rate = value; SaveLocalData(); }
	}

	public bool rewardedFacebookLike {
		get { return Lsd().b_rewarded_facebook_like; }
		set { Lsd().b_rewarded_facebook_like = value; SaveLocalData(); }
	}

	public bool rewardedTwitterFollow {
		get { return Lsd().b_rewarded_twitter_follow; }
		set { Lsd().b_rewarded_twitter_follow = value; SaveLocalData(); }
	}

	void Start() {
		LoadLocalData();
		SingleTon<GameStateMgr>.inst.ForwardState(GAME_STATE_TYPE.IntroState, false);
	}

	void OnApplicationQuit() {
		SaveLocalData();
	}

	/// <summary>
	/// The save data, loaded first if something asks before Start.
	/// </summary>
	public LocalSaveData Lsd() {
		if (m_lsd == null) {
			LoadLocalData();
		}
		return m_lsd;
	}

	#region save / load

	/// <summary>
	/// Deletes the saved data; the next LoadLocalData makes a new game's data.
	/// </summary>
	public void InitLocalData() {
		PlayerPrefs.DeleteKey(PREFS_KEY_LOCAL_SAVE_DATA);
		PlayerPrefs.Save();
	}

	public void LoadLocalData() {
		LocalSaveData lsd = null;
		if (PlayerPrefs.HasKey(PREFS_KEY_LOCAL_SAVE_DATA)) {
			try {
				lsd = JsonUtility.FromJson<LocalSaveData>(PlayerPrefs.GetString(PREFS_KEY_LOCAL_SAVE_DATA, string.Empty));
			} catch (Exception e) {
				Debug.LogError("GlobalApp::LoadLocalData, broken save data: " + e.Message);
				lsd = null;
			}
		}

		if (lsd == null) {
			lsd = NewGameData();
		} else {
			FixLocalData(lsd);
		}
		m_lsd = lsd;
	}

	public void SaveLocalData() {
		if (m_lsd == null) {
			return;
		}
		PlayerPrefs.SetString(PREFS_KEY_LOCAL_SAVE_DATA, JsonUtility.ToJson(m_lsd));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A new game: a little of each currency, a few consume items (a potion on the bar) and four
	/// object items, enough to craft Object_Armor or to wear some.
	/// </summary>
	LocalSaveData NewGameData() {
		LocalSaveData lsd = new LocalSaveData();
		FixLocalData(lsd);

		lsd.l_own_class_items[(int)ITEM_ID.Wealth_Diamond].n_cnt = 10;
		lsd.l_own_class_items[(int)ITEM_ID.Wealth_Bluestar].n_cnt = 3;
		lsd.l_own_class_items[(int)ITEM_ID.Wealth_Gold].n_cnt = 1000;

		lsd.l_own_class_items[(int)ITEM_ID.Consume_Potion].n_cnt = 3;
		lsd.l_own_class_items[(int)ITEM_ID.Consume_Elixir].n_cnt = 1;
		lsd.l_own_class_items[(int)ITEM_ID.Consume_Bomb].n_cnt = 2;
		lsd.l_consume_item_slots.Add(ITEM_ID.Consume_Potion);

		lsd.l_own_object_items.Add(NewObjectItem(ITEM_ID.Object_Sword, 1));
		lsd.l_own_object_items.Add(NewObjectItem(ITEM_ID.Object_Shield, 1));
		lsd.l_own_object_items.Add(NewObjectItem(ITEM_ID.Object_Helmet, 2));
		lsd.l_own_object_items.Add(NewObjectItem(ITEM_ID.Object_Boots, 1));

		return lsd;
	}

	/// <summary>
	/// Fills what a save may lack: the lists, and one class item entry per ITEM_ID in enum order.
	/// </summary>
	void FixLocalData(LocalSaveData lsd) {
		if (lsd.l_own_class_items == null) { lsd.l_own_class_items = new List<OwnItemObscured>(); }
		if (lsd.l_own_object_items == null) { lsd.l_own_object_items = new List<OwnItemObscured>(); }
		if (lsd.l_craft_item_slots == null) { lsd.l_craft_item_slots = new List<OwnItemObscured>(); }
		if (lsd.l_consume_item_slots == null) { lsd.l_consume_item_slots = new List<ITEM_ID>(); }
		if (lsd.l_equip_item_slots == null) { lsd.l_equip_item_slots = new List<OwnItemObscured>(); }
		if (lsd.l_handled_coupons == null) { lsd.l_handled_coupons = new List<string>(); }

		Array ids = Enum.GetValues(typeof(ITEM_ID));
		List<OwnItemObscured> l_fixed = new List<OwnItemObscured>();
		foreach (ITEM_ID id in ids) {
			OwnItemObscured oio = lsd.l_own_class_items.Find(x => x != null && x.item_id == id);
			if (oio == null) {
				oio = new OwnItemObscured();
				oio.item_id = id;
				oio.n_cnt = 0;
				oio.n_lv = 0;
			}
			l_fixed.Add(oio);
		}
		lsd.l_own_class_items = l_fixed;
	}

	/// <summary>
	/// Shows the loaded data: the three currency counters and the consume item bar.
	/// </summary>
	public void UpdateLoadData() {
		SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Diamond, GetOwnClassItemValue(ITEM_ID.Wealth_Diamond));
		SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Bluestar, GetOwnClassItemValue(ITEM_ID.Wealth_Bluestar));
		SingleTon<GuiMgr>.inst.UpdateItemCnt(ITEM_ID.Wealth_Gold, GetOwnClassItemValue(ITEM_ID.Wealth_Gold));
		SingleTon<GuiMgr>.inst.RefreshItemConsumeBtns();
	}

	#endregion

	#region class items (currencies, consume items)

	public int GetOwnClassItemValue(ITEM_ID item_id) {
		return Lsd().l_own_class_items[(int)item_id].n_cnt;
	}

	/// <summary>
	/// Adds n (negative to spend) and returns the new count, never below 0.
	/// </summary>
	public int AddOwnClassItemValue(ITEM_ID item_id, int n, bool save = false) {
		OwnItemObscured oio = Lsd().l_own_class_items[(int)item_id];
		int n_cur = oio.n_cnt;
		int n_cnt = n_cur + n;
		if (n_cnt < 0) {
			n_cnt = 0;
		}
		oio.n_cnt = n_cnt;

		if (save) {
			SaveLocalData();
		}
		return n_cnt;
	}

	public void AddConsumeItemOnSlot(ITEM_ID item_id) {
		List<ITEM_ID> l_slots = Lsd().l_consume_item_slots;
		if (l_slots.Count >= MAX_ITEM_SLOT || l_slots.Contains(item_id)) {
			return;
		}
		l_slots.Add(item_id);
		SaveLocalData();
	}

	public void DelConsumeItemOnSlot(ITEM_ID item_id) {
		if (Lsd().l_consume_item_slots.Remove(item_id)) {
			SaveLocalData();
		}
	}

	#endregion

	#region object items

	OwnItemObscured NewObjectItem(ITEM_ID item_id, int level) {
		OwnItemObscured oio = new OwnItemObscured();
		oio.item_id = item_id;
		oio.uid = Guid.NewGuid().ToString();
		oio.n_cnt = 1;
		oio.n_lv = level;
		return oio;
	}

	public void AddOwnObjectItem(ITEM_ID item_id, int level) {
		Lsd().l_own_object_items.Add(NewObjectItem(item_id, level));
		SaveLocalData();
	}

	/// <summary>
	/// Moves the owned object item with this uid into the slot; the item already in that slot goes
	/// back to the owned items, and a slot past the end appends.
	/// </summary>
	public void PutCraftSlot(int slot, string uid) {
		LocalSaveData lsd = Lsd();
		int n_idx = lsd.l_own_object_items.FindIndex(x => x.uid == uid);
		if (n_idx < 0 || slot < 0 || slot >= MAX_CRAFT_SLOT) {
			Debug.LogError("GlobalApp::PutCraftSlot, no owned item " + uid + " or bad slot " + slot);
			return;
		}

		OwnItemObscured oio = lsd.l_own_object_items[n_idx];
		lsd.l_own_object_items.RemoveAt(n_idx);

		if (slot < lsd.l_craft_item_slots.Count) {
			lsd.l_own_object_items.Add(lsd.l_craft_item_slots[slot]);
			lsd.l_craft_item_slots[slot] = oio;
		} else {
			lsd.l_craft_item_slots.Add(oio);
		}
		SaveLocalData();
	}

	/// <summary>
	/// Gives the slot items back to the owned items.
	/// </summary>
	public void ResetCraftSlot() {
		LocalSaveData lsd = Lsd();
		lsd.l_own_object_items.AddRange(lsd.l_craft_item_slots);
		lsd.l_craft_item_slots.Clear();
		SaveLocalData();
	}

	/// <summary>
	/// Uses the slot items up (after crafting).
	/// </summary>
	public void ClearCraftSlot() {
		Lsd().l_craft_item_slots.Clear();
		SaveLocalData();
	}

	public void TakeOnEquipItem(string uid) {
		LocalSaveData lsd = Lsd();
		int n_idx = lsd.l_own_object_items.FindIndex(x => x.uid == uid);
		if (n_idx < 0 || lsd.l_equip_item_slots.Count >= MAX_ITEM_SLOT) {
			return;
		}
		lsd.l_equip_item_slots.Add(lsd.l_own_object_items[n_idx]);
		lsd.l_own_object_items.RemoveAt(n_idx);
		SaveLocalData();
	}

	public void TakeOffEquipItem(string uid) {
		LocalSaveData lsd = Lsd();
		int n_idx = lsd.l_equip_item_slots.FindIndex(x => x.uid == uid);
		if (n_idx < 0) {
			return;
		}
		lsd.l_own_object_items.Add(lsd.l_equip_item_slots[n_idx]);
		lsd.l_equip_item_slots.RemoveAt(n_idx);
		SaveLocalData();
	}

	#endregion
}
