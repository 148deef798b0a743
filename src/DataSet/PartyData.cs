/*
 * Holds one party's serialised state: index, id, unique name, division list, special-move gauge
 * and stock, learned skills, and a battle-only skill work object that is not serialised. Several
 * getters clamp or default their backing field and write the result back, so reading a property
 * can change the stored value. The division property does not read _division; it rebuilds a list
 * from partyD.GetDivs, taking entries from divisionD.player when EnemyPartyData is null and from
 * divisionD.enemy otherwise. CalcGauge applies a gauge change, carrying whole MAX_GAUGE amounts
 * into or out of stock, and returns the scale values passed through on the way.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DataSet{
[DataContract]
public class PartyData : DataSetBase{
	// EnemyPartyDataSet固有保管スペース
	[DataMember]	protected EnemyPartyDataSet	_EnemyPartyData;

	// JSONで保管するメンバー定義
	[DataMember]	protected int				_index;					// 共通：partyDataedオブジェクトの管理する配列上のインデックス
	[DataMember]	protected string			_id;					// プレイヤーサイドはdivisionから引用のためjsonには記載なし
	[DataMember]	protected string			_unique;				// 共通：partyData識別子
	[DataMember]	protected List<DivisionData> _division;				// 共通：所属部隊の参照データリスト

	[DataMember]	protected int				_gauge;					// 共通：必殺技発動ゲージの現在の溜り具合
	[DataMember]	protected int				_stock;					// 共通：必殺技発動ゲージの現在のストック数

	[DataMember]	protected SkillConfig.SkillDataControl _skills;		// 共通：習得スキル

	// 保管はするが計算や取得はしないメンバー定義
	[IgnoreDataMember]	protected BattleSkillWork	_work;				// 戦闘中用スキルワークデータ

	// コンストラタ
	public PartyData()										{ Init(); }													// 標準
	public PartyData(int partyIndex)						{ Init(); _index = partyIndex; }							// JSON保存用に特定インデックスでコンストラクト
	public PartyData(PartyData dat)							{ Set( dat ); }												// クラスのコピー
	/// <summary>
	/// Unlike the other constructors this one skips Init, so _gauge and _stock start at 0 and _id,
	/// _skills and _work start null until their getters fill them.
	/// </summary>
	public PartyData( EnemyPartyDataSet dat, List<DivisionData> ddl, int idx = 0 ){
		// EnemyPartyDataSetから直接コピー
		_EnemyPartyData = dat;
		_index = idx;
		_unique = dat.unique;
		// The list is prepared before the loop below so that SetPartyData has slots to fill.
		_division = DataSetDef.SetList<DivisionData>(_division, DataSetDef.PARTYDATA_DIVISION, default(DivisionData));	// リストの初期化
		if( ddl != null ){																								// 個別セット：設定するDivisionDataが調査データあり
			for( int i=0; i<ddl.Count; i++ ){																			// 部隊数ループ
				// Each division in ddl is handed to funcDS.partyDataF.SetPartyData with its
				// position i; a null ddl leaves the prepared list as it is.
				funcDS.partyDataF.SetPartyData(this, i, ddl[i], -1);													// 各DivisionDataを対象のpartyDataにセットする
			}														
		}
	}
	

	// プロパティ
	[IgnoreDataMember] public EnemyPartyDataSet EnemyPartyData {
		get { return _EnemyPartyData; }
		set { _EnemyPartyData = value; }
	}

	[IgnoreDataMember] public int index {
		// Clamps to the range NONINDEX..MAXINDEX and stores the clamped value, so an out-of-range
		// index is corrected on first read.
		get { return _index = Math.Min( DataSetDef.MAXINDEX, Math.Max( DataSetDef.NONINDEX, _index ) ); }
		set{ _index = value; }
	}
	
	[IgnoreDataMember] public string id{
		// A null _id is replaced by DataSetDef.NULL and kept, so callers never get null here.
		get{ return _id = _id ?? DataSetDef.NULL; }
		set{ _id = value; }
	}
	
	[IgnoreDataMember] public string unique{
		// Non-null names go through DataSetDef.CheckStr; null becomes DataSetDef.NULL.
		get{ return _unique = _unique != null ? DataSetDef.CheckStr( _unique ) : DataSetDef.NULL; }
		set{ _unique = value; }
	}
	
	[IgnoreDataMember] public List<DivisionData> division{
		get{
			// A new list is built on every read, so each access in a loop rebuilds it and changes
			// to the returned list are not kept.
			List<DivisionData> ret = new List<DivisionData>();									// リターン用初期化
			if( EnemyPartyData == null ){
				// プレイヤーデータの場合、倉庫のDivisionDataのポインタを参照してもってくる
				List<int> divs = partyD.GetDivs( 0 );
				for( int i = 0; i < divs.Count; i++ ){
					// An index at or below NONINDEX or past the end of the player list yields a
					// null entry instead of failing, which keeps positions aligned with divs.
					if( DataSetDef.NONINDEX < divs[i] && divs[i] < divisionD.player.Count ){					// インデックスが不正でないならデータを取得
						ret.Add( divisionD.player[divs[i]] );
					}else{																						// そうでないならnullを入れる
						ret.Add( null );
					}
				}
			}else{
				// Enemy parties read their indices with GetDivs(1) and look them up in
				// divisionD.enemy under the same bounds rule.
				List<int> divs = partyD.GetDivs( 1 );
				for( int i = 0; i < divs.Count; i++ ){
					if( DataSetDef.NONINDEX < divs[i] && divs[i] < divisionD.enemy.Count ){					// インデックスが不正でないならデータを取得
						ret.Add( divisionD.enemy[divs[i]] );
					}else{																						// そうでないならnullを入れる
						ret.Add( null );
					}
				}
			}
			return ret;
		}
		set{ _division = value; }
	}
	
	[IgnoreDataMember] public int gauge {
		get { return _gauge; }
		set { _gauge = value; }
	}
	
	[IgnoreDataMember] public int stock {
		get { return _stock; }
		set { _stock = value; }
	}
	
	[IgnoreDataMember] public SkillConfig.SkillDataControl skills {
		// Created on first read if missing, which covers the EnemyPartyDataSet constructor that
		// leaves it null.
		get{ return _skills = _skills ?? new SkillConfig.SkillDataControl(); }
		set{ _skills = value; }
	}
	
	[IgnoreDataMember] public BattleSkillWork work {
		// Same lazy creation as skills.
		get{ return _work = _work ?? new BattleSkillWork(); }
		set{ _work = value; }
	}

	
	// メソッド

	// クラス初期化用サブ関数
	private void Init(){
		// EnemyPartyDataSet固有保管スペース
		_EnemyPartyData = null;

		// JSONで保管するメンバー定義
		_index	= DataSetDef.NONINDEX;
		_id		= DataSetDef.NULL;
		_unique = DataSetDef.NULL;
		_division = DataSetDef.SetList<DivisionData>( _division, DataSetDef.PARTYDATA_DIVISION );
		// With its default stockVal of 0, this resets both gauge and stock to 0.
		SetGauge( 0 );

		_skills = new SkillConfig.SkillDataControl();										// 所持スキルの格納リストを生成

		// 保管はするが計算や取得はしないメンバー定義
		_work	= new BattleSkillWork();
	}
	
	// データクラスのポインタ参照をコピーする代入
	public void Set(PartyData dat){
		//	参照コピー：そのまま参照を共有する扱い	
		//	ディープコピー：クラスオブジェクトでの代入で、参照でつながらない、コピーインスタンス
		// EnemyPartyDataSet固有保管スペース
		_EnemyPartyData = dat.EnemyPartyData;

		// JSONで保管するメンバー定義
		_index			= dat.index;										// 参照先データベースの番号
		// Copied through the getters, so the source's defaulted or clamped values are what gets
		// copied.
		_id				= dat.id;											// 参照先ののデータベースの識別子のコピー
		_unique			= dat.unique;										// partyDataネーム
		// The source list comes from the division getter, so this copies the rebuilt lookup rather
		// than the source's _division field.
		_division		= DataSetDef.ListClassCopy<DivisionData>( dat.division );	// 所属部隊の参照リストのコピー
		
		_gauge			= dat.gauge;										// プレイヤーのゲージ
		_stock			= dat.stock;										// プレイヤーのストック数
		
		// Skills and work get new objects built from the source's, while EnemyPartyData above
		// stays a shared reference.
		_skills			= new SkillConfig.SkillDataControl( dat.skills );	// 習得スキルの参照ポインタ
		
		// 保管はするが計算や取得はしないメンバー定義
		_work			= new BattleSkillWork( dat.work ); 					// 戦闘中用データのコピー
		
	}


	// 所属する分隊が全滅したか判定する
	public bool	DEATH{
		// An empty list or one holding only null or unmarked divisions counts as wiped out and
		// returns true.
		get{
			bool state = true;
			for( int i = 0; i < division.Count; i++ ){								// 分隊の数でループ
				if( division[i] == null )continue;
				if( division[i].mark==true && division[i].DEATH == false ){			// マークする分隊が一つでも生きていたら、全滅してない判定でブレイク
					state = false;
					break;
				}
			}
			return state;
		}
	}

	//--------------------------------------
	// 再生ゲージに関するメソッド達
	//--------------------------------------
	// セットメソッド
	public void	SetGauge( int gaugeVal=0, int stockVal=0 ){
		// 0以上の値が入っていればゲージ値にセット
		_gauge	= gaugeVal  <= -1 ? _gauge : gaugeVal;
		// Any negative argument keeps the current value, so SetGauge(-1, 3) changes only the
		// stock.
		_stock	= stockVal  <= -1 ? _stock : stockVal;
	}
	
	// ゲージのスケール値を取得
	public float GetScale( int val ){
		// Converts raw points to a scale of 1000 per unit, e.g. 250 gives 0.25 and any value of 0
		// or below gives 0.
		return val <= 0 ? 0f : (float)val / 1000f;	// ゲージのプラスマイナスは倍率の正負でいうので0以下は0
	}
	public List<float> CalcGauge( int valStock, int valGauge ){
		// Folds stock into raw points, so CalcGauge(1, 200) passes 1200.
		return CalcGauge( valStock * 1000 + valGauge );																					// ★割合変更時は控えめに★
	}

	// ゲージ変化計算メソッド：必ずゲージ変動メソッド側で呼ぶこと
	public List<float>	CalcGauge( int valGauge ){														// 戻り値はスケール値で、ブレンディングの適用値をリスト化したもの、入力はパーセンテージ
		Debug.Log( "CalcGauge(int valGauge(" + valGauge + "))" );
		Debug.Log( "_stock(" + _stock + ")    _gauge(" + _gauge + ")" );
		List<float>	retList;

		// Element 0 is always the starting scale, so the list is never empty and the final read of
		// its last element is valid.
		List<float>res = new List<float>();
		//---ゲージの取得
		res.Add( GetScale(_gauge) );															// 現在のポイントのスケール値を取得(リストの使い方の性質で0番目が取得シーンと一致する)
		retList = res;																			// リスト保存

		Debug.Log( "gauge = " + retList[0] );
		//---ゲージの変動計算
		// ゲージが0以下の時減らす
		if( valGauge < DataSetDef.MIN_GAUGE ){													// #ゲージが0に戻った場合か、ゲージの変動値が減らす向きの場合#
			
			// マイナス量の処理　※この時点で 0 > valGauge	※0が限界値で以下前提の仕様です
			int tmpGauge = valGauge;
			//基本的に ストック量が減りゲージが増える方向のみ実行するコード	※ストックが0はじまる前提
			while( _gauge + tmpGauge < DataSetDef.MIN_GAUGE ){									// そのままゲージを加算してもマイナスになる場合、
				// ストックの現在値を超えないようにマイナスのストック値持たせる
				if( _stock <= DataSetDef.MIN_STOCK ){											// 0ストック状態でゲージが0より少なくなった場合は0ストック0ゲージが設定値
					// Stock cannot go below MIN_STOCK, so the remaining loss is dropped and both
					// values are pinned to their minimum.
					_stock	= DataSetDef.MIN_STOCK;
					_gauge	= DataSetDef.MIN_GAUGE;
					tmpGauge= DataSetDef.MIN_GAUGE;
					break;																		// ループ脱出
				}																				// ストック0はじまり仕様で、ストック値がそうでない場合は以下処理

				// Each step trades one stock for a full MAX_GAUGE of gauge and records 0 for the
				// emptied bar.
				_stock --;																		// ストックを1減らしてゲージを加算：※ストック0以下は掘り下げていかないようにちゃんと制限した
				tmpGauge	+=	DataSetDef.MAX_GAUGE;											// ゲージ満タン分追加で増やす
				retList.Add( 0 );																// ストックが減るのでブレンディング0
				Debug.Log( "gauge = 0f" );
			}
			
			// ゲージとストックに値が入ればセットして追加計算に備える
			if( _stock > DataSetDef.MIN_STOCK || _gauge > DataSetDef.MIN_GAUGE || tmpGauge > DataSetDef.MIN_GAUGE ){ 
				// tmpGauge is now the loss left after borrowing, applied to the current gauge.
				_gauge	+=	tmpGauge;
				retList.Add( GetScale(_gauge) );
			}
		
		}else{ // falseならゲージが0以上の時増やす	※valGauge >= 0	※※0以上のとき常に(0含む)
			//------初期段階
			//現在の状態	ゲージが最大以下	ストック数が最大値以下
			//実行内容	ゲージ値usesをそのまま加算	※0加算してても問題なのでまとめた
			if( _gauge < DataSetDef.MAX_GAUGE || _stock < DataSetDef.MAX_STOCK ){								// 初からストック最大かゲージ最大の場合はスルーしたいため
				// The addition is skipped only when gauge and stock both start at their maximum,
				// so the change is ignored in that case.
				_gauge	+=	valGauge;
			
				//------中段階
				//現在の状態	ゲージが最大値以上	※加算前の状態
				//実行内容	ストック数以下の間ループでストック数を加算してゲージ値を戻す
				if( _gauge >= DataSetDef.MAX_GAUGE ){													// 容量以上になったのでマックスを超えた分だけストックを加算する処理をするフラグ
					Debug.Log( "ゲージが最大値を超えているのでstockに加算" );
					//現在の状態	ストック数が最大未満でストック増加した
					//実行内容	同じ処理を繰り返す
					while( _gauge >= DataSetDef.MAX_GAUGE ){											// 100%以上の容量の度に加算するように
						// Each pass moves one full MAX_GAUGE into stock and records 1 for the
						// completed bar, until gauge drops below MAX_GAUGE or stock reaches
						// MAX_STOCK.
						Debug.Log( "_stock(" + _stock + ")    _gauge(" + _gauge + ")" );
						//------終段階
						//現在の状態	ストック数が最大	※ここでストック数を変化前に取得とる
						//実行内容	処理を抜ける
						if( _stock >= DataSetDef.MAX_STOCK ){											// ※この状態に次実行したらストックが増えるのでループを止める為に新規のif
							
							// When stock is full the surplus gauge is discarded and gauge is held
							// at MAX_GAUGE.
							_stock	= DataSetDef.MAX_STOCK;												// [重要]確実に値を入れておこう
							_gauge	= DataSetDef.MAX_GAUGE;
							break;
						}
						_stock	++;
						_gauge	-=	DataSetDef.MAX_GAUGE;
						retList.Add( 1 );																// ストック完了したから1の倍率を何回か入れる
						Debug.Log( "gauge = 1f" );
					}
				}
			}
			//------終段階２重複して残った分を調整する処理
			Debug.Log( "最終調整前    _stock(" + _stock + ")    _gauge(" + _gauge + ")" );
			
			// Caps a stock that was already above MAX_STOCK before this call.
			if( _stock > DataSetDef.MAX_STOCK ){																// ストック容量オーバー出来ない対策処理
				Debug.Log( "これ以上加算できないのでゲージ、ストックともに最大値" );
				_stock	=	DataSetDef.MAX_STOCK;															// どんな方法で入れても超えない対策処理をすればOK！
				_gauge	=	DataSetDef.MAX_GAUGE;
			}
			//------終段階
			// リストのスケール値を調整してリストに保管
			retList.Add( GetScale(_gauge) );
			// A final gauge of 0 after a carry is dropped, so the list ends on the last 1 instead.
			if( retList[retList.Count-1] == 0 )	retList.RemoveAt( retList.Count-1 );												// 最後のが0の場合は外す
		}

		Debug.Log( "gauge = " + retList[retList.Count-1] );
		return retList;
	}

	// プレイヤーが必殺技を実行可能かどうか判定するメソッド
	public bool CheckGauge( int point ){
		// Integer division counts only a full gauge as one extra stock, e.g. stock 1 with a
		// part-filled gauge gives 1, so point 2 returns false.
		return stock + gauge / DataSetDef.MAX_GAUGE < point ? false : true;
	}
}//class
}
