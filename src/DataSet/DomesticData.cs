/*
 * Holds per-map counters and a fixed-size list of city entries for the domestic side of the game.
 * Each list is created on first read if missing. The city list is re-normalized on every read of
 * city, so each entry's category always matches its position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
    [DataContract]
    public class DomesticData : DataSetBase
    {
        [DataMember] private List<int> _mapCount;

        [DataMember] private List<int> _mapOverrideCount;

        [DataMember] private List<BaseInfo> _city;


        public DomesticData()
        {
            _mapCount = DataSetDef.SetInitialize(DataSetDef.DOMESTICDATA_MAPCOUNT, 0);
            _mapOverrideCount = DataSetDef.SetInitialize(DataSetDef.DOMESTICDATA_MAPOVERRIDECOUNT, 0);

            InitCity();
        }

        public DomesticData(DomesticData dat)
        {
            Set(dat);
        }

        /// <summary>
        /// Unlike the other fields, this one is not set by the constructors or copied by Set; it
        /// only exists once total is read.
        /// </summary>
        private List<int> _total;

        [DataMember]
        [IgnoreDataMember]
        public List<int> total
        {
            // Created on first read at length DOMESTICDATA_TOTAL and then kept.
            get { return _total = _total ?? DataSetDef.SetInitialize(DataSetDef.DOMESTICDATA_TOTAL, 0); }
            set { _total = value; }
        }

        [IgnoreDataMember]
        public List<int> mapCount
        {
            // Lazily recreates the list if serialization or the setter left it null.
            get { return _mapCount = _mapCount ?? DataSetDef.SetInitialize(DataSetDef.DOMESTICDATA_MAPCOUNT, 0); }
            set { _mapCount = value; }
        }

        [IgnoreDataMember]
        public List<int> mapOverrideCount
        {
            get
            {
                return _mapOverrideCount =
                    _mapOverrideCount ?? DataSetDef.SetInitialize(DataSetDef.DOMESTICDATA_MAPOVERRIDECOUNT, 0);
            }
            set { _mapOverrideCount = value; }
        }


        [IgnoreDataMember]
        public List<BaseInfo> city
        {
            // Every read reruns InitCity, so it may resize the list and reassign categories before
            // returning it.
            get { return InitCity(); }
            set { _city = value; }
        }

        public void Set(DomesticData dat)
        {
            _mapCount = DataSetDef.ListCopy(dat.mapCount);
            _mapOverrideCount = DataSetDef.ListCopy(dat.mapOverrideCount);

            // dat.city is never null here, because its getter always runs InitCity first.
            InitCity(dat.city);
        }

        /// <summary>
        /// A null or empty list is built fresh. Otherwise SetList fits the list to
        /// DOMESTICDATA_CITY.
        /// </summary>
        public List<BaseInfo> InitCity()
        {
            if (_city == null || _city.Count == 0)
            {
                _city = DataSetDef.SetInitialize<BaseInfo>(DataSetDef.DOMESTICDATA_CITY);
            }
            else
            {
                _city = DataSetDef.SetList(_city, DataSetDef.DOMESTICDATA_CITY);
            }

            // Stamps each entry with its position; for example, the entry at 3 gets category 3.
            for (int i = 0; i < DataSetDef.DOMESTICDATA_CITY; i++)
            {
                _city[i].category = i;
            }

            return _city;
        }

        /// <summary>
        /// Null input keeps the current list and just normalizes it.
        /// </summary>
        public List<BaseInfo> InitCity(List<BaseInfo> dat)
        {
            if (dat != null)
            {
                _city = DataSetDef.ListClassCopy(dat);
            }

            return InitCity();
        }
    }
}
