/*
 * Holds base combat stats per class name, kept as ObscuredInt values from the CodeStage anti-cheat
 * library, and loads and saves them through CsvDataTable. AddValue parses each numeric column with
 * Int32.Parse and assigns it through ObscuredInt's conversion from int. GetValues writes the
 * values back with ToString after the header row. Copy moves one row's values into another
 * instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CharStatBaseDataRow
{
    public int n_id = 0;
    public string classname;
    public string desc;
    /// <summary>
    /// ObscuredInt fields are read and assigned like int through the library's implicit
    /// conversions, so callers use them as plain numbers.
    /// </summary>
    public ObscuredInt n_ap = 0;
    public ObscuredInt n_dp = 0;
    public ObscuredInt n_hp = 0;
    public ObscuredInt n_cpr = 0;
    public ObscuredInt n_ms = 0;
    public ObscuredInt n_chase_range_r = 0;
    public ObscuredInt n_avoidance_rate = 0;
    public ObscuredInt n_skill_cooltime = 0;
    public ObscuredInt n_skill_range_x = 0;
    public ObscuredInt n_skill_range_z = 0;
    public ObscuredInt n_skill_cc_time = 0;
    public ObscuredInt n_skill_ready_time = 0;
    public ObscuredInt n_skill_1_id = 0;
    /// <summary>
    /// Skill slots 2 and 3 and their boss variants default to -1 while slot 1 defaults to 0;
    /// AddValue overwrites all six from the file, so these defaults only matter for rows built in
    /// code.
    /// </summary>
    public ObscuredInt n_skill_2_id = -1;
    public ObscuredInt n_skill_3_id = -1;

    public ObscuredInt n_skill_1_id_when_boss = 0;
    public ObscuredInt n_skill_2_id_when_boss = -1;
    public ObscuredInt n_skill_3_id_when_boss = -1;

    /// <summary>
    /// shallow copy
    /// </summary>
    public void Copy(CharStatBaseDataRow csbdr)
    {
        // Every field of csbdr is assigned one by one, so a field added to the row must also be
        // added here or the target keeps its old value for it.
        this.n_id = csbdr.n_id;
        this.classname = csbdr.classname;
        this.desc = csbdr.desc;
        this.n_ap = csbdr.n_ap;
        this.n_dp = csbdr.n_dp;
        this.n_hp = csbdr.n_hp;
        this.n_cpr = csbdr.n_cpr;
        this.n_ms = csbdr.n_ms;
        this.n_chase_range_r = csbdr.n_chase_range_r;
        this.n_avoidance_rate = csbdr.n_avoidance_rate;
        this.n_skill_cooltime = csbdr.n_skill_cooltime;
        this.n_skill_range_x = csbdr.n_skill_range_x;
        this.n_skill_range_z = csbdr.n_skill_range_z;
        this.n_skill_cc_time = csbdr.n_skill_cc_time;
        this.n_skill_ready_time = csbdr.n_skill_ready_time;
        this.n_skill_1_id = csbdr.n_skill_1_id;
        this.n_skill_2_id = csbdr.n_skill_2_id;
        this.n_skill_3_id = csbdr.n_skill_3_id;
        this.n_skill_1_id_when_boss = csbdr.n_skill_1_id_when_boss;
        this.n_skill_2_id_when_boss = csbdr.n_skill_2_id_when_boss;
        this.n_skill_3_id_when_boss = csbdr.n_skill_3_id_when_boss;
    }
}



#region parser

[ExecuteInEditMode]
public class CharStatBaseDataTable : CsvDataTable
{
    public List<CharStatBaseDataRow> items = new List<CharStatBaseDataRow>();

    /// <summary>
    /// The ranges and "*100" in these names only describe expected values; nothing here checks
    /// them. Going by the header text, a move speed in [2~3]*100 is stored as 200 to 300. Positions
    /// 0 to 20 here fix the indexes used in GetValues and AddValue.
    /// </summary>
    public static string[] headers =
    {
        "id",
        "classname",
        "desc",
        "ap[50~150]",
        "dp[5~15]",
        "hp[500~1500]",
        "cpr[0~20]",
        "ms[2~3]*100",
        "chase_range_r[3~5]*100",
        "avoidance_rate[10~50]",
        "skill_cooltime[1~3]*100",
        "skill_range_x[2~4]*100",
        "skill_range_z[2~4]*100",
        "skill_cc_time[0~2]*100",
        "skill_ready_time[0~2]*100",
        "skill_1_id",
        "skill_2_id",
        "skill_3_id",
        "skill_1_id_when_boss",
        "skill_2_id_when_boss",
        "skill_3_id_when_boss",
    };

    public CharStatBaseDataTable()
    {
    }
	
	public override void Init() 
	{
		// Load calls Init before reading, so reloading does not duplicate rows.
		this.items.Clear();
	}

    public override string fileName
    {
        get { return "char_stat_base_table.csv"; }
    }

    public override List<string[]> GetValues()
    {
        List<string[]> lstArrStr = new List<string[]>();
        lstArrStr.Add(headers);

        foreach (CharStatBaseDataRow idr in this.items)
        {
            // Sized from headers.Length, so every row has 21 columns to match the header line.
            string[] arr = new string[headers.Length];
            arr[0] = idr.n_id.ToString();
            arr[1] = idr.classname;
            arr[2] = idr.desc;
            arr[3] = idr.n_ap.ToString();
            arr[4] = idr.n_dp.ToString();
            arr[5] = idr.n_hp.ToString();
            arr[6] = idr.n_cpr.ToString();
            arr[7] = idr.n_ms.ToString();
            arr[8] = idr.n_chase_range_r.ToString();
            arr[9] = idr.n_avoidance_rate.ToString();
            arr[10] = idr.n_skill_cooltime.ToString();
            arr[11] = idr.n_skill_range_x.ToString();
            arr[12] = idr.n_skill_range_z.ToString();
            arr[13] = idr.n_skill_cc_time.ToString();
            arr[14] = idr.n_skill_ready_time.ToString();
            arr[15] = idr.n_skill_1_id.ToString();
            arr[16] = idr.n_skill_2_id.ToString();
            arr[17] = idr.n_skill_3_id.ToString();
            arr[18] = idr.n_skill_1_id_when_boss.ToString();
            arr[19] = idr.n_skill_2_id_when_boss.ToString();
            arr[20] = idr.n_skill_3_id_when_boss.ToString();

            lstArrStr.Add(arr);
        }

        return lstArrStr;
    }

    public override void AddValue(string[] arr_line)
    {
        CharStatBaseDataRow idr = new CharStatBaseDataRow();
        // Int32.Parse throws on an empty cell, so every numeric column, including unused skill
        // slots, needs a number in the file, for example -1.
        idr.n_id = System.Int32.Parse(arr_line[0]);
        idr.classname = arr_line[1];
        idr.desc = arr_line[2];
        // The parsed int converts implicitly to ObscuredInt on assignment.
        idr.n_ap = System.Int32.Parse(arr_line[3]);
        idr.n_dp = System.Int32.Parse(arr_line[4]);
        idr.n_hp = System.Int32.Parse(arr_line[5]);
        idr.n_cpr = System.Int32.Parse(arr_line[6]);
        idr.n_ms = System.Int32.Parse(arr_line[7]);
        idr.n_chase_range_r = System.Int32.Parse(arr_line[8]);
        idr.n_avoidance_rate = System.Int32.Parse(arr_line[9]);
        idr.n_skill_cooltime = System.Int32.Parse(arr_line[10]);
        idr.n_skill_range_x = System.Int32.Parse(arr_line[11]);
        idr.n_skill_range_z = System.Int32.Parse(arr_line[12]);
        idr.n_skill_cc_time = System.Int32.Parse(arr_line[13]);
        idr.n_skill_ready_time = System.Int32.Parse(arr_line[14]);
        idr.n_skill_1_id = System.Int32.Parse(arr_line[15]);
        idr.n_skill_2_id = System.Int32.Parse(arr_line[16]);
        idr.n_skill_3_id = System.Int32.Parse(arr_line[17]);
        idr.n_skill_1_id_when_boss = System.Int32.Parse(arr_line[18]);
        idr.n_skill_2_id_when_boss = System.Int32.Parse(arr_line[19]);
        idr.n_skill_3_id_when_boss = System.Int32.Parse(arr_line[20]);

        this.items.Add(idr);
    }
}

#endregion
