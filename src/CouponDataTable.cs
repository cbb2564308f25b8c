/*
 * Coupons pair an id with an item enum and count and a validity window kept as date strings,
 * loaded and saved through CsvDataTable. IsExpired parses the window on each call and compares it
 * with the local clock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CouponDataRow
{
    public ObscuredString str_id;

    public ITEM_ID item_id;
    public ObscuredInt n_item_cnt = 0;

    public ObscuredString str_from_date;
    public ObscuredString str_to_date;

    /// <summary>
    /// Returns true only when now is before the start or after the end. Both bounds are inclusive,
    /// so a coupon checked exactly at its start or end time is not expired. DateTime.Parse follows
    /// the current culture and throws if a date string cannot be read.
    /// </summary>
    public bool IsExpired()
    {
        Debug.Log("now: " + DateTime.Now);
        Debug.Log("from: " + DateTime.Parse(str_from_date));
        Debug.Log("to: " + DateTime.Parse(str_to_date));

        DateTime dt_now = DateTime.Now;
        DateTime dt_from = DateTime.Parse(str_from_date);
        DateTime dt_to = DateTime.Parse(str_to_date);

        if (dt_now < dt_from || dt_now > dt_to)
        {
            return true;
        }

        return false;
    }
}



#region parser

public class CouponDataTable : CsvDataTable
{
    public List<CouponDataRow> items = new List<CouponDataRow>();

    public static string[] headers =
    {
        "id",

        "item_id",
        "item_cnt",

        "from_date",
        "to_date",
    };

    public CouponDataTable()
    {
    }

    public override void Init()
    {
        this.items.Clear();
    }

    public override string fileName
    {
        get { return "cupon_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);

        foreach (CouponDataRow idr in this.items)
        {
            string[] arr = new string[headers.Length];
            arr[0] = idr.str_id;

            arr[1] = idr.item_id.ToString();
            arr[2] = idr.n_item_cnt.ToString();

            arr[3] = idr.str_from_date;
            arr[4] = idr.str_to_date;

            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        CouponDataRow idr = new CouponDataRow();
        idr.str_id = arr_line[0];

        // Enum.Parse accepts a member name or a numeric string and throws for an unknown name.
        // GetValues writes item_id.ToString(), which gives the member name for defined values, so
        // saved files read back.
        idr.item_id = (ITEM_ID)System.Enum.Parse(typeof(ITEM_ID), arr_line[1]);
        idr.n_item_cnt = System.Int32.Parse(arr_line[2]);

        // Dates are kept unparsed, so a malformed date does not fail Load; it only throws later
        // inside IsExpired.
        idr.str_from_date = arr_line[3];
        idr.str_to_date = arr_line[4];

        this.items.Add(idr);
    }
}

#endregion
