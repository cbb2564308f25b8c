using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key in the player's language, from localization_table.csv.
/// </summary>
public class LocaleMgr : SingleTon<LocaleMgr>
{
	/// <summary>
	/// The localization table's language columns.
	/// </summary>
	public enum LANG
	{
		eng,
		kor,
		chn,
		jpn,
		twn,
	}

	public LANG m_lang = LANG.eng;

	private Dictionary<string, LocalizationDataRow> m_rows;

	void Awake()
	{
		m_lang = GetSystemLang();
		LoadTable();
	}

	private static LANG GetSystemLang()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Korean:
				return LANG.kor;
			case SystemLanguage.Japanese:
				return LANG.jpn;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
				return LANG.chn;
			case SystemLanguage.ChineseTraditional:
				return LANG.twn;
			default:
				return LANG.eng;
		}
	}

	private void LoadTable()
	{
		m_rows = new Dictionary<string, LocalizationDataRow>();

		LocalizationDataTable table = gameObject.AddComponent<LocalizationDataTable>();

		try
		{
			table.Load();
		}
		catch (System.Exception e)
		{
			Debug.LogError("LocaleMgr: localization table not loaded: " + e.Message);
		}

		// The first row of a repeated id wins.
		foreach (LocalizationDataRow row in table.items)
		{
			if (row.str_id != null && !m_rows.ContainsKey(row.str_id))
			{
				m_rows.Add(row.str_id, row);
			}
		}
	}

	/// <summary>
	/// The key's text in m_lang (English where that cell is empty); the key itself when the table
	/// lacks it.
	/// </summary>
	public string Get(string key)
	{
		LocalizationDataRow row;
		if (key == null || !m_rows.TryGetValue(key, out row))
		{
			return key;
		}

		string text = GetText(row, m_lang);
		if (string.IsNullOrEmpty(text))
		{
			text = row.eng;
		}
		return string.IsNullOrEmpty(text) ? key : text;
	}

	private static string GetText(LocalizationDataRow row, LANG lang)
	{
		switch (lang)
		{
			case LANG.kor: return row.kor;
			case LANG.chn: return row.chn;
			case LANG.jpn: return row.jpn;
			case LANG.twn: return row.twn;
			default: return row.eng;
		}
	}
}
