/*
 * Maps each text id to translations in five language columns, loaded and saved through
 * CsvDataTable. Every column is a plain string, so nothing is parsed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocalizationDataRow
{
    public string str_id;
	
    public string eng;
    public string kor;
    public string chn;
    public string jpn;
    public string twn;
}



#region parser

public class LocalizationDataTable : CsvDataTable
{
    public List<LocalizationDataRow> items = new List<LocalizationDataRow>();

    /// <summary>
    /// The blank lines inside the array add no columns; index 0 is the id and 1 to 5 are the
    /// languages in this order.
    /// </summary>
    public static string[] headers =
    {
        "id",

        "eng",

        "kor",

        "chn",

        "jpn",

        "twn",
    };

    public override void Init() 
    {
        this.items.Clear();
    }

    public override string fileName
    {
        get { return "localization_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);
        foreach (LocalizationDataRow idr in this.items)
        {
            string[] arr = new string[headers.Length];
            arr[0] = idr.str_id;

            arr[1] = idr.eng;

            arr[2] = idr.kor;

            arr[3] = idr.chn;

            arr[4] = idr.jpn;

            arr[5] = idr.twn;

            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        LocalizationDataRow idr = new LocalizationDataRow();
        // Text is taken as read, so a translation must not contain '|' or a line break, since Load
        // splits on both.
        idr.str_id = arr_line[0];

        idr.eng = arr_line[1];

        idr.kor = arr_line[2];

        idr.chn = arr_line[3];

        idr.jpn = arr_line[4];

        idr.twn = arr_line[5];

        this.items.Add(idr);
    }
}

#endregion
