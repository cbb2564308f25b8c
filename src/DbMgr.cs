using System;
using System.Collections.Generic;
using UnityEngine;

public enum COUPON_RESULT_STATE
{
	OK,
	INVALID,
	HANDLED,
	EXPIRED,
}

/// <summary>
/// The game's data tables (items, characters, craft recipes, coupons, shop rows), loaded once when
/// first asked for, and the rules read from them.
/// </summary>
public class DbMgr : SingleTon<DbMgr>
{
	ItemDataTable		m_item_table;
	CharacterDataTable	m_character_table;
	CraftDataTable		m_craft_table;
	CouponDataTable		m_coupon_table;
	ShopItemDataTable	m_shop_item_table;

	void Awake() {
		m_item_table		= gameObject.AddComponent<ItemDataTable>();
		m_character_table	= gameObject.AddComponent<CharacterDataTable>();
		m_craft_table		= gameObject.AddComponent<CraftDataTable>();
		m_coupon_table		= gameObject.AddComponent<CouponDataTable>();
		m_shop_item_table	= gameObject.AddComponent<ShopItemDataTable>();

		m_item_table.Load();
		m_character_table.Load();
		m_craft_table.Load();
		m_coupon_table.Load();
		m_shop_item_table.Load();
	}

	#region items

	/// <summary>
	/// The item's row, or null when the table lacks it.
	/// </summary>
	public ItemDataRow GetItemDataRow(ITEM_ID item_id) {
		return m_item_table.items.Find(x => x.n_id == item_id);
	}

	public ITEM_TYPE GetItemType(ITEM_ID item_id) {
		ItemDataRow idr = GetItemDataRow(item_id);
		return idr != null ? idr.n_type : ITEM_TYPE.None;
	}

	public string GetIconItemSpriteName(ITEM_ID item_id) {
		ItemDataRow idr = GetItemDataRow(item_id);
		return idr != null ? idr.icon_name : string.Empty;
	}

	/// <summary>
	/// Star sprite by rarity: bronze up to 2, silver up to 4, gold above.
	/// </summary>
	public string GetIconStarSpriteName(int n_rarity) {
		if (n_rarity <= 2) {
			return "icon_star_bronze";
		}
		if (n_rarity <= 4) {
			return "icon_star_silver";
		}
		return "icon_star_gold";
	}

	public string GetItemLevelString(int n_lv) {
		return "Lv." + n_lv;
	}

	#endregion

	#region characters

	public int GetCharacterCnt() {
		return m_character_table.items.Count;
	}

	public CharacterDataRow GetCharacterDataRow(int i) {
		if (i < 0 || i >= m_character_table.items.Count) {
			return null;
		}
		return m_character_table.items[i];
	}

	#endregion

	#region craft

	/// <summary>
	/// The item crafted from the slot items: the recipe whose three items are the slot items in any
	/// order; with none, the first slot's item comes out again.
	/// </summary>
	public ITEM_ID GetCraftedItem() {
		List<OwnItemObscured> l_slots = SingleTon<GlobalApp>.inst.Lsd().l_craft_item_slots;
		if (l_slots.Count == 0) {
			return ITEM_ID.None;
		}

		List<ITEM_ID> l_slot_ids = new List<ITEM_ID>();
		foreach (OwnItemObscured oio in l_slots) {
			l_slot_ids.Add(oio.item_id);
		}
		l_slot_ids.Sort();

		foreach (CraftDataRow cdr in m_craft_table.items) {
			List<ITEM_ID> l_recipe_ids = new List<ITEM_ID> { cdr.item_id_1, cdr.item_id_2, cdr.item_id_3 };
			l_recipe_ids.Sort();

			bool b_match = l_recipe_ids.Count == l_slot_ids.Count;
			for (int i = 0; b_match && i < l_recipe_ids.Count; i++) {
				b_match = l_recipe_ids[i] == l_slot_ids[i];
			}
			if (b_match) {
				return cdr.item_id_crafted;
			}
		}

		return l_slots[0].item_id;
	}

	/// <summary>
	/// One above the highest slot item level.
	/// </summary>
	public int GetCraftedItemLevel() {
		int n_max = 0;
		foreach (OwnItemObscured oio in SingleTon<GlobalApp>.inst.Lsd().l_craft_item_slots) {
			int n_lv = oio.n_lv;
			if (n_lv > n_max) {
				n_max = n_lv;
			}
		}
		return n_max + 1;
	}

	#endregion

	#region rewards

	/// <summary>
	/// Paid for a like or a follow.
	/// </summary>
	public int GetActionRewardItemValue(ITEM_ID item_id) {
		switch (item_id) {
		case ITEM_ID.Wealth_Diamond:	return 3;
		case ITEM_ID.Wealth_Bluestar:	return 5;
		case ITEM_ID.Wealth_Gold:		return 500;
		}
		return 0;
	}

	/// <summary>
	/// Paid for a rewarded video watched to the end.
	/// </summary>
	public int GetVideoPlayRewardItemValue(ITEM_ID item_id) {
		switch (item_id) {
		case ITEM_ID.Wealth_Diamond:	return 1;
		case ITEM_ID.Wealth_Bluestar:	return 2;
		case ITEM_ID.Wealth_Gold:		return 300;
		}
		return 0;
	}

	/// <summary>
	/// True in n of 100 calls.
	/// </summary>
	public bool GetProbOfPercent(int n) {
		return UnityEngine.Random.Range(0, 100) < n;
	}

	#endregion

	#region coupons

	/// <summary>
	/// The coupon row with this id (lower case), or null.
	/// </summary>
	public CouponDataRow GetCouponDataRow(string code) {
		foreach (CouponDataRow cdr in m_coupon_table.items) {
			string str_id = cdr.str_id;
			if (str_id == code) {
				return cdr;
			}
		}
		return null;
	}

	/// <summary>
	/// Checks a coupon code; an OK code is kept as handled and saved, the caller grants its item.
	/// </summary>
	public COUPON_RESULT_STATE ProcCouponState(string code) {
		CouponDataRow cdr = GetCouponDataRow(code);
		if (cdr == null) {
			return COUPON_RESULT_STATE.INVALID;
		}

		if (SingleTon<GlobalApp>.inst.Lsd().l_handled_coupons.Contains(code)) {
			return COUPON_RESULT_STATE.HANDLED;
		}

		if (cdr.IsExpired()) {
			return COUPON_RESULT_STATE.EXPIRED;
		}

		SingleTon<GlobalApp>.inst.Lsd().l_handled_coupons.Add(code);
		SingleTon<GlobalApp>.inst.SaveLocalData();
		return COUPON_RESULT_STATE.OK;
	}

	#endregion

	#region shop

	/// <summary>
	/// Every shop row, in table order.
	/// </summary>
	public List<ShopItemDataRow> GetShopItemDataRows() {
		return m_shop_item_table.items;
	}

	#endregion
}
