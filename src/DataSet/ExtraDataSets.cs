/*
 * Loads the extra-mode catalogue from the "extra_dataset" CSV into a lazily created singleton and
 * serves it filtered by entry type. ExtraSceneDatas.ReadDataSet builds the single instance on
 * first call, and its constructor parses each row into an ExtraDataSet. Handlers then call
 * Instance.GetData with a type number to get their entries. Each ExtraDataSet carries a localized
 * name and a fixed block of 20 data strings, and the count of its non-empty strings is cached.
 */
using CoreSystem;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

namespace DataSet
{
    [DataContract]
    public class ExtraDataSet
    {
        public int index = 0;
        public int type = -1;
        public string ident = string.Empty;
        public string thum = string.Empty;
        public string file = string.Empty;
        public string name_jp = string.Empty;
        public string name_us = string.Empty;
        public List<string> data;

        public ExtraDataSet()
        {
            index = 0;
            type = -1;
            ident = string.Empty;
            file = string.Empty;
            name_jp = string.Empty;
            name_us = string.Empty;
            data = new List<string>();
            // Pre-filling 20 empty slots lets the CSV loader assign data[i] by index instead of
            // adding to the list.
            for (int i = 0; i < 20; i++)
            {
                data.Add(string.Empty);
            }
            _dataCount = -1;
        }

        public string name
        {
            get
            {
                string result = name_jp;
                // Only the "us" mode picks name_us; every other mode, including unknown ones,
                // falls back to name_jp.
                switch (TextResource.mode)
                {
                    case "us":
                        result = name_us;
                        break;
                }
                return result;
            }
        }

        int _dataCount = -1;
        public int dataCount
        {
            get
            {
                // -1 marks the count as not yet computed. After the first read the cached value is
                // returned, so later edits to data are not counted.
                if (_dataCount == -1)
                {
                    _dataCount = 0;
                    foreach (var s in data)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            _dataCount++;
                        }
                    }
                }
                return _dataCount;
            }
        }
    }
}

public class ExtraSceneDatas
{
    public static ExtraSceneDatas Instance;

    public List<DataSet.ExtraDataSet> _ExtraData;
    public int _idx = 0;
    public ExtraSceneDatas()
    {
        _ExtraData = new List<DataSet.ExtraDataSet>();

        BinaryLoad.LoadCsv("extra_dataset", (dat) =>
        {
            // Rows with an empty second column are skipped. Kept rows need at least 26 columns:
            // type, ident, two names, thumbnail, file, then 20 data values. int.Parse throws if
            // the first column is not an integer.
            if (!string.IsNullOrEmpty(dat[1]))
            {
                var d = new DataSet.ExtraDataSet();
                d.index = _idx;
                d.type = int.Parse(dat[0]);
                d.ident = dat[1];
                d.name_jp = dat[2];
                d.name_us = dat[3];
                d.thum = dat[4];
                d.file = dat[5];
                for (int i = 0; i < 20; i++)
                {
                    d.data[i] = dat[i + 6];
                }
                _ExtraData.Add(d);
            }
        });
        Debug.Log("_ExtraData = " + _ExtraData.Count);
    }
    public static ExtraSceneDatas ReadDataSet()
    {
        Instance = Instance ?? new ExtraSceneDatas();
        return Instance;
    }

    /// <summary>
    /// Returns a new list of the entries whose type equals n, in file order; it is empty when none
    /// match.
    /// </summary>
    public List<DataSet.ExtraDataSet> GetData(int n)
    {
        var rs = new List<DataSet.ExtraDataSet>();
        if (_ExtraData != null)
        {
            foreach (var da in _ExtraData)
            {
                if (da.type == n)
                {
                    rs.Add(da);
                }
            }
        }
        return rs;
    }
}
