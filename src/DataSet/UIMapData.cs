/*
 * Holds a map selection: a chosen town, up to three selected divisions in fixed slots, the
 * divisions left unselected, the target, backup and relay towns, and reinforcement candidates.
 * SetTown and SetUnit toggle selections and fall back to Reset once nothing stays selected. Reset
 * always runs ResetUnit, so the unit slots, unselectUnit and selectIndex clear together. Other
 * methods repack, count or lock the selected divisions, and SetReinDivision refills reinDivision
 * from the save's enemy divisions.
 */
using System;
using System.Collections.Generic;


namespace DataSet { 

    public class UIMapData
    {
        //プロパティ
        public MapData selectTown { get; set; }
 
        /// <summary>
        /// Always holds three entries; a null entry is an unselected slot.
        /// </summary>
        public DivisionData[] selectUnit;

  
        /// <summary>
        /// SetUnit(m, n, d[]) rebuilds it from the passed divisions whose slot ended up unselected,
        /// and ResetUnit clears it.
        /// </summary>
        public List<DivisionData> unselectUnit;

        public MapData targetTown { get; set; }

        public MapData backupTown { get; set; }

        public List<MapData> relayTown { get; set; }
        
        /// <summary>
        /// -1 means no slot is chosen; SetUnit stores the slot last clicked.
        /// </summary>
        public int selectIndex { get; set; }

        public int enemyType { get; set; }

        /// <summary>
        /// Filled by SetReinDivision; Reset and ResetUnit leave it alone.
        /// </summary>
        public List<DivisionData> reinDivision;

        public UIMapData()
        {
            selectTown = null;
            targetTown = null;
            backupTown =null;
            relayTown = new List<MapData>();
            selectUnit = new DivisionData[3];
            selectIndex = -1;
            enemyType = 0;
            reinDivision = new List<DivisionData>();
            unselectUnit = new List<DivisionData>();
        }

        //プロパティ
        public int IsSelect
        {
            get
            {
                // Any selected unit gives 2, even when selectTown is null; otherwise the result is
                // 1 when only a town is chosen and 0 when nothing is.
                int ret = 0;  // 選んでなし
                if (selectUnit[0] != null
                    || selectUnit[1] != null || selectUnit[2] != null)
                    ret = 2;//マップと部隊選択済み
                else if (selectTown != null)
                    ret = 1;//マップのみ選択済み
                return ret;
            }
        }


        public bool[] IsUnitSelect
        {
            get
            {
                bool[] b = new bool[3];
                for(int i=0; i<3; i++)
                {
                    b[i] = (selectUnit[i] != null);
                }
                return b;
          }
        }


        //マップデータをセット
        public void Set(UIMapData d)
        {
            selectTown = d.selectTown;
            targetTown = d.targetTown;
			backupTown = d.backupTown;
            // The towns are shared as references, while selectUnit gets a new array holding the
            // same three divisions; d.selectUnit must have three entries.
            relayTown = DataSetDef.ListClassCopy<MapData>(d.relayTown);
            selectUnit = new DivisionData[] { d.selectUnit[0], d.selectUnit[1], d.selectUnit[2] };
            selectIndex = d.selectIndex;
            enemyType = d.enemyType;
			reinDivision = DataSetDef.ListClassCopy<DivisionData> (d.reinDivision);
            unselectUnit = DataSetDef.ListClassCopy<DivisionData>(d.unselectUnit);
        }

        //各インデックスリセット（部隊取り外し）
        public void ResetUnit()
        {
            // Clears the units, unselectUnit and selectIndex but keeps the towns, enemyType and
            // reinDivision.
            UnityEngine.Debug.Log("UIMapData.ResetUnit()".Red());
                selectUnit[0] = null;
                selectUnit[1] = null;
                selectUnit[2] = null;
                unselectUnit.Clear();
             selectIndex = -1;
 
        }
        //各インデックスリセット
        public void Reset()
        {
            // Clears the towns and the relay list, then calls ResetUnit; enemyType and
            // reinDivision are kept.
            selectTown = null;
            targetTown = null;
            backupTown = null;
            relayTown.Clear();
            ResetUnit();
        }

