/*
 * Base component for table files under Application.dataPath/Data. Load calls Init, skips the
 * header line, splits each remaining line on '|' and passes the fields to AddValue. Save joins
 * each GetValues row with '|'.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

#region parser

[ExecuteInEditMode]
public abstract class CsvDataTable: MonoBehaviour
{
    const char CSV_SEP = '|';

    public abstract string fileName { get; }

    public abstract void AddValue(string[] arr_line);

    public abstract List<string[]> GetValues();

	public abstract void Init();

    public void Load()
    {
		this.Init();
		
		string str_file_full_path = Application.dataPath + "/Data/" + this.fileName;
        using (StreamReader sr = new StreamReader(File.OpenRead(str_file_full_path)))
        {
            // The first line is discarded as the header, so GetValues must put the header row
            // first for a saved file to load back.
            sr.ReadLine();
            while (!sr.EndOfStream)
            {
                string sline = sr.ReadLine();
                // There is no quoting, so each '|' starts a new field, and a blank line yields a
                // single empty field.
                string[] arrSplitted = sline.Split(CSV_SEP);

                AddValue(arrSplitted);
            }
        }
    }

    public void Save()
    {
        // The StreamWriter overwrites any existing file at this path.
        using (StreamWriter sw = new StreamWriter(Application.dataPath + "/Data/" + this.fileName))
        {
            foreach (string[] arrValue in this.GetValues())
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < arrValue.Length; i++)
                {
                    string val = arrValue[i];
                    sb.Append(val);
                    // Separators go only between fields, so a row of n values holds n-1
                    // separators.
                    if (i < arrValue.Length - 1)
                    {
                        sb.Append(CSV_SEP);
                    }
                }
                sw.WriteLine(sb.ToString());
                sw.Flush();
            }
        }
    }
}

#endregion
