/*
 * Builds and queries per-unit save data: loaded UnitDataSet definitions become UnitData records in
 * the shared UserDataSet.Save lists for player, soushin, equip and enemy. Player and enemy units
 * also get a new DivisionData, whose status is computed through the shared calcStatusF. Enemy
 * units are created by walking an EnemyPartyDataSet, and each member's slot becomes its legion in
 * the party. Level and experience accessors find units by id in the soushin or player lookups and
 * ignore missing ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DataSet;

namespace FunctionDataSets
{
	public class UnitDataFunction : FunctionDataSetBase
	{
		public UnitDataFunction(){

		}
			
		/// <summary>
		/// 地形タイプ
		/// </summary>
		/// <returns>地形タイプ番号</returns>
		public int GetLandType( UnitData ud ){
			int landType = 0;

			// Only the first movement entry counts: "T002" gives 1, "T003" gives 2, "T004" gives
			// 3, and any other id gives 0.
			switch( ud.unitDatas.movement[0].id ){
			case "T002":
				landType = 1;
				break;
			case "T003":
				landType = 2;
				break;
			case "T004":
				landType = 3;
				break;
			default:
				break;
			}

			return landType;
		}

		/// <summary>
		/// 待機状態
		/// </summary>
		/// <returns>待機状態番号</returns>
		public int GetStandby( UnitData ud ){
			// Checks run in order, so a division that is disabled reports 3 even if it is also
			// positioned; a unit with no division reports 0.
			DivisionData dd = UserDataSet.Save.divisions.FindUnitDivisionData( ud.index );

			if( dd == null )
				return 0;
			if( !dd.enable )
				return 3;
			if( dd.IsPosition )
				return 2;

			return 1;
		}

		/// <summary>
		/// 指定した部隊内の全ユニット装備を外す
		/// </summary>
		/// <returns>外した装備のタイプ</returns>
		public List<int> RemoveEquipAll( UnitData ud ){
			Debug.Log( "RemoveEquipAll  " + ud.unique );

			//外した装備のID
			List<ItemData> v = DataSetDef.SetInitialize<ItemData>( 2 );

			//外した装備のタイプ
			List<int> p = DataSetDef.SetInitialize<int>( v.Count, DataSetDef.NONINDEX );

			return p;
		}

		/// <summary>
		/// ユニットに装備を装着する(複数の場合)
		/// </summary>
		public void SetEquip( UnitData ud, int equipIndex, ItemDataSet ids ){
		}

		/// <summary>
		/// ユニットに装備を装着する
		/// </summary>
		/// <returns>外した装備</returns>
		public int SetEquip( UnitData ud, int equipIndex, int itemIndex ){
			int removedEquip = DataSetDef.NONINDEX;

			return removedEquip;
		}

		//ユーザーデータを生成する
		public void CreateUnitData(){
			if( LDUnitDataSet.Instance != null ){
				List<UnitDataSet> tempUDS = LDUnitDataSet.Instance;

				// Only the player unit and division lists are cleared, so the player side is
				// rebuilt on each call, while soushin and equip entries are appended again.
				UserDataSet.Save.unitData.player.Clear();
				UserDataSet.Save.divisions.player.Clear();

				for( int i=0 ; i<tempUDS.Count ; i++ ){
					// Type index 0 is player, 2 is soushin and 1 is equip; any other type,
					// including the enemy type at index 3, is skipped here.
					if( tempUDS[i].type == DataSetDef.STR_UNITDATASET_TYPE[0] ){
						//プレイヤー軍
						CreateUnitData( tempUDS[i], UserDataSet.Save.unitData.player, UserDataSet.Save.divisions.player );
					} else if( tempUDS[i].type == DataSetDef.STR_UNITDATASET_TYPE[2] ){
						//創神
						CreateUnitData( tempUDS[i] );
					} else if( tempUDS[i].type == DataSetDef.STR_UNITDATASET_TYPE[1] ){
						//装備
						CreateUnitData( tempUDS[i] );
					}
				}
			}
		}

		//ユーザーデータを生成する(追加)
		public UnitData CreateUnitData( UnitDataSet uds ){
			// Success is detected by comparing list counts before and after creation. For example,
			// if soushin held 4 entries and now holds 5, element 4 is returned; otherwise the
			// result is null, and it is also null for any other type.
			int before = DataSetDef.NONINDEX;
			UnitData result = null;

			if( uds.type == DataSetDef.STR_UNITDATASET_TYPE[2] ){
				//創神

				before = UserDataSet.Save.unitData.soushin.Count;
				CreateUnitData( uds, UserDataSet.Save.unitData.soushin, null );

				//成功なら追加したエレメントを返す
				result = ( UserDataSet.Save.unitData.soushin.Count <= before ) ? null : UserDataSet.Save.unitData.soushin[ UserDataSet.Save.unitData.soushin.Count-1 ];
			} else if( uds.type == DataSetDef.STR_UNITDATASET_TYPE[1] ){
				//装備

				before = UserDataSet.Save.unitData.equip.Count;
				CreateUnitData( uds, UserDataSet.Save.unitData.equip, null );

				//成功なら追加したエレメントを返す
				result = ( UserDataSet.Save.unitData.equip.Count <= before ) ? null : UserDataSet.Save.unitData.equip[ UserDataSet.Save.unitData.equip.Count-1 ];
			}

			return result;
		}

		//ユーザーデータを生成する
		public void CreateUnitData( UnitDataSet uds, List<UnitData> udl, List<DivisionData> ddl, int partyIndex=0, int leg=0, bool mark=false, EnemyPartyDataSet e = null ){
			// The list position before the add becomes both the unit's index and its division's
			// index, so with 3 units already present the new unit and division both get index 3.
			int thisIndex = udl.Count;
			UnitData unit = new UnitData( uds , thisIndex );

			udl.Add( unit );

			//ユーザーデータの中では０がデフォルト
			unit.release = 0;
			//初期状態
			unit.SetStandbyList( -1 );

			if( uds.type == DataSetDef.STR_UNITDATASET_TYPE[0] ){
				//プレイヤー軍
				//部隊も生成する
				DivisionData tempDD = new DivisionData( unit , thisIndex );

				FunctionDataSet.Instance.calcStatusF.CalcStatusBase( tempDD, true, true, false );

				// The player division always goes to Save.divisions.player, not to the ddl
				// argument.
				UserDataSet.Save.divisions.player.Add( tempDD );
			} else if( uds.type == DataSetDef.STR_UNITDATASET_TYPE[2] ){
				//創神
				FunctionDataSet.Instance.calcStatusF.RefreshStatusBaseUnit( unit, false, false );
			} else if( uds.type == DataSetDef.STR_UNITDATASET_TYPE[1] ){
				//装備
				FunctionDataSet.Instance.calcStatusF.RefreshStatusBaseUnit( unit, false, false );
			} else {
				//敵軍

				Debug.Log("CreateUnitData()　　敵軍");

				//部隊も生成する

				Debug.Log( unit.index +"  " + unit.unique );

				//成長度を指定してステータスを定める
				unit.levelData.Set( unit.unitDatas.rank , 0 , unit.unitDatas.growth );

				//経験値から現在のステータスを定める
				unit.levelData.SetExp( e.member[leg].level );

				// Enemy level data was set above from rank and growth and then from
				// e.member[leg].level, so e must be non-null and leg a valid member index.
				DivisionData tempDD = new DivisionData( unit , thisIndex );

				tempDD.mark = mark;
				tempDD.partyIndex = partyIndex;

				FunctionDataSet.Instance.calcStatusF.CalcStatusBattleEnemy( tempDD, true );

				//ユーザーデータを生成する

				UserDataSet.Save.divisions.enemy.Add( tempDD );

				//敵軍パーティーデータ

				Debug.Log("UserDataSet.Save.partys.enemy["+partyIndex+"].EnemyPartyData.member["+leg+"].level = "+UserDataSet.Save.partys.enemy[partyIndex].EnemyPartyData.member[leg].level );
				Debug.Log(tempDD.units[0].unique+"  level = "+tempDD.units[0].levelData.level);

				Debug.Log("divisions.enemy  "+string.Join(", ",UserDataSet.Save.divisions.enemy.Select((value, index) => String.Format("[{0}]{1}({2})", index, value.unique, value.index)).ToArray()));
				// Registers the division in the party's slot leg, using the division's dominion
				// and index.
				UserDataSet.Save.partys.SetEnemyPartyPos( partyIndex );
				UserDataSet.Save.partys.SetDivs( tempDD.dominion, leg, tempDD.index );

				// Logs every battle slot of the party, null or not.
				for( int i=0 ; i<DataSetDef.PARTYDATA_BATTLEMEMBER ; i++ ){
					if( UserDataSet.Save.partys.enemy[ partyIndex ].division[i] != null ){
						Debug.Log("UserDataSet.Save.partys.enemy["+partyIndex+"].division["+i+"] = "+UserDataSet.Save.partys.enemy[ partyIndex ].division[i].unique);
					} else {
						Debug.Log("UserDataSet.Save.partys.enemy["+partyIndex+"].division["+i+"] = null");
					}
				}

				// partyIndex is written again and legion is set only after the party registration
				// calls above.
				tempDD.partyIndex = partyIndex;
				tempDD.legion = leg;

				Debug.Log("dd.partyIndex = "+tempDD.partyIndex+"    dd.legion = "+tempDD.legion);
			}
		}

		public void CreateUnitData( EnemyPartyDataSet e, int partyIndex ){

			Debug.Log("CreateUnitData    EnemyPartyDataSet = "+e.id+"("+e.name+")");

			for( int i=0 ; i<e.member.Count ; i++ ){

				Debug.Log("e.member["+i+"].id = "+e.member[i].id);

				// Members with no loaded definition, or whose type is not index 3, are skipped,
				// but i is still passed as leg, so each created division keeps its member's slot.
				UnitDataSet uds = LDUnitDataSet.Instance.Find( a => a.id==e.member[i].id );

				if( uds != null ){
					if( uds.type == DataSetDef.STR_UNITDATASET_TYPE[3] ){

						Debug.Log(i+"    uds = " + uds.id+"("+uds.name+")");

						CreateUnitData( uds, UserDataSet.Save.unitData.enemy, UserDataSet.Save.divisions.enemy, partyIndex, i, e.member[i].mark, e );
					}
				}
			}
		}

		//創神データ
		public int GetLevelSoushin( string sid ){
			// A unit counts as found only when the lookup returns it and its index is above
			// NONINDEX; otherwise the getter returns -1.
			UnitData uData = _user.unitData.GetSoushinDic( sid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				return uData.levelData.level;
			}

			return -1;
		}
		public int GetExpSoushin( string sid ){
			UnitData uData = _user.unitData.GetSoushinDic( sid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				return uData.levelData.exp;
			}

			return -1;
		}
		public void SetLevelSoushin( string sid, int lvl ){
			UnitData uData = _user.unitData.GetSoushinDic( sid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				// A level change is handed to calcStatusF.SetExp with the target level rather than
				// written to levelData.level.
				_funcDS.calcStatusF.SetExp( uData.levelData , lvl );
			}
		}
		public void SetExpSoushin( string sid, int exp ){
			UnitData uData = _user.unitData.GetSoushinDic( sid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				// Only exp is written here; level is left as it is.
				uData.levelData.exp = exp;
			}
		}
		public void AddLevelSoushin( string sid, int addLevel ){
			UnitData uData = _user.unitData.GetSoushinDic( sid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				// The target is current level plus addLevel, e.g. level 5 with addLevel 2 calls
				// SetExp for 7.
				_funcDS.calcStatusF.SetExp( uData.levelData , uData.levelData.level+addLevel );
			}
		}
		public void AddExpSoushin( string sid, int addExp ){
			Debug.Log("Unitdata.AddExpSoushin()");
			UnitData uData = _user.unitData.GetSoushinDic( sid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				Debug.Log("加算前　創神  "+ uData.id +"("+ uData.unique +")  level = "+ uData.levelData.level +"  exp = "+ uData.levelData.exp );
				// The log lines before and after show whether this raw exp addition changes level.
				uData.levelData.exp += addExp;
				Debug.Log("加算後　創神  "+ uData.id +"("+ uData.unique +")  level = "+ uData.levelData.level +"  exp = "+ uData.levelData.exp );
			}
		}

		//プレイヤー軍
		public int GetLevelPlayer( string uid ){
			// The player accessors follow the soushin ones but look units up in the player
			// dictionary.
			UnitData uData = _user.unitData.GetPlayerDic( uid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				return uData.levelData.level;
			}

			return -1;
		}
		public int GetExpPlayer( string uid ){
			UnitData uData = _user.unitData.GetPlayerDic( uid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				return uData.levelData.exp;
			}

			return -1;
		}
		public void SetLevelPlayer( string uid, int lvl ){
			UnitData uData = _user.unitData.GetPlayerDic( uid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				_funcDS.calcStatusF.SetExp( uData.levelData , lvl );
			}
		}
		public void SetExpPlayer( string uid, int exp ){
			UnitData uData = _user.unitData.GetPlayerDic( uid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				uData.levelData.exp = exp;
			}
		}
		public void AddLevelPlayer( string uid, int addLevel ){
			UnitData uData = _user.unitData.GetPlayerDic( uid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				_funcDS.calcStatusF.SetExp( uData.levelData , uData.levelData.level+addLevel );
			}
		}
		public void AddExpPlayer( string uid, int addExp ){
			UnitData uData = _user.unitData.GetPlayerDic( uid );

			if( uData!=null && uData.index>DataSetDef.NONINDEX ){
				uData.levelData.exp += addExp;
			}
		}

		//経験値のリンクを取得
		public int GetLeveExp( int lvl ){
			// Returns the experience calcStatusF gives for level lvl.
			return _funcDS.calcStatusF.GetExp( lvl );
		}

		public bool CheckRelease( DivisionData dd ){
			// A division's release state is read from its first unit's id.
			return CheckRelease( dd.units[0].id );
		}

		public bool CheckRelease( string unitId ){
			return CheckRelease( _user.unitData.GetPlayerDic( unitId ) );
		}

		public bool CheckRelease( int unitIndex ){
			return CheckRelease( _user.unitData.GetPlayer( unitIndex ) );
		}

		public bool CheckRelease( UnitData ud ){
			// Only release exactly 1 counts as released, and a null unit gives false; units built
			// by CreateUnitData start at 0.
			return ( ud!=null && ud.release==1 );
		}

		public string GetSkillNames( UnitData ud ){
			string str = string.Empty;

			return str;
		}

	}
}
