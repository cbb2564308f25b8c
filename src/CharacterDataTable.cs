/*
 * Lists characters with a name, a prf_name string and numeric stat base, rarity and property
 * columns, loaded from and saved to a pipe-separated file through CsvDataTable. AddValue and
 * GetValues map columns 0 to 5 in header order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class CharacterDataRow
{
    public int n_id = 0;
    public string name;
    public string prf_name;
    public int n_stat_base_id = 0;
    public int n_rarity = 0;
    public int n_property = 0;
}


#region parser

[ExecuteInEditMode]
public class CharacterDataTable : CsvDataTable
{
    public List<CharacterDataRow> items = new List<CharacterDataRow>();

    /// <summary>
    /// The blank line inside this array adds no column; the array still has six entries.
    /// </summary>
    public static string[] headers =
    {
        "id",
        "name",
        "prf_name",
        
        "stat_base_id",
        "rarity",
        "property",
    };

    public CharacterDataTable()
    {
    }
	
	public override void Init() 
	{
		this.items.Clear();
	}

    public override string fileName
    {
        get { return "character_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);

        foreach (CharacterDataRow idr in this.items)
        {
            string[] arr = new string[headers.Length];
            arr[0] = idr.n_id.ToString();
            arr[1] = idr.name;
            arr[2] = idr.prf_name;
            
            arr[3] = idr.n_stat_base_id.ToString();
            arr[4] = idr.n_rarity.ToString();
            arr[5] = idr.n_property.ToString();

            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        CharacterDataRow idr = new CharacterDataRow();
        // Columns 0, 3, 4 and 5 go through Int32.Parse and throw on non-numeric text, while
        // columns 1 and 2 are copied as raw strings.
        idr.n_id = System.Int32.Parse(arr_line[0]);
        idr.name = arr_line[1];
        idr.prf_name = arr_line[2];
        idr.n_stat_base_id = System.Int32.Parse(arr_line[3]);
        idr.n_rarity = System.Int32.Parse(arr_line[4]);
        idr.n_property = System.Int32.Parse(arr_line[5]);

        this.items.Add(idr);
    }

}

#endregion
