/*
 * Carries a battle result (background, BGM, per-unit progress, gold, ether and obtained items) and
 * converts it to and from the key=value entries of the OptionDecoder base. Units and treasure are
 * nested records, each with a Join and a Split that pack their fields with ';', and unit lists use
 * '@'. Encode joins the records with '/', adds a leading result entry and calls Save; Decode runs
 * Load and rebuilds the records from the entries, so the separators in Join and Split must match.
 */
using System;
using System.Collections.Generic;


namespace BattleSystem.Selnevex
{
	///---------------------------------------------------
	/// 勝敗情報をコード化して表示する
	///---------------------------------------------------
	public class ResultCode : OptionDecoder
	{
		///---------------------------------------------------
		/// 取得したアイテム
		///---------------------------------------------------
		public class ResultTreasureDatas
		{
			public string id;				// ID名
			public string name;				// アイテム名
			public int count;				// 獲得アイテム数
			public int rank;				// ランク

			// コンストラクタ
			public ResultTreasureDatas() { }
			public ResultTreasureDatas(string _id, string _name, int _count, int _rank) { Set(_id, _name, _count, _rank); }

			public void Set(ResultTreasureDatas dat)
			{
				id = dat.id;
				name = dat.name;
				count = dat.count;
				rank = dat.rank;
			}

			public void Set(string _id, string _name, int _count, int _rank)
			{
				id = _id;
				name = _name;
				count = _count;
				rank = _rank;
			}

			public string Join()
			{
				// Packs the fields as id;name;count;rank, e.g. a;Potion;3;1; Split reverses this
				// and needs all four parts.
				return string.Format("{0};{1};{2};{3}", id, name, count, rank);
			}

			public void Split(string s)
			{
				string[] arr = s.Split( ';' );
				id = arr[0];
				name = arr[1];
				count = int.Parse(arr[2]);
				rank = int.Parse(arr[3]);
			}
		}

		///---------------------------------------------------
		/// リザルトユニットのステータス
		///---------------------------------------------------
		public class ResultUnitDatas
		{
			public int number;				// キャラの番号
			public int face;				// キャラの顔
			public int level;				// キャラ現在レベル
			public int exp;					// キャラ経験値獲得
			public List<int> proficiency;	// 熟練度
			public List<float> percent;		// 必要経験値のパーセント量
			public bool levelUp;            // レベルアップしたか

			// コンストラクタ
			public ResultUnitDatas() { }

			public void Set(ResultUnitDatas dat)
			{
				number = dat.number;
				face = dat.face;
				level = dat.level;
				exp = dat.exp;
				// The lists are assigned by reference, so after this call this record and dat
				// share the same proficiency and percent lists.
				proficiency = dat.proficiency;
				percent = dat.percent;
                levelUp = dat.levelUp;
			}

			public void Set(int _number, int _face, int _level, int _exp, List<int> _proficiency, List<float> _percent,bool _levelUp)
			{
				number = _number;
				face = _face;
				level = _level;
				exp = _exp;
				proficiency = _proficiency;
				percent = _percent;
                levelUp = _levelUp;
			}

			public string Join()
			{
				// e.g. number 2, face 5, level 10, exp 120, proficiency [1, 3], percent [50, 25]
				// and levelUp true give 2;5;10;120;1@3;50@25;True, which Split parses back field
				// by field.
				return string.Format("{0};{1};{2};{3};{4};{5};{6}",
					number, face, level, exp,
					string.Join( "@", proficiency.ConvertAll<string>( a => a.ToString() ).ToArray()),
					string.Join( "@", percent.ConvertAll<string>( a => a.ToString() ).ToArray()),
                    levelUp);
			}

			public void Split(string s)
			{
				string[] arr = s.Split( ';' );
				number = int.Parse( arr[0] );
				face = int.Parse( arr[1] );
				level = int.Parse( arr[2] );
				exp = int.Parse( arr[3] );

				// Split builds new lists instead of filling the old ones, so any list sharing set
				// up by Set(ResultUnitDatas) ends here.
				string[] pros = arr[4].Split( '@' );
				proficiency = new List<int>();
				for(int i = 0; i < pros.Length; i++)
					proficiency.Add( int.Parse( pros[i] ) );

				string[] pers = arr[5].Split( '@' );
				percent = new List<float>();
				for(int i = 0; i < pers.Length; i++)
					percent.Add( float.Parse( pers[i] ) );

                // bool.Parse accepts the True and False text that Join writes.
                levelUp = bool.Parse(arr[6]);
			}
		}

		public string image;			// 背景画像
		public string voice;			// BGM
		public List<ResultUnitDatas> units;       // ユニットのステータス
		public int gold;				// 獲得ゴールド
		public int ether;				// 獲得エーテル
		public List<ResultTreasureDatas> treasure;    // 獲得アイテム

		// コンストラクタ
		public ResultCode()
		{
			// Both lists start empty, and Decode appends to them, so decoding into an instance
			// that already holds entries keeps those entries.
			units = new List<ResultUnitDatas>();
			treasure = new List<ResultTreasureDatas>();
		}

		public string Encode()
		{
			// Emptied first because _options is shared with Load and with earlier calls.
			_options.Clear();

			_options.Add( "result" );
			_options.Add( string.Format("image={0}", image ));
			_options.Add( string.Format("voice={0}", voice ));
			_options.Add( string.Format("units={0}", string.Join( "/", units.ConvertAll<string>( a => a.Join() ).ToArray() ) ));
			_options.Add( string.Format("gold={0}", gold ));
			_options.Add( string.Format("ether={0}", ether ));
			// The treasure entry is left out when there are no items; Decode then leaves the list
			// unchanged.
			if (treasure.Count > 0)
				_options.Add( string.Format("treasure={0}", string.Join( "/", treasure.ConvertAll<string>( a => a.Join() ).ToArray() )));

			return Save( _options.ToArray() );
		}

		public void Decode(string[] _tag)
		{
			Load(_tag);

			foreach(string str in _options)
			{
				if (str == null)
					continue;

				// Keys are matched with Contains, so a check fires when its word appears anywhere
				// in the key, and the first match wins.
				string[] temp = str.Split( '=' );

				if (temp[0].Contains( "image" ))
				{
					image = temp[1];
					continue;
				}

				if (temp[0].Contains( "voice" ))
				{
					voice = temp[1];
					continue;
				}

				if (temp[0].Contains( "units" ))
				{
					// Each '/'-separated part is one unit record, parsed by ResultUnitDatas.Split
					// and appended in order.
					string[] us = temp[1].Split( '/' );
					foreach(string u in us)
					{
						ResultUnitDatas ud = new ResultUnitDatas();
						ud.Split( u );
						units.Add( ud );
					}
					continue;
				}

				if (temp[0].Contains( "gold" ))
				{
					gold = int.Parse( temp[1] );
					continue;
				}

				if (temp[0].Contains( "ether" ))
				{
					ether = int.Parse( temp[1] );
					continue;
				}

				if (temp[0].Contains( "treasure" ))
				{
					// Each '/'-separated part is one item in the id;name;count;rank form written
					// by ResultTreasureDatas.Join.
					string[] arr = temp[1].Split( '/' );
					foreach(string s in arr)
					{
						ResultTreasureDatas trd = new ResultTreasureDatas();
						trd.Split( s );
						treasure.Add( trd );
					}
					continue;
				}
			}
		}
	}
}
