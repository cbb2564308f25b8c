using System;
using System.Collections.Generic;

/// <summary>
/// What the player owns and has done, saved as JSON in PlayerPrefs by GlobalApp. Public fields
/// only, so JsonUtility writes all of it.
/// </summary>
[Serializable]
public class LocalSaveData
{
	/// <summary>
	/// One entry per ITEM_ID value in enum order, so l_own_class_items[(int)item_id] is that item's
	/// count.
	/// </summary>
	public List<OwnItemObscured> l_own_class_items = new List<OwnItemObscured>();
	/// <summary>
	/// Owned object items that are neither in a craft slot nor worn.
	/// </summary>
	public List<OwnItemObscured> l_own_object_items = new List<OwnItemObscured>();
	/// <summary>
	/// Craft ingredients, at most 3, filled from index 0.
	/// </summary>
	public List<OwnItemObscured> l_craft_item_slots = new List<OwnItemObscured>();
	/// <summary>
	/// Consume items on the bottom bar, at most 4, no duplicates.
	/// </summary>
	public List<ITEM_ID> l_consume_item_slots = new List<ITEM_ID>();
	/// <summary>
	/// Worn object items, at most 4.
	/// </summary>
	public List<OwnItemObscured> l_equip_item_slots = new List<OwnItemObscured>();
	/// <summary>
	/// Coupon codes (lower case) already handled.
	/// </summary>
	public List<string> l_handled_coupons = new List<string>();

	public bool b_seen_prologue_first_play = false;
	public bool b_win_last_boss_stage = false;
	public bool b_rewarded_first_rate = false;
	public bool b_rewarded_facebook_like = false;
	public bool b_rewarded_twitter_follow = false;
}