        //地名を選択
        public void SetTown(MapData m)
        {
            UnityEngine.Debug.Log(StringExtensions.Field("SetTown", m));
            // In both branches the units are cleared and the town toggles: choosing the current
            // town again deselects it, and since no unit remains, Reset then clears everything.
            if (selectUnit[0] != null
                    || selectUnit[1] != null || selectUnit[2] != null)
            {
                selectUnit[0] = null;
                selectUnit[1] = null;
                selectUnit[2] = null;
                selectTown = (selectTown == m) ? null : m;
            }
            else
            {
                selectUnit[0] = null;
                selectUnit[1] = null;
                selectUnit[2] = null;
                selectTown = (selectTown == m) ? null : m;
            }
            if (selectTown == null && selectUnit[0] == null
                    && selectUnit[1] == null && selectUnit[2] == null)
                Reset();
        }

        //マップを選択
        public void SetSelectTown(MapData m)
        {
            // Sets the town without toggling it and without clearing units.
            selectTown = m;
        }

  	    //部隊を選択
        public void SetUnit(MapData m, int n, DivisionData d)
        {
			selectTown = m;

            // Player-owned towns allow several units, and slot n toggles on its own. Other towns
            // allow one: picking a different division clears the other slots, and picking the same
            // one again clears them all.
            if (m.dominion == DataSetDef.PLYER_DOMINION)
            {
                selectUnit[n] = (selectUnit[n] == d) ? null : d;
            }
            else
            {
                if (selectUnit[n] != d)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        selectUnit[i] = (i == n) ? d : null;
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        selectUnit[i] = null;
                    }
                }
            }
            selectTown = m;
            selectIndex = n;
            // Once nothing is selected, Reset also clears selectTown and sets selectIndex back to
            // -1, undoing the two lines above.
            if (selectUnit[0] == null && selectUnit[1] == null 
					&& selectUnit[2] == null ) 
				Reset ();

        }

     	//部隊を選択
        public void SetUnit(MapData m, int n, DivisionData[] d)
        {
            selectTown = m;
            if ( m.dominion == DataSetDef.PLYER_DOMINION)
            {
                selectUnit[n] = (selectUnit[n] == d[n]) ? null : d[n];
            }
            else
            {
                if (selectUnit[n] != d[n])
                {
                    for (int i = 0; i < 3; i++)
                    {
                        selectUnit[i] = (i == n) ? d[n] : null;
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        selectUnit[i] = null;
                    }
                }
            }
			// unselectUnit is rebuilt from d's entries whose slot is now empty, so d needs three
			// entries. Example: on a player town with d [A, B, C], picking slot 0 from nothing
			// gives selectUnit [A, null, null] and unselectUnit [B, C]. If every slot ends up
			// empty, Reset below clears this list again.
			unselectUnit.Clear ();
			for( int j=0; j<3; j++ )
			{
				if( selectUnit[j] == null && d[j] != null)
				{
					unselectUnit.Add (d[j]);
				}
			}
            selectTown = m;
            selectIndex = n;    
            if (selectUnit[0] == null && selectUnit[1] == null 
                    && selectUnit[2] == null)
                Reset();

            string s = "selectUnit = ";
            for( int i=0; i<3; i++)
            {
                s += (selectUnit[i] == null) ? "null:":selectUnit[i].id+":";
            }
            UnityEngine.Debug.Log(s);
            s = "unselectUnit = ";
            for( int i=0; i<unselectUnit.Count; i++)
            {
                s += unselectUnit[i].id + ":";
            }
            UnityEngine.Debug.Log(s);
        }

        //対象地名を選択
        public void SetTargetTown(MapData m)
        {
            targetTown = m;
        }

        //選択中の部隊数を返す
        public int GetDivisionCount()
        {
            int c = 0;
            for (int i=0; i<3; i++)
            {
                if( selectUnit[i] != null )
                    c++;
            }
            return c;
        }

		//有効な部隊
		public List<DivisionData> GetDivisions()
		{
			List<DivisionData> ld = new List<DivisionData>();
			for (int i=0; i<3; i++)
			{
				if( selectUnit[i] != null )
					ld.Add(selectUnit[i]);
			}	
			return ld;
		}

		//有効な土地IDを返す
		public int[] GetLands()
		{
			// Lands stay aligned with the slots, and -1 marks an empty slot.
			int[] il = new int[3];
			for( int i=0; i<3; i++)
			{
				if(selectUnit [i] != null) 
				{
					il [i] = selectUnit [i].land;
				}
				else
				{
					il[i] = -1;
				}
			}
			return(il);
		}

        //部隊をセットする
        public void SetDivisions(List<DivisionData> dv)
        {
			List<DivisionData> ldv = new List<DivisionData>();
            // Fills from the front; entries past the third are dropped.
            for (int i = 0; i < 3; i++)
            {
                if( i <dv.Count)
                {
                    selectUnit[i] = dv[i];
                }
                else
                {
                    selectUnit[i] = null;
                }
            }
        }


		//部隊を取り除く
		public void RemoveDivisions( DivisionData dv)
		{
			List<DivisionData> ldv = new List<DivisionData>();
			// Removes dv by reference and repacks the rest, e.g. [A, B, C] minus B gives [A, C,
			// null].
			for (int i = 0; i < 3; i++)
			{
				if( selectUnit[i] != null
				  && selectUnit[i] != dv)
				{
					ldv.Add(selectUnit[i]);
				}
			}

			for (int i = 0; i < 3; i++)
			{
				if( i < ldv.Count)
				{
					selectUnit[i] = ldv[i];
				}
				else
				{
					selectUnit[i] = null;
				}
			}

		}

		//部隊を取り除く
		public void RemoveDivisions()
		{
			List<DivisionData> ldv = new List<DivisionData>();
			for (int i = 0; i < 3; i++)
			{
				// Keeps only the divisions whose IsPosition is true, repacked to the front.
				if( selectUnit[i] != null && selectUnit[i].IsPosition)
				{
					ldv.Add(selectUnit[i]);
				}
			}
			
			for (int i = 0; i < 3; i++)
			{
				if( i < ldv.Count)
				{
					selectUnit[i] = ldv[i];
				}
				else
				{
					selectUnit[i] = null;
				}
			}		
		}


        //ユニットのロック
        public void SetLockDivision()
        {
            // Sets enable to false on each selected division; IsUnLockDivisions reads this flag
            // back.
            for (int i=0; i<3; i++)
            {
                if(selectUnit[i] != null)
                {
                    selectUnit[i].enable = false;
                }
            }
        }


        //ユニットのロックが一つでもかかっているかどうか
        public bool IsUnLockDivisions
        {
            get
            {
                // Returns false when any selected division has enable false, and true when none
                // does or nothing is selected.
                for (int i = 0; i < 3; i++)
                {
                    if (selectUnit[i] != null)
                    {
                        if (selectUnit[i].enable == false)
                            return false;
                    }
                }
                return true;
            }
        }
			
		public int SetReinDivision()
		{
			reinDivision.Clear ();
			// Rebuilds the list from the save's enemy divisions whose IsLeader is true, whose
			// IsPosition is false and whose reinforcements value is 0, and returns how many were
			// found.
			List<DivisionData> ld = UserDataSet.Save.divisions.enemy.FindAll (x => x.IsLeader && !x.IsPosition && x.reinforcements == 0);
			reinDivision.AddRange (ld);
			UnityEngine.Debug.Log ( StringExtensions.Field("SetReinDivisions", reinDivision.Count ));
			return reinDivision.Count;
		}
	}
}
