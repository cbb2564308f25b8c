/*
 * Defines items by ITEM_ID and ITEM_TYPE enums, icon, name and description-key strings, and
 * ObscuredInt stats and sell price, loaded and saved through CsvDataTable. AddValue parses the
 * enums with Enum.Parse and the numbers with Int32.Parse. GetValues writes them back with ToString
 * after the header row. Copy moves one row's values into another instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ItemDataRow {
    /// <summary>
    /// The row is keyed by the ITEM_ID enum, so its text form in the file must be a name or number
    /// Enum.Parse accepts.
    /// </summary>
    public ITEM_ID n_id = 0;
    public ITEM_TYPE n_type = 0;
    public string icon_name = string.Empty;
    public string name = string.Empty;
    public string desc_locale = string.Empty;
    public ObscuredInt n_rarity = 0;
    public ObscuredInt n_cooltime = 0;
    public ObscuredInt n_req_char_lv = 0;

    public ObscuredInt n_ap = 0;
    public ObscuredInt n_dp = 0;
    public ObscuredInt n_hp = 0;
    public ObscuredInt n_cpr = 0;
    public ObscuredInt n_ms = 0;
    public ObscuredInt n_chase_range_r = 0;

    public ObscuredInt n_avoidance_rate = 0;

    public ObscuredInt n_sell_price = 0;

    /// <summary>
    /// shallow copy
    /// </summary>
    public void Copy(ItemDataRow idr)
    {
        // Every field is assigned explicitly, so a new field must be added here as well as to
        // headers, GetValues and AddValue.
        this.n_id = idr.n_id;
        this.n_type = idr.n_type;
        this.icon_name = idr.icon_name;
        this.name = idr.name;
        this.desc_locale = idr.desc_locale;
        this.n_rarity = idr.n_rarity;
        this.n_cooltime = idr.n_cooltime;
        this.n_req_char_lv = idr.n_req_char_lv;

        this.n_ap = idr.n_ap;
        this.n_dp = idr.n_dp;
        this.n_hp = idr.n_hp;
        this.n_cpr = idr.n_cpr;
        this.n_ms = idr.n_ms;
        this.n_chase_range_r = idr.n_chase_range_r;

        this.n_avoidance_rate = idr.n_avoidance_rate;

        this.n_sell_price = idr.n_sell_price;
    }
}


#region parser

public class ItemDataTable : CsvDataTable
{
    public List<ItemDataRow> items = new List<ItemDataRow>();

    /// <summary>
    /// These 16 names fix indexes 0 to 15; GetValues and AddValue use the same positions.
    /// </summary>
    public static string[] headers =
    {
        "id",
        "type",
        "icon_name",
        "name",
        "desc_locale",
        "rarity",
        "cooltime",
        "req_char_lv",

        "ap",
        "dp",
        "hp",
        "cpr",
        "ms",
        "chase_range_r",

        "avoidance_rate",

        "sell_price",
    };

    /// <summary>
    /// Load calls Init first, so reloading replaces the list.
    /// </summary>
    public override void Init() 
    {
        this.items.Clear();
    }

    public override string fileName
    {
        get { return "item_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);

        foreach (ItemDataRow idr in this.items)
        {
            string[] arr = new string[headers.Length];
            // Enum ToString writes the member name for defined values, which Enum.Parse in
            // AddValue reads back.
            arr[0] = idr.n_id.ToString();
            arr[1] = idr.n_type.ToString();
            arr[2] = idr.icon_name;
            arr[3] = idr.name;
            arr[4] = idr.desc_locale;
            arr[5] = idr.n_rarity.ToString();
            arr[6] = idr.n_cooltime.ToString();
            arr[7] = idr.n_req_char_lv.ToString();

            arr[8] = idr.n_ap.ToString();
            arr[9] = idr.n_dp.ToString();
            arr[10] = idr.n_hp.ToString();
            arr[11] = idr.n_cpr.ToString();
            arr[12] = idr.n_ms.ToString();
            arr[13] = idr.n_chase_range_r.ToString();

            arr[14] = idr.n_avoidance_rate.ToString();

            arr[15] = idr.n_sell_price.ToString();

            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        ItemDataRow idr = new ItemDataRow();
        // Enum.Parse throws for an unknown name, stopping Load; rows already added stay.
        idr.n_id = (ITEM_ID)System.Enum.Parse(typeof(ITEM_ID), arr_line[0]);
        idr.n_type = (ITEM_TYPE)System.Enum.Parse(typeof(ITEM_TYPE), arr_line[1]);
        idr.icon_name = arr_line[2];
        idr.name = arr_line[3];
        idr.desc_locale = arr_line[4];
        // Int32.Parse throws on empty cells, so every stat column needs a number, for example 0.
        idr.n_rarity = System.Int32.Parse(arr_line[5]);
        idr.n_cooltime = System.Int32.Parse(arr_line[6]);
        idr.n_req_char_lv = System.Int32.Parse(arr_line[7]);

        idr.n_ap = System.Int32.Parse(arr_line[8]);
        idr.n_dp = System.Int32.Parse(arr_line[9]);
        idr.n_hp = System.Int32.Parse(arr_line[10]);
        idr.n_cpr = System.Int32.Parse(arr_line[11]);
        idr.n_ms = System.Int32.Parse(arr_line[12]);
        idr.n_chase_range_r = System.Int32.Parse(arr_line[13]);

        idr.n_avoidance_rate = System.Int32.Parse(arr_line[14]);

        idr.n_sell_price = System.Int32.Parse(arr_line[15]);

        // Rows are appended in file order, and nothing here rejects duplicate ids.
        this.items.Add(idr);
    }
}

#endregion
