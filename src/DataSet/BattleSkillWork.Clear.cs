/*
 * Clamps a set of two-entry skill calculation slots when they are read, and resets battle work
 * state to zero between battle phases. Each CalcSE/CalcSF getter passes its backing list through
 * SetList with a size of 2, then clamps indexes 0 and 1 into fixed ranges and writes the clamped
 * values back, so a value stored by a setter is only corrected on the next read. The Clear methods
 * form a tree: Init and ClearWorkAll call group clears for status, party, the A series, the S
 * series and the pre/post battle values. Each leaf either calls Init on a status object or
 * reassigns a Calc field through SetInitialize with arguments (2, 0). Some leaves overlap, so one
 * field can be reset from several entry points; _CalcSC003, for example, is reset by ClearSC,
 * ClearBattleTurnEnd and ClearBattlePostAnther.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static DataSetDef;

namespace DataSet{
	public partial class BattleSkillWork : DataSetBase {

	#region 計算用変数

		/// <summary>
		/// Index 0 is held to 0..400 and index 1 to 0..999 on read; for example, a stored {550, -3}
		/// comes back as {400, 0}.
		/// </summary>
		[IgnoreDataMember] public List<int> CalcSE014{
			get{
				// The field keeps whatever list SetList returns, so the clamps below and every
				// later read work on that stored list; indexing [0] and [1] relies on SetList
				// giving at least two entries.
				_CalcSE014 = SetList<int>(_CalcSE014, 2);
				// Max runs first and Min second, so a negative value becomes 0 and anything above
				// the cap becomes the cap; the result is written into the field, not only
				// returned.
				_CalcSE014[0] = Mathf.Min(400, Mathf.Max(0,_CalcSE014[0]));
				_CalcSE014[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE014[1]));
				return _CalcSE014;
			}
			// The setter stores the list without checks, so the range limits only take effect at
			// the next get.
			set{ _CalcSE014 = value;}
		}
		/// <summary>
		/// Same pattern, with 0..1000 for the first entry and a narrow 0..99 for the second.
		/// </summary>
		[IgnoreDataMember] public List<int> CalcSE015{
			get{
				_CalcSE015 = SetList<int>(_CalcSE015, 2);
				_CalcSE015[0] = Mathf.Min(1000, Mathf.Max(0,_CalcSE015[0]));
				_CalcSE015[1] = Mathf.Min(99, Mathf.Max(0,_CalcSE015[1]));
				return _CalcSE015;
			}
			set{ _CalcSE015 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE016{
			get{
				_CalcSE016 = SetList<int>(_CalcSE016, 2);
				_CalcSE016[0] = Mathf.Min(400, Mathf.Max(0,_CalcSE016[0]));
				_CalcSE016[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE016[1]));
				return _CalcSE016;
			}
			set{ _CalcSE016 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE017{
			get{
				_CalcSE017 = SetList<int>(_CalcSE017, 2);
				_CalcSE017[0] = Mathf.Min(400, Mathf.Max(0,_CalcSE017[0]));
				_CalcSE017[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE017[1]));
				return _CalcSE017;
			}
			set{ _CalcSE017 = value;}
		}
		/// <summary>
		/// Index 0 allows up to 9999, the largest first-entry cap from CalcSE014 through CalcSE026.
		/// </summary>
		[IgnoreDataMember] public List<int> CalcSE018{
			get{
				_CalcSE018 = SetList<int>(_CalcSE018, 2);
				_CalcSE018[0] = Mathf.Min(9999, Mathf.Max(0,_CalcSE018[0]));
				_CalcSE018[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE018[1]));
				return _CalcSE018;
			}
			set{ _CalcSE018 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE019{
			get{
				_CalcSE019 = SetList<int>(_CalcSE019, 2);
				_CalcSE019[0] = Mathf.Min(2000, Mathf.Max(0,_CalcSE019[0]));
				_CalcSE019[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE019[1]));
				return _CalcSE019;
			}
			set{ _CalcSE019 = value;}
		}
		/// <summary>
		/// Here the first entry is capped at 99 while the second keeps 999, the reverse of
		/// CalcSE015's pair.
		/// </summary>
		[IgnoreDataMember] public List<int> CalcSE020{
			get{
				_CalcSE020 = SetList<int>(_CalcSE020, 2);
				_CalcSE020[0] = Mathf.Min(99, Mathf.Max(0,_CalcSE020[0]));
				_CalcSE020[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE020[1]));
				return _CalcSE020;
			}
			set{ _CalcSE020 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE021{
			get{
				_CalcSE021 = SetList<int>(_CalcSE021, 2);
				_CalcSE021[0] = Mathf.Min(999, Mathf.Max(0,_CalcSE021[0]));
				_CalcSE021[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE021[1]));
				return _CalcSE021;
			}
			set{ _CalcSE021 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE022{
			get{
				_CalcSE022 = SetList<int>(_CalcSE022, 2);
				_CalcSE022[0] = Mathf.Min(999, Mathf.Max(0,_CalcSE022[0]));
				// With an upper bound of 0, Min(0, Max(0, x)) yields 0 for every x, so index 1 of
				// this property reads 0 whatever was stored.
				_CalcSE022[1] = Mathf.Min(0, Mathf.Max(0,_CalcSE022[1]));
				return _CalcSE022;
			}
			set{ _CalcSE022 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE023{
			get{
				_CalcSE023 = SetList<int>(_CalcSE023, 2);
				_CalcSE023[0] = Mathf.Min(500, Mathf.Max(0,_CalcSE023[0]));
				_CalcSE023[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE023[1]));
				return _CalcSE023;
			}
			set{ _CalcSE023 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE024{
			get{
				_CalcSE024 = SetList<int>(_CalcSE024, 2);
				_CalcSE024[0] = Mathf.Min(500, Mathf.Max(0,_CalcSE024[0]));
				_CalcSE024[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE024[1]));
				return _CalcSE024;
			}
			set{ _CalcSE024 = value;}
		}
		// 回復効果
		[IgnoreDataMember] public List<int> CalcSE025{
			// CalcSE025 and CalcSE026 share the limits 0..1000 for index 0 and 0..999 for index 1.
			get{
				_CalcSE025 = SetList<int>(_CalcSE025, 2);
				_CalcSE025[0] = Mathf.Min(1000, Mathf.Max(0,_CalcSE025[0]));
				_CalcSE025[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE025[1]));
				return _CalcSE025;
			}
			set{ _CalcSE025 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE026{
			get{
				_CalcSE026 = SetList<int>(_CalcSE026, 2);
				_CalcSE026[0] = Mathf.Min(1000, Mathf.Max(0,_CalcSE026[0]));
				_CalcSE026[1] = Mathf.Min(999, Mathf.Max(0,_CalcSE026[1]));
				return _CalcSE026;
			}
			set{ _CalcSE026 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE027{
			get{
				_CalcSE027 = SetList<int>(_CalcSE027, 2);
				// Both entries are capped at 999999; this slot is also reset to zeros by
				// ClearBattlePostAnther.
				_CalcSE027[0] = Mathf.Min(999999, Mathf.Max(0,_CalcSE027[0]));
				_CalcSE027[1] = Mathf.Min(999999, Mathf.Max(0,_CalcSE027[1]));
				return _CalcSE027;
			}
			set{ _CalcSE027 = value;}
		}
		/// <summary>
		/// From CalcSE028 through CalcSE033 the limits are 0..999999 for index 0 and 0..99 for
		/// index 1.
		/// </summary>
		[IgnoreDataMember] public List<int> CalcSE028{
			get{
				_CalcSE028 = SetList<int>(_CalcSE028, 2);
				_CalcSE028[0] = Mathf.Min(999999, Mathf.Max(0,_CalcSE028[0]));
				_CalcSE028[1] = Mathf.Min(99, Mathf.Max(0,_CalcSE028[1]));
				return _CalcSE028;
			}
			set{ _CalcSE028 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE029{
			get{
				_CalcSE029 = SetList<int>(_CalcSE029, 2);
				_CalcSE029[0] = Mathf.Min(999999, Mathf.Max(0,_CalcSE029[0]));
				_CalcSE029[1] = Mathf.Min(99, Mathf.Max(0,_CalcSE029[1]));
				return _CalcSE029;
			}
			set{ _CalcSE029 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE030{
			get{
				_CalcSE030 = SetList<int>(_CalcSE030, 2);
				_CalcSE030[0] = Mathf.Min(999999, Mathf.Max(0,_CalcSE030[0]));
				_CalcSE030[1] = Mathf.Min(99, Mathf.Max(0,_CalcSE030[1]));
				return _CalcSE030;
			}
			set{ _CalcSE030 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE031{
			get{
				_CalcSE031 = SetList<int>(_CalcSE031, 2);
				_CalcSE031[0] = Mathf.Min(999999, Mathf.Max(0,_CalcSE031[0]));
				_CalcSE031[1] = Mathf.Min(99, Mathf.Max(0,_CalcSE031[1]));
				return _CalcSE031;
			}
			set{ _CalcSE031 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE032{
			get{
				_CalcSE032 = SetList<int>(_CalcSE032, 2);
				_CalcSE032[0] = Mathf.Min(999999, Mathf.Max(0,_CalcSE032[0]));
				_CalcSE032[1] = Mathf.Min(99, Mathf.Max(0,_CalcSE032[1]));
				return _CalcSE032;
			}
			set{ _CalcSE032 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE033{
			get{
				_CalcSE033 = SetList<int>(_CalcSE033, 2);
				_CalcSE033[0] = Mathf.Min(999999, Mathf.Max(0,_CalcSE033[0]));
				_CalcSE033[1] = Mathf.Min(99, Mathf.Max(0,_CalcSE033[1]));
				return _CalcSE033;
			}
			set{ _CalcSE033 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSE034{
			get{
				_CalcSE034 = SetList<int>(_CalcSE034, 2);
				// Index 0 allows 0..30, and index 1 is pinned to 0 by its zero upper bound.
				_CalcSE034[0] = Mathf.Min(30, Mathf.Max(0,_CalcSE034[0]));
				_CalcSE034[1] = Mathf.Min(0, Mathf.Max(0,_CalcSE034[1]));
				return _CalcSE034;
			}
			set{ _CalcSE034 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSF001{
			get{
				_CalcSF001 = SetList<int>(_CalcSF001, 2);
				// Both bounds are 0 for both entries, so CalcSF001, and CalcSF002 below, read as
				// {0, 0} after any get.
				_CalcSF001[0] = Mathf.Min(0, Mathf.Max(0,_CalcSF001[0]));
				_CalcSF001[1] = Mathf.Min(0, Mathf.Max(0,_CalcSF001[1]));
				return _CalcSF001;
			}
			set{ _CalcSF001 = value;}
		}
		[IgnoreDataMember] public List<int> CalcSF002{
			get{
				_CalcSF002 = SetList<int>(_CalcSF002, 2);
				_CalcSF002[0] = Mathf.Min(0, Mathf.Max(0,_CalcSF002[0]));
				_CalcSF002[1] = Mathf.Min(0, Mathf.Max(0,_CalcSF002[1]));
				return _CalcSF002;
			}
			set{ _CalcSF002 = value;}
		}
		/// <summary>
		/// Unlike the list properties, this flag is a plain pass-through, with no normalization on
		/// get or set.
		/// </summary>
		[IgnoreDataMember] public bool turnEndSkillCheck {
			get
			{
				return _turnEndSkillCheck;
			}
			set
			{
				_turnEndSkillCheck = value;
			}
		}
	#endregion

		#region "Public function"
		// ※新しくIninするなら、下記のClear関数系に書くこと

		public void Init() {
			// Only status-type state is cleared here; the Calc slot groups need ClearWorkAll.
			ClearStatus();			//　ステータス　係数・属性
			ClearStatusActive();	//　ステータス　強化・弱体
			ClearStatusParty();		//　他プレイヤー中心。　属性はキャラから
		}
		// 計算前に処理するプロパティの初期化
		public void InitCalcWork() {
			// 今のところ対象なし
		}
		// バトルスキル計算用データの初期化
		public void ClearWorkAll(){
			// Clears the A and S series Calc groups and the pre and post battle damage and
			// recovery pairs, but none of the status objects, so Init and ClearWorkAll reset
			// separate state.
			ClearASeries();
			ClearSSeries();
			ClearBattlePre();		//自ターン攻撃前
			ClearBattlePost1();		//比較対象に攻撃
			ClearBattlePost2();		//相手ターン攻撃後（ターン終了時？）
		}
		// 攻撃時初期化
		public void BattleDamagesInit() {
			// Both values are assigned from the same local 0, so absorption and damage start each
			// attack at the same value.
			int val = 0;
			Absorption = val;
			BattleDamages = val;
		}
		// ステータス系のクリア
		public void ClearStatus() {
			ClearStatusCoeff();
			ClearStatusCoeffAC();
			ClearAttribute();
		}
		public void ClearStatusActive() {
			ClearStatusBuff();
			ClearStatusDebuff();
		}
		public void ClearStatusParty() {
			ClearStatusCoeffParty();
		}
		// パーティメンバーの加算値の初期化
		public void ClearStatusPartyActive() {
			// Init only reaches ClearStatusCoeffParty, so party buff and debuff values are kept
			// until this method is called.
			ClearStatusBuffParty();
			ClearStatusDebuffParty();
		}
		// バトル開始前に初期化する計算係数
		public void ClearStatusCoeff() {
			statusCoeff.Init();
		}
		public void ClearStatusCoeffAC() {
			statusCoeffAC.Init();
			statusCoeffAC2.Init();
		}
		public void ClearAttribute() {
			// Both attribute fields are reassigned from SetInitialize with UNITDATASET_ATTRIBUTE
			// and 0, the same call form the Calc slots use with 2 and 0.
			_attribute1 = SetInitialize<int>(UNITDATASET_ATTRIBUTE, 0);
			_attribute2 = SetInitialize<int>(UNITDATASET_ATTRIBUTE, 0);
		}
		// バトル開始前に初期化するバフ値
		public void ClearStatusBuff() {
			statusBuff.Init();
		}
		// バトル開始前に初期化するデバフ値
		public void ClearStatusDebuff() {
			statusDebuff.Init();
		}
		// バトル開始前に初期化するパーティメンバー計算係数
		public void ClearStatusCoeffParty() {
			statusCoeffParty.Init();
		}
		// バトル開始前に初期化するパーティメンバーバフ値
		public void ClearStatusBuffParty() {
			statusBuffParty.Init();
		}
		// バトル開始前に初期化するパーティメンバーデバフ値
		public void ClearStatusDebuffParty() {
			statusDebuffParty.Init();
		}
		// ダメージ、回復などの率数値
		public void ClearStatusRate(){
			// Neither Init nor ClearWorkAll calls this, so rate values are kept through both and
			// need this explicit call.
			statusRate.Init();
		}
		public void ClearSC062() {
			// _CalcSC062 is reset only here, because ClearSC goes from SC061 straight to SC063;
			// running the S series clear leaves this slot as it was.
			_CalcSC062 = SetInitialize<int>(2,0);
		}
	/* ここで作成したものは、GOBScriptExecuteにも追加する */
		// Aから始まる計算用変数
		public void ClearASeries() {
			// AA, AB, AC, AD and AG are cleared in that order; ClearBattleInit reuses the AB, AC
			// and AG subset.
			ClearAA();
			ClearAB();
			ClearAC();
			ClearAD();
			ClearAG();
		}
		// Sから始まる計算用変数
		public void ClearSSeries() {
			// SA, SB, SC, SE and SF in that order; the SC step does not include _CalcSC062.
			ClearSA();
			ClearSB();
			ClearSC();
			ClearSE();
			ClearSF();
		}

		/// <summary>
		/// A narrower reset than ClearASeries: the AA and AD slots keep their values through this
		/// call.
		/// </summary>
		public void ClearBattleInit() {
			ClearAB();
			ClearAC();
			ClearAG();
		}
		// ターン終了時に利用する内部計算変数をクリア
		public void ClearBattleTurnEnd() {
			// Four of these five slots (SC003, SC004, SC021, SE001) are also cleared by
			// ClearBattlePostAnther, which clears SE002 and SE027 where this method clears SE003.
			_CalcSC003 = SetInitialize<int>(2, 0);
			_CalcSC004 = SetInitialize<int>(2, 0);
			_CalcSC021 = SetInitialize<int>(2, 0);
			_CalcSE001 = SetInitialize<int>(2, 0);
			_CalcSE003 = SetInitialize<int>(2, 0);
		}
		public void ClearBattlePre(){
			// The pre-attack damage and recovery pairs are zeroed together with the SC026 flag, so
			// a flag set in one pre-attack phase does not carry into the next.
			_preDamage = SetInitialize<int>(2, 0);
			_preRecovery = SetInitialize<int>(2, 0);
			_flgSC026 = false;
		}
		public void ClearBattlePost1(){
			// Post1 and Post2 are separate pairs, so clearing one phase leaves the other's damage
			// and recovery values untouched.
			_postDamage1 = SetInitialize<int>(2, 0);
			_postRecovery1 = SetInitialize<int>(2, 0);
		}
		public void ClearBattlePost2(){
			_postDamage2 = SetInitialize<int> (2, 0);
			_postRecovery2 = SetInitialize<int> (2, 0);
		}
		public void ClearBattlePostAnther(){
			// Overlaps ClearBattleTurnEnd; calling both just resets the shared slots twice.
			_CalcSC003 = SetInitialize<int>(2, 0);
			_CalcSC004 = SetInitialize<int>(2, 0);
			_CalcSC021 = SetInitialize<int>(2, 0);
			_CalcSE001 = SetInitialize<int>(2, 0);
			_CalcSE002 = SetInitialize<int>(2, 0);
			_CalcSE027 = SetInitialize<int>(2, 0);
		}
		// ↓↓↓CalcAから始まる計算用変数初期化群↓↓↓↓↓↓↓↓↓↓↓↓↓
		#region "Aから始まる計算用変数、初期化群"
		public void ClearAA(){
			// Every Calc slot in these groups is reassigned with SetInitialize<int>(2, 0), the
			// same size 2 that the CalcSE getters pass to SetList.
			_CalcAA001 = SetInitialize<int>(2, 0);
			_CalcAA002 = SetInitialize<int>(2, 0);
			_CalcAA003 = SetInitialize<int>(2, 0);
			_CalcAA004 = SetInitialize<int>(2, 0);
		}
		/// <summary>
		/// AB001 through AB017; this group is also cleared by ClearBattleInit.
		/// </summary>
		public void ClearAB(){
			_CalcAB001 = SetInitialize<int>(2, 0);
			_CalcAB002 = SetInitialize<int>(2, 0);
			_CalcAB003 = SetInitialize<int>(2, 0);
			_CalcAB004 = SetInitialize<int>(2, 0);
			_CalcAB005 = SetInitialize<int>(2, 0);
			_CalcAB006 = SetInitialize<int>(2, 0);
			_CalcAB007 = SetInitialize<int>(2, 0);
			_CalcAB008 = SetInitialize<int>(2, 0);
			_CalcAB009 = SetInitialize<int>(2, 0);
			_CalcAB010 = SetInitialize<int>(2, 0);
			_CalcAB011 = SetInitialize<int>(2, 0);
			_CalcAB012 = SetInitialize<int>(2, 0);
			_CalcAB013 = SetInitialize<int>(2, 0);
			_CalcAB014 = SetInitialize<int>(2, 0);
			_CalcAB015 = SetInitialize<int>(2, 0);
			_CalcAB016 = SetInitialize<int>(2, 0);
			_CalcAB017 = SetInitialize<int>(2, 0);
		}
		/// <summary>
		/// AC001 through AC050, all with the same (2, 0) arguments; this group is also cleared by
		/// ClearBattleInit.
		/// </summary>
		public void ClearAC(){
			_CalcAC001 = SetInitialize<int>(2, 0);
			_CalcAC002 = SetInitialize<int>(2, 0);
			_CalcAC003 = SetInitialize<int>(2, 0);
			_CalcAC004 = SetInitialize<int>(2, 0);
			_CalcAC005 = SetInitialize<int>(2, 0);
			_CalcAC006 = SetInitialize<int>(2, 0);
			_CalcAC007 = SetInitialize<int>(2, 0);
			_CalcAC008 = SetInitialize<int>(2, 0);
			_CalcAC009 = SetInitialize<int>(2, 0);
			_CalcAC010 = SetInitialize<int>(2, 0);
			_CalcAC011 = SetInitialize<int>(2, 0);
			_CalcAC012 = SetInitialize<int>(2, 0);
			_CalcAC013 = SetInitialize<int>(2, 0);
			_CalcAC014 = SetInitialize<int>(2, 0);
			_CalcAC015 = SetInitialize<int>(2, 0);
			_CalcAC016 = SetInitialize<int>(2, 0);
			_CalcAC017 = SetInitialize<int>(2, 0);
			_CalcAC018 = SetInitialize<int>(2, 0);
			_CalcAC019 = SetInitialize<int>(2, 0);
			_CalcAC020 = SetInitialize<int>(2, 0);
			_CalcAC021 = SetInitialize<int>(2, 0);
			_CalcAC022 = SetInitialize<int>(2, 0);
			_CalcAC023 = SetInitialize<int>(2, 0);
			_CalcAC024 = SetInitialize<int>(2, 0);
			_CalcAC025 = SetInitialize<int>(2, 0);
			_CalcAC026 = SetInitialize<int>(2, 0);
			_CalcAC027 = SetInitialize<int>(2, 0);
			_CalcAC028 = SetInitialize<int>(2, 0);
			_CalcAC029 = SetInitialize<int>(2, 0);
			_CalcAC030 = SetInitialize<int>(2, 0);
			_CalcAC031 = SetInitialize<int>(2, 0);
			_CalcAC032 = SetInitialize<int>(2, 0);
			_CalcAC033 = SetInitialize<int>(2, 0);
			_CalcAC034 = SetInitialize<int>(2, 0);
			_CalcAC035 = SetInitialize<int>(2, 0);
			_CalcAC036 = SetInitialize<int>(2, 0);
			_CalcAC037 = SetInitialize<int>(2, 0);
			_CalcAC038 = SetInitialize<int>(2, 0);
			_CalcAC039 = SetInitialize<int>(2, 0);
			_CalcAC040 = SetInitialize<int>(2, 0);
			_CalcAC041 = SetInitialize<int>(2, 0);
			_CalcAC042 = SetInitialize<int>(2, 0);
			_CalcAC043 = SetInitialize<int>(2, 0);
			_CalcAC044 = SetInitialize<int>(2, 0);
			_CalcAC045 = SetInitialize<int>(2, 0);
			_CalcAC046 = SetInitialize<int>(2, 0);
			_CalcAC047 = SetInitialize<int>(2, 0);
			_CalcAC048 = SetInitialize<int>(2, 0);
			_CalcAC049 = SetInitialize<int>(2, 0);
			_CalcAC050 = SetInitialize<int>(2, 0);
		}
		/// <summary>
		/// Of the methods here, only ClearASeries calls this; ClearBattleInit leaves the AD slots
		/// set.
		/// </summary>
		public void ClearAD(){
			_CalcAD001 = SetInitialize<int>(2, 0);
			_CalcAD002 = SetInitialize<int>(2, 0);
			_CalcAD003 = SetInitialize<int>(2, 0);
			_CalcAD004 = SetInitialize<int>(2, 0);
			_CalcAD005 = SetInitialize<int>(2, 0);
			_CalcAD006 = SetInitialize<int>(2, 0);
			_CalcAD007 = SetInitialize<int>(2, 0);
			_CalcAD008 = SetInitialize<int>(2, 0);
			_CalcAD009 = SetInitialize<int>(2, 0);
			_CalcAD010 = SetInitialize<int>(2, 0);
			_CalcAD011 = SetInitialize<int>(2, 0);
			_CalcAD012 = SetInitialize<int>(2, 0);
		}
		/// <summary>
		/// The AG slots are cleared by both ClearASeries and ClearBattleInit.
		/// </summary>
		public void ClearAG(){
			_CalcAG001 = SetInitialize<int>(2, 0);
			_CalcAG002 = SetInitialize<int>(2, 0);
			_CalcAG003 = SetInitialize<int>(2, 0);
		}
		#endregion "Aから始まる計算用変数、初期化群"
		// ↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑
		// ↓↓↓CalcSから始まる計算用変数初期化群↓↓↓↓↓↓↓↓↓↓↓↓↓
		#region "Sから始まる計算用変数、初期化群"
		public void ClearSA(){
			// SA001 through SA024, cleared through ClearSSeries.
			_CalcSA001 = SetInitialize<int>(2, 0);
			_CalcSA002 = SetInitialize<int>(2, 0);
			_CalcSA003 = SetInitialize<int>(2, 0);
			_CalcSA004 = SetInitialize<int>(2, 0);
			_CalcSA005 = SetInitialize<int>(2, 0);
			_CalcSA006 = SetInitialize<int>(2, 0);
			_CalcSA007 = SetInitialize<int>(2, 0);
			_CalcSA008 = SetInitialize<int>(2, 0);
			_CalcSA009 = SetInitialize<int>(2, 0);
			_CalcSA010 = SetInitialize<int>(2, 0);
			_CalcSA011 = SetInitialize<int>(2, 0);
			_CalcSA012 = SetInitialize<int>(2, 0);
			_CalcSA013 = SetInitialize<int>(2, 0);
			_CalcSA014 = SetInitialize<int>(2, 0);
			_CalcSA015 = SetInitialize<int>(2, 0);
			_CalcSA016 = SetInitialize<int>(2, 0);
			_CalcSA017 = SetInitialize<int>(2, 0);
			_CalcSA018 = SetInitialize<int>(2, 0);
			_CalcSA019 = SetInitialize<int>(2, 0);
			_CalcSA020 = SetInitialize<int>(2, 0);
			_CalcSA021 = SetInitialize<int>(2, 0);
			_CalcSA022 = SetInitialize<int>(2, 0);
			_CalcSA023 = SetInitialize<int>(2, 0);
			_CalcSA024 = SetInitialize<int>(2, 0);
		}
		public void ClearSB(){
			// SB001 through SB006, cleared through ClearSSeries.
			_CalcSB001 = SetInitialize<int>(2, 0);
			_CalcSB002 = SetInitialize<int>(2, 0);
			_CalcSB003 = SetInitialize<int>(2, 0);
			_CalcSB004 = SetInitialize<int>(2, 0);
			_CalcSB005 = SetInitialize<int>(2, 0);
			_CalcSB006 = SetInitialize<int>(2, 0);
		}
		public void ClearSC(){
			// Runs SC001 through SC061 and then SC063; SC003, SC004 and SC021 are also reset by
			// the turn-end and post-attack clears.
			_CalcSC001 = SetInitialize<int>(2, 0);
			_CalcSC002 = SetInitialize<int>(2, 0);
			_CalcSC003 = SetInitialize<int>(2, 0);
			_CalcSC004 = SetInitialize<int>(2, 0);
			_CalcSC005 = SetInitialize<int>(2, 0);
			_CalcSC006 = SetInitialize<int>(2, 0);
			_CalcSC007 = SetInitialize<int>(2, 0);
			_CalcSC008 = SetInitialize<int>(2, 0);
			_CalcSC009 = SetInitialize<int>(2, 0);
			_CalcSC010 = SetInitialize<int>(2, 0);
			_CalcSC011 = SetInitialize<int>(2, 0);
			_CalcSC012 = SetInitialize<int>(2, 0);
			_CalcSC013 = SetInitialize<int>(2, 0);
			_CalcSC014 = SetInitialize<int>(2, 0);
			_CalcSC015 = SetInitialize<int>(2, 0);
			_CalcSC016 = SetInitialize<int>(2, 0);
			_CalcSC017 = SetInitialize<int>(2, 0);
			_CalcSC018 = SetInitialize<int>(2, 0);
			_CalcSC019 = SetInitialize<int>(2, 0);
			_CalcSC020 = SetInitialize<int>(2, 0);
			_CalcSC021 = SetInitialize<int>(2, 0);
			_CalcSC022 = SetInitialize<int>(2, 0);
			_CalcSC023 = SetInitialize<int>(2, 0);
			_CalcSC024 = SetInitialize<int>(2, 0);
			_CalcSC025 = SetInitialize<int>(2, 0);
			_CalcSC026 = SetInitialize<int>(2, 0);
			_CalcSC027 = SetInitialize<int>(2, 0);
			_CalcSC028 = SetInitialize<int>(2, 0);
			_CalcSC029 = SetInitialize<int>(2, 0);
			_CalcSC030 = SetInitialize<int>(2, 0);
			_CalcSC031 = SetInitialize<int>(2, 0);
			_CalcSC032 = SetInitialize<int>(2, 0);
			_CalcSC033 = SetInitialize<int>(2, 0);
			_CalcSC034 = SetInitialize<int>(2, 0);
			_CalcSC035 = SetInitialize<int>(2, 0);
			_CalcSC036 = SetInitialize<int>(2, 0);
			_CalcSC037 = SetInitialize<int>(2, 0);
			_CalcSC038 = SetInitialize<int>(2, 0);
			_CalcSC039 = SetInitialize<int>(2, 0);
			_CalcSC040 = SetInitialize<int>(2, 0);
			_CalcSC041 = SetInitialize<int>(2, 0);
			_CalcSC042 = SetInitialize<int>(2, 0);
			_CalcSC043 = SetInitialize<int>(2, 0);
			_CalcSC044 = SetInitialize<int>(2, 0);
			_CalcSC045 = SetInitialize<int>(2, 0);
			_CalcSC046 = SetInitialize<int>(2, 0);
			_CalcSC047 = SetInitialize<int>(2, 0);
			_CalcSC048 = SetInitialize<int>(2, 0);
			_CalcSC049 = SetInitialize<int>(2, 0);
			_CalcSC050 = SetInitialize<int>(2, 0);
			_CalcSC051 = SetInitialize<int>(2, 0);
			_CalcSC052 = SetInitialize<int>(2, 0);
			_CalcSC053 = SetInitialize<int>(2, 0);
			_CalcSC054 = SetInitialize<int>(2, 0);
			_CalcSC055 = SetInitialize<int>(2, 0);
			_CalcSC056 = SetInitialize<int>(2, 0);
			_CalcSC057 = SetInitialize<int>(2, 0);
			_CalcSC058 = SetInitialize<int>(2, 0);
			_CalcSC059 = SetInitialize<int>(2, 0);
			_CalcSC060 = SetInitialize<int>(2, 0);
			_CalcSC061 = SetInitialize<int>(2, 0);
			// SC062 is left out of this list; ClearSC062 resets it on its own.
			_CalcSC063 = SetInitialize<int>(2, 0);
		}
		#endregion "Sから始まる計算用変数、初期化群"
		// ↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑↑

		#endregion
	}
}
