/*
 * Holds the figures of one cleared mission and converts them to and from the key=value entries of
 * the OptionDecoder base. Encode fills the shared _options list with a leading createMissionClear
 * entry and one entry per field, then passes it to Save. Decode runs Load and reads _options back
 * into the fields, so both methods must agree on keys and separators.
 */
using CoreSystem;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem.Selnevex
{
	///---------------------------------------------------
	/// ミッションクリアのデータコード
	///---------------------------------------------------
	public class MissionClearCode : OptionDecoder
	{
		public string name;				// スクリプト名
		public string scenery;			// 背景画像名
		public string difficulty;		// 難易度
		public int berserk;				// 得点計算バーサーク
		public int turn;				// 終了時ターン
		public int clash;				// 討伐数
		public int occupation;			// 占領数
		public int maxBase;				// 最大占領拠点数
		public int wins;				// 勝利数
		public int Lose;				// 敗北数
		public int score;				// 達成スコア
		public string rate;				// スコアレート
		public string evaluation;		// 評価
		public List<int> rewards;		// 報酬の種類
		public string items;			// 各報酬の配布内容

		// コンストラクタ
		public MissionClearCode()
		{
			// Decode writes rewards by index and never adds to the list, so the slots created here
			// are the only ones it can fill.
			rewards = DataSetDef.SetInitialize(4, 0);
		}

		public string Encode()
		{
			// _options is shared with the base, so it is emptied first to keep entries from an
			// earlier Encode or Decode out of the output.
			_options.Clear();

			_options.Add( "createMissionClear" );
			_options.Add( "name=" + name );
			_options.Add( "scenery=" + scenery );
			_options.Add( "difficulty=" + difficulty );
			_options.Add( "berserk=" + berserk );
			_options.Add( "turn=" + turn );
			_options.Add( "clash=" + clash );
			_options.Add( "occupation=" + occupation );
			_options.Add( "maxBase=" + maxBase );
			_options.Add( "wins=" + wins );
			_options.Add( "Lose=" + Lose );
			_options.Add( "score=" + score );
			_options.Add( "rate=" + rate );
			_options.Add( "evaluation=" + evaluation );
			// Rewards are joined with '/', e.g. [3, 0, 7, 1] becomes rewards=3/0/7/1; Decode
			// splits on the same character.
			_options.Add( "rewards=" + string.Join( "/", rewards.ConvertAll<string>( a => a.ToString() ).ToArray() ) );
			// items is written only when it has content; a decode without it leaves the field as
			// it was.
			if (!items.IsEmpty())
				_options.Add( "items=" + items );

			return Save( _options.ToArray() );
		}

		public void Decode(string[] _tag)
		{
			Load( _tag );

			// Each entry is split at '=' and its key is matched with Contains, so the first check
			// whose word appears in the key wins and the order of the checks matters.
			foreach(string str in _options)
			{
				if (str == null)
					continue;

				string[] s = str.Split( '=' );

				if (s[0].Contains( "name" ))
				{
					name = s[1];
					continue;
				}

				if (s[0].Contains( "scenery" ))
				{
					scenery = s[1];
					continue;
				}

				if (s[0].Contains( "difficulty" ))
				{
					difficulty = s[1];
					continue;
				}

				if (s[0].Contains( "berserk" ))
				{
					berserk = int.Parse( s[1] );
					continue;
				}

				if (s[0].Contains( "turn" ))
				{
					turn = int.Parse( s[1] );
					continue;
				}

				if (s[0].Contains( "clash" ))
				{
					clash = int.Parse( s[1] );
					continue;
				}

				if (s[0].Contains( "occupation" ))
				{
					occupation = int.Parse( s[1] );
					continue;
				}

				if (s[0].Contains( "maxBase" ))
				{
					maxBase = int.Parse( s[1] );
					continue;
				}

				if (s[0].Contains( "wins" ))
				{
					wins = int.Parse( s[1] );
					continue;
				}

				if (s[0].Contains( "Lose" ))
				{
					Lose = int.Parse(s[1]);
					continue;
				}

				if (s[0].Contains( "score" ))
				{
					score = int.Parse( s[1] );
					continue;
				}

				if (s[0].Contains( "rate" ))
				{
					rate = s[1];
					continue;
				}

				if (s[0].Contains( "evaluation" ))
				{
					evaluation = s[1];
					continue;
				}

				if (s[0].Contains( "rewards" ))
				{
					// rewards=3/0/7/1 sets rewards[0] to rewards[3] to 3, 0, 7 and 1 in place;
					// slots beyond the given parts keep their old values.
					string[] r = s[1].Split( '/' );
					for(int i = 0; i < r.Length; i++)
						rewards[i] = int.Parse( r[i] );
				}

				if (s[0].Contains( "items" ))
				{
					items = s[1];
					continue;
				}
			}
		}
	}
}
