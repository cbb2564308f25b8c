/*
 * Describes store entries: an id and tag from enums nested in StorePanel, an item with an amount,
 * a cost type with an amount, three store key strings and a description key. Entries are loaded
 * and saved through CsvDataTable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class ShopItemDataRow
{
    /// <summary>
    /// With no initializer, n_id starts at the enum's zero value until AddValue sets it.
    /// </summary>
    public StorePanel.STORE_ITEM_ID n_id;
    public string name;
    public StorePanel.STORE_ITEM_TAG n_tag = 0;

    public ITEM_ID item_id = 0;
    public ObscuredInt n_item_value = 0;

    public COST_ID cost_id = 0;
    public ObscuredInt n_cost_value = 0;

    public string astore_key = string.Empty;

    public string item_desc_locale = string.Empty;

    public string nstore_key = string.Empty;

    public string tstore_key = string.Empty;
}



#region parser

public class ShopItemDataTable : CsvDataTable
{
    public List<ShopItemDataRow> items = new List<ShopItemDataRow>();

    /// <summary>
    /// Positions 0 to 10 here fix the indexes in GetValues and AddValue; item_desc_locale sits at
    /// 8, between astore_key and nstore_key.
    /// </summary>
    public static string[] headers =
    {
        "id",
        "name",
        "tag",

        "item_id",
        "item_value",

        "cost_id",
        "cost_value",
        
        "astore_key",

        "item_desc_locale",
        
        "nstore_key",
        
        "tstore_key",
    };

    public override void Init() 
    {
        this.items.Clear();
    }

    public override string fileName
    {
        get { return "shop_item_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);

        foreach (ShopItemDataRow idr in this.items)
        {
            // Sized from headers.Length, so each saved row has 11 columns.
            string[] arr = new string[headers.Length];
            arr[0] = idr.n_id.ToString();
            arr[1] = idr.name;
            arr[2] = idr.n_tag.ToString();

            arr[3] = idr.item_id.ToString();
            arr[4] = idr.n_item_value.ToString();

            arr[5] = idr.cost_id.ToString();
            arr[6] = idr.n_cost_value.ToString();
            
            arr[7] = idr.astore_key;
            
            arr[8] = idr.item_desc_locale;
            
            arr[9] = idr.nstore_key;
            
            arr[10] = idr.tstore_key;

            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        ShopItemDataRow idr = new ShopItemDataRow();
        // Each enum column goes through Enum.Parse, which throws for an unknown name and stops
        // Load.
        idr.n_id = (StorePanel.STORE_ITEM_ID)Enum.Parse(typeof(StorePanel.STORE_ITEM_ID), arr_line[0]);
        idr.name = arr_line[1];
        idr.n_tag = (StorePanel.STORE_ITEM_TAG)Enum.Parse(typeof(StorePanel.STORE_ITEM_TAG), arr_line[2]);

        idr.item_id = (ITEM_ID)Enum.Parse(typeof(ITEM_ID), arr_line[3]);
        // Int32.Parse converts to int, which is then stored into the ObscuredInt field.
        idr.n_item_value = System.Int32.Parse(arr_line[4]);
        
        idr.cost_id = (COST_ID)Enum.Parse(typeof(COST_ID), arr_line[5]);
        idr.n_cost_value = System.Int32.Parse(arr_line[6]);
        
        // String columns are copied as read, so an empty cell replaces the string.Empty default
        // with an empty string.
        idr.astore_key = arr_line[7];

        idr.item_desc_locale = arr_line[8];

        idr.nstore_key = arr_line[9];
        
        idr.tstore_key = arr_line[10];


        this.items.Add(idr);
    }
}

#endregion
