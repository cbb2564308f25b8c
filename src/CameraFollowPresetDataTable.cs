/*
 * Holds camera follow presets and moves them between memory and a pipe-separated file through the
 * CsvDataTable base. AddValue turns one split line into a row, parsing each numeric column with
 * Int32.Parse. GetValues does the reverse, putting the header row first. Column positions in
 * headers, GetValues and AddValue must agree index by index, from 0 for id to 9 for
 * rotate_damping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CameraFollowPresetDataRow
{
    public int n_id = 0;
	public string preset_name = string.Empty;
	public int n_pos_offset_x = 0;
	public int n_pos_offset_y = 0;
	public int n_pos_offset_z = 0;
	public int n_rot_offset_x = 0;
	public int n_rot_offset_y = 0;
	public int n_rot_offset_z = 0;
	public int n_follow_speed = 0;
	public int n_rotate_damping = 0;
}



#region parser

public class CameraFollowPresetDataTable : CsvDataTable
{
    public List<CameraFollowPresetDataRow> items = new List<CameraFollowPresetDataRow>();

	/// <summary>
	/// Save writes these names as the first line of the file, and Load skips that line, so the
	/// header names are never parsed back.
	/// </summary>
	public static string[] headers =
    {
        "id",
        "preset_name",
		"pos_offset_x",
		"pos_offset_y",
		"pos_offset_z",
		"rot_offset_x",
		"rot_offset_y",
		"rot_offset_z",
		"follow_speed",
		"rotate_damping",
    };

    public CameraFollowPresetDataTable()
    {
    }

    public override void Init()
    {
        // Load calls Init before reading, so loading again replaces the list instead of appending
        // duplicate rows.
        this.items.Clear();
    }

    public override string fileName
    {
        get { return "camera_follow_preset_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);

        foreach (CameraFollowPresetDataRow idr in this.items)
        {
            // Each array is sized from headers.Length, so every saved line has the same ten
            // columns as the header.
            string[] arr = new string[headers.Length];
            arr[0] = idr.n_id.ToString();
            arr[1] = idr.preset_name;
            arr[2] = idr.n_pos_offset_x.ToString();
            arr[3] = idr.n_pos_offset_y.ToString();
            arr[4] = idr.n_pos_offset_z.ToString();
            arr[5] = idr.n_rot_offset_x.ToString();
            arr[6] = idr.n_rot_offset_y.ToString();
            arr[7] = idr.n_rot_offset_z.ToString();
            arr[8] = idr.n_follow_speed.ToString();
            arr[9] = idr.n_rotate_damping.ToString();
            

            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        CameraFollowPresetDataRow idr = new CameraFollowPresetDataRow();
        

        // Int32.Parse throws on an empty or non-numeric cell, which stops Load partway; rows added
        // before that line stay in items.
        idr.n_id = Int32.Parse(arr_line[0]);
        // The name is stored unparsed, so it must not contain the '|' separator or later columns
        // would shift on the next load.
        idr.preset_name = arr_line[1];
        idr.n_pos_offset_x = Int32.Parse(arr_line[2]);
        idr.n_pos_offset_y = Int32.Parse(arr_line[3]);
        idr.n_pos_offset_z = Int32.Parse(arr_line[4]);
        idr.n_rot_offset_x = Int32.Parse(arr_line[5]);
        idr.n_rot_offset_y = Int32.Parse(arr_line[6]);
        idr.n_rot_offset_z = Int32.Parse(arr_line[7]);
        idr.n_follow_speed = Int32.Parse(arr_line[8]);
        idr.n_rotate_damping = Int32.Parse(arr_line[9]);

        this.items.Add(idr);
    }
}

#endregion
