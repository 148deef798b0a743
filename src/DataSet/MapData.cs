/*
 * Holds one map location's serializable state and the helpers that place up to three divisions in
 * its slots. The slots are corps entries 0 to 2, where string.Empty marks a free slot; link and
 * linkm hold neighbouring map IDs, with -1 for an unused entry, and a parallel lock value for
 * each. Placement methods write division IDs into the slots, and several also set each placed
 * division's position to this map's id, or to -1 on removal, so slots and positions stay in step.
 * Query methods turn the slots into division lists, resolved through UserDataSet.Save.divisions or
 * a caller's list, or into index arrays describing how divisions shift between slots during a
 * move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;


namespace DataSet { 
	/// <summary>
	/// Only members marked DataMember, such as _idx and enabled, take part in DataContract
	/// serialization.
	/// </summary>
	[DataContract()]
	public class MapData : MapBaseDataSet
	{
	    /// <summary>
	    /// Set only by the int constructor; Set and the copy constructor do not copy it, so a copy
	    /// keeps 0.
	    /// </summary>
	    [DataMember]
		private int _idx = 0;


		public MapData()
		{
            enabled = false;
		}

		public MapData( int n)
		{
			_idx = n;
            enabled = false;
        }

		/// <summary>
		/// Copies through Set, so the new map takes the source's enabled flag and base data.
		/// </summary>
		public MapData(MapData d)
		{
			Set(d);
		}

        [DataMember]
		public bool enabled { set; get; }


		/// <summary>
		/// Copies enabled, then everything the base Set copies; Override below copies only the base
		/// part.
		/// </summary>
		public void Set( MapData d)
		{
			
			enabled = d.enabled;
            base.Set(d);
		}
		/// <summary>
		/// Replaces the base map data while keeping this instance's enabled flag and _idx.
		/// </summary>
		public void Override(MapBaseDataSet d)
		{
            base.Set(d);
        }

        //*******************************

        //隣接しているマップIDを取得
        public int[] GetLink()
		{
			// Collects neighbour IDs in link order, skipping -1 entries that mark an unused link.
			List<int> l = new List<int>();

			for( int i=0; i< link.Count; i++)
			{
				if( link[i] != -1)
					l.Add (link[i]);
			}
			return(l.ToArray());
		}

        //隣接しているマップIDをリストで取得
        public List<int> GetLinkList()
		{
			// Same filtering as GetLink, returned as a list the caller can change.
			List<int> l = new List<int>();
			
			for( int i=0; i< link.Count; i++)
			{
				if( link[i] != -1)
					l.Add (link[i]);
			}
			return(l);
		}

        //隣接しているマップIDをリストで取得  ロックされているものを除外
        public List<int> GetLinkListNoLock()
		{
			List<int> l = new List<int>();
			
			for( int i=0; i< link.Count; i++)
			{
				// A neighbour counts only when its link is used and its lock value is exactly 0;
				// any nonzero lock leaves it out.
				if( link[i] != -1 && linkm[i] == 0)
					l.Add (link[i]);
			}
			return(l);
		}

		//隣接のロック情報を取得
		public int[] GetLinkM()
		{
			// Returns the lock values of the used links only, so element k matches element k of
			// GetLink; GetMapAttack relies on this alignment.
			List<int> l = new List<int>();
			
			for( int i=0; i< link.Count; i++)
			{
				if( link[i] != -1)
					l.Add (linkm[i]);
			}
			return(l.ToArray());
		}

		public bool IsLinkLock()
		{
			bool bl = false;
			for( int i=0; i< link.Count; i++)
			{
				// Only lock value 1 sets the result, while GetLinkListNoLock leaves out every
				// nonzero value; a lock of 2 leaves this false.
				if( link[i] != -1 && linkm[i] == 1)
					bl = true;
			}
			return(bl);
		}

        //*********************************

        //いたリストを更新
       public void UpdateCorps()
	   {
		
	   }

		//いる部隊数を数える
		public int CountCorps()
		{
		   // Counts occupied slots among the three; only string.Empty marks a slot as free.
		   int cc = 0;
		   for( int i=0; i<3; i++)
		   {
				if(corps[i] != string.Empty)
					cc ++;
		   }
			return(cc);
		}


		//いる部隊数を取得
		public int GetCorpsCount()
		{
			int cc = 0;
			for( int i=0; i<3; i++)
			{
				if(corps[i] != string.Empty)
					cc ++;
			}
			return(cc);
		}

        //部隊を置ける余裕があるかどうか(n=中立部隊をおける数)
        public bool IsCorpsCount(int n)
        {
            // Free slots are 3 minus occupied ones. For example, two occupied slots with n=1 give
            // 1>=1, true, while n=2 gives false.
            return (3 - GetCorpsCount() >= n);
        }

        //いるリストを取得
        public List<string> GetCorpsList()
		{
			// Returns occupied IDs packed in slot order, so slots [A, empty, B] yield [A, B].
			List<string> ll = new List<string>();
			for( int i=0; i<3; i++)
			{
				if(corps[i] != string.Empty)
					ll.Add (corps[i]);
			}
            Debug.Log( StringExtensions.Params("GetCorpsList = {0},{1},{2}", new object[] { corps[0], corps[1], corps[2] }));
			return(ll);
		}

		//いるリストを設定
		public void SetCorpsList( List<string> val)
		{
			// Fills slots from the front and clears the rest. Entries past the third are ignored,
			// and division positions are not touched.
			for( int i=0; i<3; i++)
			{
				if( i < val.Count)
					corps[i] = val[i];
				else
					corps[i] = string.Empty;
			}
            Debug.Log(StringExtensions.Params("SetCorpsList = {0},{1},{2}", new object[] { corps[0], corps[1], corps[2] }));
        }

		//部隊の設定
		public void SetCorps( int ix, string de)
		{
			// Writes one slot as given, with no bounds check, duplicate check or position update.
			corps[ix] = de;
		}


    //*****************
    

	public List<DivisionData> GetDivsNew(List<DivisionData> d)
	{
	    // Keeps the entries of d whose id sits in any slot, in d's order rather than slot order;
	    // the break stops one division being added twice.
	    List<DivisionData> ld = new List<DivisionData> ();
	    for (int i = 0; i < d.Count; i++) {
	        for (int j = 0; j < 3; j++) {
	            if (corps [j] == d [i].id) {
                    ld.Add (d [i]);
                        break;
	                }
	            }
	        }
         return(ld);
	    }

        //現在の部隊から移動する場合：部隊の順番の位置を返す :0: 部隊無し　1: 部隊順番1　移動支持に使用
    //dl = 移動前の部隊リスト
	public int[] GetCorpsMove( List<DivisionData> d)
		{
		   // For each slot, stores 1 plus the index in d of the matching division, or 0 if none
		   // matches. The inner loop has no break, so a later match wins. Example: slots [A,
		   // empty, B] with d [B, A] give [2, 0, 1].
		   List<int> l = new List<int> ();
		   for (int i = 0; i < 3; i++) {
			   l.Add (0);
				for (int j = 0; j < d.Count; j++) {
					if( corps[i] == d[j].id)
						l[i] = j + 1;
				}
			}
			return(l.ToArray ());
		}

    //現在の部隊から移動する場合：現在の部隊の順番の位置を返す :-1: 部隊無し　元々部隊がいない位置　0:攻撃ユニット　移動支持には使用しない！　には
    //dl = 移動前の部隊リスト
	public int[] GetCorpsRemove( List<DivisionData> d)
	{
	   // Elements 0 to 2 start at -1 for no division, and element 3 counts matches before it is
	   // turned into a position.
	   int[] r = { -1, -1, -1, 0};
        for (int i = 0; i < 3; i++)
        {
            Debug.Log(StringExtensions.Params("corps[{0}]({1}) = {2}", new object[] { i, corps[i], !corps[i].IsEmpty() }).Red());
            // An occupied slot becomes 0 unless a division in d matches it: -1 if that division
            // sits at the same index in d, otherwise 1 plus its index.
            if (!corps[i].IsEmpty())
            {
                r[i] = 0;
				for (int j = 0; j < d.Count; j++) {
						if (corps [i] == d [j].id) {
							if (i == j) {
                                r[i] = -1;
                                r[3] += 1;
                            }
                            else
                            {
                                r[i] = j + 1;
                                r[3] += 1;
                            }
                        }
					}
            }
        }
        // Turns the match count into the next position: 0 once every entry of d has matched,
        // otherwise count+1. Example: slots [A, B, empty] with d [A, C] give [-1, 0, -1, 2].
        r[3] = (r[3] >= d.Count) ? 0 : r[3] + 1;
        Debug.Log(StringExtensions.Params("GetCorpsRemove = {0}.{1}.{2} {3}", new object[] { r[0], r[1], r[2], r[3] }).Red());
        return(r);
	}

    //次の位置をセット
    public int[] GetCorpsMove(List<DivisionData> d, MapData m, bool st= false)
    {
        
        // Unmatched slots are numbered after the occupants of m, and c advances for each unmatched
        // slot so each one gets a distinct value.
        int c = m.CountCorps();
        List<int> l = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            l.Add(0);
            for (int j = 0; j < d.Count; j++)
            {
                if (corps[i] == d[j].id)
                    l[i] = j + 1;
            }
            // A slot with no match in d, empty ones included, gets a negative number: with st,
            // minus its own slot number; otherwise minus the next count after m's occupants.
            // Example: m holding two divisions, slots [A, X, Y] and d [A] give [1, -3, -4], or [1,
            // -2, -3] with st.
            if (l[i] == 0)
            {
                if (st)
                    l[i] = -(i + 1);
                else
                {
                    l[i] = -(c + 1);
                    c++;
                }
            }
        }
        return (l.ToArray());
    }

    //現在の部隊から移動する場合：先頭部隊の位置がどこかを返す。※逃げる場合に使用
    //dl = 移動前の部隊リスト
    public int GetCorpsMoveNew(List<DivisionData> d)
    {
        // Returns the number of occupied slots minus one, or -1 when d is empty; d's contents are
        // not otherwise read. Example: two occupied slots and a non-empty d give 1.
        int ret = -1;
        if (d.Count > 0)
        {
            for (int i = 0; i < 3; i++)
            {
                if (!corps[i].IsEmpty())
                {
                    ret++;
                }
            }
        }
        Debug.Log(StringExtensions.Params("GetCorpsMoveNew = {0}", new object[] { ret }));
        return ret;
    }

    //所属部隊情報を配列で取得
    public DivisionData[] GetDivisions()
    {
        // The array stays aligned with the slots: empty slots leave null at their index, and each
        // lookup result is stored at its slot's index as returned.
        DivisionData[] ret = new DivisionData[3];
        for (int i = 0; i < 3; i++)
        {
            if (!corps[i].IsEmpty())
            {
                DivisionData d = UserDataSet.Save.divisions.FindDivision(corps[i]);
                ret[i] = d;
            }
        }
        return ret;
    }

    //所属部隊情報をリストで取得
    public List<DivisionData> GetDivisionsList()
    {
        // Unlike GetDivisions, the result is packed and skips IDs the save lookup does not
        // resolve.
        List<DivisionData> l = new List<DivisionData>();
        for (int i = 0; i < 3; i++)
        {
            if (!corps[i].IsEmpty())
            {
                DivisionData d = UserDataSet.Save.divisions.FindDivision(corps[i]);
                if (d != null)
                {
                    l.Add(d);
                }
            }
        }
        return l;
    }




    //remd = 現在の部隊リスト　
    public int[] GetCorpsMoveUnSlide(List<DivisionData> rd)
	   {
		   // Works like the st path of GetCorpsMove: 1 plus the last matching index in rd, or
		   // minus the slot number when nothing matches. Example: slots [A, B, empty] with rd [B]
		   // give [-1, 1, -3].
		   List<int> l = new List<int> ();
		    for (int i = 0; i < 3; i++) 
				{
						int a = -(i+1);
						for (int j = 0; j < rd.Count; j++) 
						{
							if( corps[i] == rd[j].id)
								a = j + 1;
						}
					l.Add (a);
				}
			return(l.ToArray ());
		}
	   
        //部隊リストを設定
        public void SetCorps(List<DivisionData> d)
	   {
	    // Writes IDs from the front and clears the rest without updating any division's position;
	    // CorpsSet is the variant that does.
	    for (int i = 0; i < 3; i++) {
	        if (i < d.Count) {
	            corps [i] = d [i].id;
	        } else {
	            corps [i] = string.Empty;
	        }
	    }
	 }

		//部隊リストを設定
		public void SetCorps( List<DivisionData> d, List<DivisionData> dl)
		{
			// First sets the position of every division currently in the slots to -1, so a
			// division dropped from the map ends at -1; divisions placed again below are then set
			// back to this id. dl is not read.
			MapDivisions md = GetCorps2Div();
            for( int k=0; k< md.Count; k++)
            {
                md[k].position = -1;
            }

			for( int i=0; i<3; i++)
			{
				if( i < d.Count)
				{
					corps[i] = d[i].id;
					d[i].position = id;
				}
				else
					corps[i] = string.Empty;
			}
		}



        //いる=true
        public bool IsCorps()
		{
			bool b = false;
			for( int i=0; i<3; i++)
			{
				b = (corps[i] != string.Empty) ? true : b;
			}
			return(b);
		}

        //移動時の設定 部隊リストの順番を維持して同じ村に設定される
        public void CorpsShift( MapData de, MapDivisions d)
		{
			// Order matters: de is emptied first, setting its divisions' positions to -1. Then
			// d.dest is appended to this map, and d.from is written back into de, so divisions
			// that stay in de get their position restored.
			de.CorpsRemove();
			CorpsAdd( d.dest);
			de.CorpsSet (d.from);

	  }

        //部隊の取り除き
        public void CorpsRemove(DivisionData dv)
        {
            // Does nothing when dv is not in a slot. Otherwise it sets dv's position to -1 and
            // repacks the others to the front, e.g. [A, B, C] minus B gives [A, C, empty].
            if (corps.Contains(dv.id))
            {
                List<string> l = new List<string>();
                for (int i = 0; i < 3; i++)
                {
                    if (corps[i] != string.Empty)
                    {
                        if (corps[i] == dv.id)
                        {
                            dv.position = -1;
                        }
                        else
                        {
                            l.Add(corps[i]);
                        }
                    }
                }

                for (int j = 0; j < 3; j++)
                {
                    if (j < l.Count)
                    {
                        corps[j] = l[j];
                    }
                    else
                    {
                        corps[j] = string.Empty;
                    }
                }
            }
        }

        //部隊の取り除き while が使えないので
        public void CorpsRemove()
        {
            // Clears every occupied slot and sets the position of the division resolved from it to
            // -1.
            for (int i=0; i<3; i++)
            {
                if(corps[i] != string.Empty)
                {
                    DivisionData d = UserDataSet.Save.divisions.FindDivision(corps[i]);
                    d.position = -1;
                    corps[i] = string.Empty;
                }
            }
        }


        //部隊の取り除き NEW（戦争でやられた部隊を除外して）
        public List<DivisionData> CorpsRemoveDie(List<DivisionData> dl)
        {
            // Filters dl to divisions whose CheckAlive result is positive; this map's slots are
            // neither read nor changed.
            List<DivisionData> ld = new List<DivisionData>();
            for (int i = 0; i < dl.Count; i++)
            {
                if (dl[i].CheckAlive() > 0)
                {
                    ld.Add(dl[i]);
                }
            }
            return ld;
        }

                //部隊の追加
                public void CorpsSet(List<DivisionData> d)
		{
			// Works like SetCorps(List) but also sets each placed division's position to this id;
			// the positions of previous occupants are left as they were.
			for( int i=0; i<3; i++)
			{
				if( i < d.Count)
				{
					corps[i] = d[i].id;
					d[i].position = id;

				}
				else
					corps[i] = string.Empty;
			}
		}

		//部隊を追加  もともとあるのに追加。取り除くときに使う
		public void CorpsAdd( List<DivisionData> d)
		{
			// Existing occupants are packed first and keep the front slots. The added divisions
			// follow with their position set to this id, and the slots keep the first three IDs.
			List<string> l = new List<string>();
			for( int i=0; i<3; i++)
			{
				if( corps[i] != string.Empty)
				{
					l.Add (corps[i]);
				}
			}
			
			for( int i=0; i< d.Count; i++)
			{
				l.Add (d[i].id);
				d[i].position =id;
			}

	       	for( int j=0; j<3; j++)
			{
				if( j < l.Count)
				{
					corps[j] = l[j];
				}
				else
					corps[j] = string.Empty;
			}
			
		}

		public void TownShift( int dm)
		{
			// Only dominion changes; slots and division positions stay as they are.
			dominion  = dm;
		}

       
		//部隊データの取得 NEW(MapDivisionss対応)
		public MapDivisions GetCorps2Div( List<DivisionData> dl = null)
		{
			List<DivisionData> ld = new List<DivisionData> ();

			for (int i = 0; i < 3; i++) 
			{
				if( !StringExtensions.IsEmpty( corps[i]))
				{
				    // Resolves each occupied slot from dl when one is given, otherwise from the
				    // save's division list, and drops IDs that do not resolve, so the result is
				    // packed in slot order.
				    DivisionData d = (dl == null) ? UserDataSet.Save.divisions.FindDivision (corps [i]) : dl.Find (x => x.id == corps [i]);
					if( d != null)
						ld.Add(d);
				}
			}
            return (new MapDivisions(ld));
		}

        //比較して移動してない方を取得
        public List<DivisionData> GetCorps2DivComp(List<DivisionData> dl)
        {
            // Returns the entries of dl that sit in no slot, in dl's order; this is the complement
            // of GetDivsNew.
            List<DivisionData> l = new List<DivisionData>();

            for (int i=0; i<dl.Count; i++)
            {
                DivisionData d = dl[i];
                for (int j=0; j<3; j++)
                {
                    if(dl[i].id == corps[j])
                    {
                        d = null;
                        break;
                    }
                }
                if (d != null)
                {
                    l.Add(d);
                }
            }
            return l;
        }

        //部隊データの取得 NEW2(MapDivisions対応)
        public MapDivisions GetCorps2Div(bool[] bc, List<DivisionData> dl)
		{
			// Splits this map's divisions found in dl by the per-slot flag: bc[i] true goes to the
			// first list, false to the second. bc needs at least three entries.
			List<DivisionData> ld = new List<DivisionData> ();
			List<DivisionData> ldm = new List<DivisionData> ();

			for (int i = 0; i < 3; i++) 
			{
				DivisionData d = dl.Find( x => x.id == corps[i]);
				if( d != null)
				{
					if( bc[i])
						ld.Add(d);
					else
						ldm.Add(d);
				}
			}
			
			{string dest = string.Empty; for(int i=0; i< ld.Count; i++){ dest += ld[i].index + ","; }
			string from = string.Empty; for(int i=0; i< ldm.Count; i++){ from += ldm[i].index + ","; }
				Debug.LogFormat("GetCorps2Div dest= {0} from= {1}",dest, from);
			}
			return (new MapDivisions( ld,ldm));
		
		}

        //部隊データの取得 NEW3(MapDivisions対応)
        public MapDivisions GetCorps2AliveDiv(bool[] bc, List<DivisionData> dl)
        {
            // Makes the same split as GetCorps2Div(bc, dl), but divisions whose CheckAlive result
            // is not positive are left out of both lists.
            List<DivisionData> ld = new List<DivisionData>();
            List<DivisionData> ldm = new List<DivisionData>();

            for (int i = 0; i < 3; i++)
            {
                DivisionData d = dl.Find(x => x.id == corps[i]);
                if (d != null)
                {
                    if (d.CheckAlive() > 0)
                    {
                        
                        if (bc[i])
                            ld.Add(d);
                        else
                            ldm.Add(d);
                    }
                }
            }

            {
                string dest = string.Empty; for (int i = 0; i < ld.Count; i++) { dest += ld[i].index + ","; }
                string from = string.Empty; for (int i = 0; i < ldm.Count; i++) { from += ldm[i].index + ","; }
                Debug.LogFormat("GetCorps2Div dest= {0} from= {1}", dest, from);
            }

            return (new MapDivisions(ld, ldm));

        }

        //部隊データの取得 NEW4(MapDivisions対応)
        public MapDivisions GetCorps2AliveDiv( List<DivisionData> dl)
        {
            // Returns the alive divisions from the slots, in slot order, with null passed as the
            // second list.
            List<DivisionData> ld = new List<DivisionData>();

            for (int i = 0; i < 3; i++)
            {
                DivisionData d = dl.Find(x => x.id == corps[i]);
                if (d != null)
                {
                    if (d.CheckAlive() > 0)
                    {
                            ld.Add(d);
                    }
                }
            }

            {
                string dest = string.Empty; for (int i = 0; i < ld.Count; i++) { dest += ld[i].index + ","; }
                string from = string.Empty; 
                Debug.LogFormat("GetCorps2Div dest= {0} from= {1}", dest, from);
            }

            return (new MapDivisions(ld, null));

        }

        //部隊データの取得 NEW2(MapDivisions対応)
		public MapDivisions GetCorps2Div( DivisionDataControl dvc)
		{
			// Calls dvc.FindDivision for every slot, without the empty check the other overloads
			// use, and keeps the non-null results.
			List<DivisionData> ld = new List<DivisionData> ();
			
			for (int i = 0; i < 3; i++) 
			{
				DivisionData d = dvc.FindDivision (corps [i]);
				if( d != null)
					ld.Add(d);
			}
			return (new MapDivisions(ld));
		}


		//******************** マップ関連

		//対象マップとすでに攻撃中のマップと攻撃可能かどうか
		public bool GetMapAttack( MapData m, DivisionData[] dv)
		{
			// Starts false, so a map that is not among this map's links is never attackable.
			bool bl = false;
			int[] lk = GetLink ();
			int[] ll = GetLinkM ();

			string s = "GetMapAttack(" + id.ToString() + "->" + m.id.ToString() + ") = ";
			for (int i = 0; i < lk.Length; i++) {
				s += lk [i] + ",";			}
			Debug.Log (s);

			// lk and ll are aligned, so ll[i] is the lock of link lk[i]. A matching link is open
			// unless its lock is nonzero and equals the land of a non-null division in dv.
			// Example: lock 5 with a division of land 5 gives false, land 3 gives true. If m.id is
			// linked more than once, the last occurrence decides.
			for( int i=0; i< lk.Length; i++)
			{
				if( lk[i] == m.id)
				{
					bl = true;
					if( ll[i] != 0)
					{
						for( int j=0; j< dv.Length; j++)
						{
							if( dv[j] != null &&  ll[i] == dv[j].land)
							{
								bl = false;
							}
						}
					}
				}
			}
			return(bl);
		}
      
        //*********************** 地名が敵にとられたときに敵地名の増援があればセットする
        public void SetEnemyReinforcements(List<UIMapData> ret,  List<DivisionData> e)
        {
            // Only fills when a slot is free and e has divisions. The record's selectIndex is the
            // occupant count, which is the first free slot when occupants are packed.
            int c = CountCorps();
            if (c < 3 && e.Count > 0)
            {
                UIMapData m = new UIMapData();
                m.selectTown = this;
                m.selectIndex = c;
                List<DivisionData> l = new List<DivisionData> ();
                // Takes up to 3-c divisions from the front of e and removes them from e, so
                // calling this for several maps hands e out in order. Example: one occupant and
                // five in e takes two and leaves three.
                for (int i = 0; i < 3 - c; i++)
                {
                    if (e.Count > 0)
                    {
                        l.Add(e[0]);
                        e.RemoveAt(0);
                    }
                }
                CorpsAdd(l);
                ret.Add(m);
            }
        }
    }
}
