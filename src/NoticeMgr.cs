using System.Collections;
using UnityEngine;

/// <summary>
/// Short notices over the screen: a message, or an item just obtained. Each shows for
/// m_f_show_time seconds; a newer notice of the same kind takes over the label.
/// </summary>
public class NoticeMgr : SingleTon<NoticeMgr>
{
	// Set in the scene.
	public UILabel m_lbl_msg;
	public GameObject m_grp_get_item;
	public UISprite m_spr_item_icon;
	public UILabel m_lbl_item_name;
	public UILabel m_lbl_item_lv;

	public float m_f_show_time = 2f;

	// Counts the notices shown, so an older one ending does not hide a newer one.
	private int m_n_msg_seq = 0;
	private int m_n_item_seq = 0;

	void Awake()
	{
		if (m_lbl_msg != null)
		{
			m_lbl_msg.gameObject.SetActive(false);
		}
		if (m_grp_get_item != null)
		{
			m_grp_get_item.SetActive(false);
		}
	}

	public void Notice(string msg, float delay = 0)
	{
		StartCoroutine(CoNotice(msg, delay));
	}

	IEnumerator CoNotice(string msg, float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}

		int n_seq = ++m_n_msg_seq;
		m_lbl_msg.text = msg;
		m_lbl_msg.gameObject.SetActive(true);

		yield return new WaitForSeconds(m_f_show_time);

		if (n_seq == m_n_msg_seq)
		{
			m_lbl_msg.gameObject.SetActive(false);
		}
	}

	public void NoticeGetItem(ITEM_ID item_id, int level, float delay, EventDelegate.Callback on_end)
	{
		StartCoroutine(CoNoticeGetItem(item_id, level, delay, on_end));
	}

	IEnumerator CoNoticeGetItem(ITEM_ID item_id, int level, float delay, EventDelegate.Callback on_end)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}

		int n_seq = ++m_n_item_seq;
		m_spr_item_icon.spriteName = SingleTon<DbMgr>.inst.GetIconItemSpriteName(item_id);
		m_lbl_item_name.text = SingleTon<LocaleMgr>.inst.Get(item_id.ToString());
		m_lbl_item_lv.text = SingleTon<DbMgr>.inst.GetItemLevelString(level);
		m_grp_get_item.SetActive(true);

		yield return new WaitForSeconds(m_f_show_time);

		if (n_seq == m_n_item_seq)
		{
			m_grp_get_item.SetActive(false);
		}

		if (on_end != null)
		{
			on_end();
		}
	}
}
