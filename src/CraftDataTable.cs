/*
 * Holds craft recipes of three input item ids and one crafted item id, all ITEM_ID enums, loaded
 * and saved through CsvDataTable. Each enum column is written as text by ToString and read back by
 * Enum.Parse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CraftDataRow
{
    public int n_id = 0;
    /// <summary>
    /// The 0 defaults are cast to ITEM_ID; if 0 has no named member, ToString writes "0", which
    /// Enum.Parse still accepts.
    /// </summary>
    public ITEM_ID item_id_1 = 0;
    public ITEM_ID item_id_2 = 0;
    public ITEM_ID item_id_3 = 0;
    public ITEM_ID item_id_crafted = 0;
}



#region parser

public class CraftDataTable : CsvDataTable
{
    public List<CraftDataRow> items = new List<CraftDataRow>();

    public static string[] headers =
    {
        "id",
        "item_id_1",
        "item_id_2",
        "item_id_3",
        "item_id_crafted",
    };

    public CraftDataTable()
    {
    }
	
	public override void Init() 
	{
		this.items.Clear();
	}

    public override string fileName
    {
        get { return "craft_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);

        foreach (CraftDataRow l_craft_data_row in this.items)
        {
            string[] arr = new string[headers.Length];
            arr[0] = l_craft_data_row.n_id.ToString();
            // ToString writes the member name, the form the Enum.Parse calls in AddValue read
            // back.
            arr[1] = l_craft_data_row.item_id_1.ToString();
            arr[2] = l_craft_data_row.item_id_2.ToString();
            arr[3] = l_craft_data_row.item_id_3.ToString();
            arr[4] = l_craft_data_row.item_id_crafted.ToString();
            
            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        CraftDataRow l_craft_data_row = new CraftDataRow();


        l_craft_data_row.n_id = Int32.Parse(arr_line[0]);
        // An unknown item name makes Enum.Parse throw ArgumentException, stopping Load; earlier
        // rows stay in items.
        l_craft_data_row.item_id_1 = (ITEM_ID)Enum.Parse(typeof(ITEM_ID), arr_line[1]);
        l_craft_data_row.item_id_2 = (ITEM_ID)Enum.Parse(typeof(ITEM_ID), arr_line[2]);
        l_craft_data_row.item_id_3 = (ITEM_ID)Enum.Parse(typeof(ITEM_ID), arr_line[3]);
        l_craft_data_row.item_id_crafted = (ITEM_ID)Enum.Parse(typeof(ITEM_ID), arr_line[4]);
        

        this.items.Add(l_craft_data_row);
    }
}

#endregion
