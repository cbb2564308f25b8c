/*
 * Serializable skill record with an id, name, a prf_name string and ObscuredInt ratio values;
 * nothing shown here loads or saves it.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class SkillDataRow
{
    public int n_id = 0;
    public string name;
    public string prf_name;
    
    public ObscuredInt n_ap_ratio = 0;
    public ObscuredInt n_cooltime_ratio = 0;
	public ObscuredInt n_range_ratio_x = 0;
	public ObscuredInt n_range_ratio_z = 0;
	public ObscuredInt n_cc_time_ratio = 0;
	public ObscuredInt n_ready_time_ratio = 0;
}
