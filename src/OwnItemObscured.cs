using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One owned item: a count for currencies and consume items, a uid and a level for object items.
/// The numbers are ObscuredInt so their plain values are not held as-is in memory.
/// </summary>
[Serializable]
public class OwnItemObscured
{
	public ITEM_ID item_id = ITEM_ID.None;
	public string uid = string.Empty;
	public ObscuredInt n_cnt = 0;
	public ObscuredInt n_lv = 0;
}
