/*
 * Holds the resource amounts and special entries of a reward, normalizing both through DataSetDef
 * each time they are read.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace DataSet
{
	// 消費RewardData
	[DataContract]
	public class RewardData : DataSetBase
	{
		[DataMember] private List<int> 				_resource;						// Resource
		[DataMember] private List<string> 			_special;						// Special

		public RewardData()
		{
			_resource			= DataSetDef.SetInitialize(DataSetDef.REWARDDATA_RESOURCE,DataSetDef.MIN_REWARDDATA_RESOURCE);
			_special			= DataSetDef.SetInitialize(DataSetDef.REWARDDATA_SPECIAL,DataSetDef.NULL);
		}
		public RewardData( RewardData dat )
		{
			Set(dat);
		}
		[IgnoreDataMember]
		public List<int> resource {
			set{
				_resource = value;
			}
			// Each read normalizes the list with SetList, clamps every entry between
			// MIN_REWARDDATA_RESOURCE and MAX_REWARDDATA_RESOURCE and stores it back, so a value
			// above the maximum reads as the maximum.
			get{
				_resource = DataSetDef.SetList(_resource,DataSetDef.REWARDDATA_RESOURCE,DataSetDef.MIN_REWARDDATA_RESOURCE);
				for( int i=0; i<_resource.Count; i++ ){
					_resource[i] = Math.Min( DataSetDef.MAX_REWARDDATA_RESOURCE, Math.Max( DataSetDef.MIN_REWARDDATA_RESOURCE, _resource[i] ) );
				}
				return _resource;
			}
		}
		[IgnoreDataMember]
		public List<string> special {
			set{
				_special = value;
			}
			get{
				return _special = DataSetDef.SetList(_special,DataSetDef.REWARDDATA_SPECIAL,DataSetDef.NULL);
			}
		}

		/// <summary>
		/// Reads dat's private fields rather than its properties, so values are copied as stored,
		/// without clamping.
		/// </summary>
		public void Set( RewardData dat )
		{
			_resource			= DataSetDef.ListCopy(dat._resource);
			_special			= DataSetDef.ListCopy(dat._special);
		}
	}
}
