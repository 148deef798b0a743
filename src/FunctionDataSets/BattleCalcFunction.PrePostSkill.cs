/*
 * Applies skill effects that happen around a battle exchange between parties and their divisions.
 * ExecCalcBattlePreSkill and ExecCalcBattleSuicideSkill gather skills from the attacking party and
 * from every unit of each battle member. ExecCalcBattlePreSkillProc then filters those skills by
 * check flags, and for each one that passes, SkillProcPreDamage adds damage into preDamage of the
 * lead unit of every live defending division. ExecCalcBattlePostProc turns a list of effect IDs
 * into recovery and ongoing damage totals in the lead unit's postRecovery2 and postDamage2.
 * SkillProcPostDamage and SkillProcSuicideDamage compute single-target hits through CalcDamageAtk,
 * CalcDamageDef and CalcDamage, and each hit stores a new BTLCommand in the attacking unit's
 * work.com, replacing the one held there. CleaClearFlgCountDecrFlg calls ClearFlgCountDec on every
 * skill of every present unit in a party.
 */
using System.Linq;
using Coffee.UIParticleExtensions;
using DataSet;
using DataSetUtil;
using System.Collections.Generic;
using SkillConfig;
using JSONExtLib;
using DG.Tweening;
using UnityEngine;
using EffectConfig;

namespace FunctionDataSets
{
  /// <summary>
  /// 戦闘計算ファンクションクラス
  /// </summary>
  public partial class BattleCalcFunction:FunctionDataSetBase
  {
    /// <summary>
    /// 上書供給実処理
    /// </summary>
    /// <param name="pd">パーティーデータ</param>
    /// <param name="dd">部隊データ</param>
    /// <param name="idlst">上書供給ＩＤリスト</param>
    void ExecCalcBattlePostProc( PartyData pd, DivisionData dd, List<string> idlst )
    {
      Debug.Log( "ExecCalcBattlePostProc(" +
                 "pd = " + ((pd == null)? "null":pd.unique) +
                 ", dd = " + ((dd == null)? "null":dd.unique) +
                 ", idlst" + ((idlst == null || idlst.Count <= 0)? " null":string.Join( ", idlst", idlst.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()))
               );
      // These flags make AC050 and SE027 apply at most once per call, even if their ID appears
      // several times in idlst. Every other ID adds again on each repeat.
      bool fAC050 = false;
      bool fSE027 = false;
      
      int limit;
      int damage;

      // Units whose AC020, AC021 and AC050 values are summed: the lead unit, the units GetCrest
      // returns, and the unit in the equip slot when that slot is filled. SC003, SC004, SE001,
      // SE003 and SE027 read only the lead unit.
      List<UnitData> buflst = new List<UnitData>();
      
      buflst.Add( dd.units[0] );
      
      buflst.AddRange( _funcDS.divisionDataF.GetCrest( dd ) );
      
      if( dd.units[DataSetDef.MAX_DIVISIONDATACONTROL_EQUIP] != null )
      {
        buflst.Add( dd.units[DataSetDef.MAX_DIVISIONDATACONTROL_EQUIP] );
      }

      foreach( string id in idlst )
      {
        switch( id )
        {
          // Healing accumulates into postRecovery2[0] and charging into postRecovery2[1]. The
          // party value is added to the buflst sum, so a party value of 10 with unit values 5, 3
          // and 0 raises the total by 18.
          case "AC020":
            // 回復
            dd.units[0].work.postRecovery2[0] += pd.work.CalcAC020[0] + buflst.Sum(a => a.work.CalcAC020[0]);
            Debug.Log( "AC020（治癒）  pd.work.CalcAC020[0](" + pd.work.CalcAC020[0] + ") + dd.units[0].work.CalcAC020[0](" + dd.units[0].work.CalcAC020[0] + ") = dd.units[0].work.postRecovery[0](" + dd.units[0].work.postRecovery2[0] + ")" );
            break;
          
          case "SC003":
            // 治癒
            dd.units[0].work.postRecovery2[0] += pd.work.CalcSC003[0] + dd.units[0].work.CalcSC003[0];
            Debug.Log( "SC003（治癒）  pd.work.CalcSC003[0](" + pd.work.CalcSC003[0] + ") + dd.units[0].work.CalcSC003[0](" + dd.units[0].work.CalcSC003[0] + ") = dd.units[0].work.postRecovery[0](" + dd.units[0].work.postRecovery2[0] + ")" );
            break;

          case "AC021":
            // 充填
            dd.units[0].work.postRecovery2[1] += pd.work.CalcAC021[0] + buflst.Sum(a => a.work.CalcAC021[0]);
            Debug.Log( "AC021（充填）  pd.work.CalcAC021[0](" + pd.work.CalcAC021[0] + ") + dd.units[0].work.CalcAC021[0](" + dd.units[0].work.CalcAC021[0] + ") = dd.units[0].work.postRecovery[1](" + dd.units[0].work.postRecovery2[1] + ")" );
            break;
          
          case "SC004":
            // 充足
            dd.units[0].work.postRecovery2[1] += pd.work.CalcSC004[0] + dd.units[0].work.CalcSC004[0];
            Debug.Log( "SC004（充填）  pd.work.CalcSC004[0](" + pd.work.CalcSC004[0] + ") + dd.units[0].work.CalcSC004[0](" + dd.units[0].work.CalcSC004[0] + ") = dd.units[0].work.postRecovery[1](" + dd.units[0].work.postRecovery2[1] + ")" );
            break;
          
          case "SC021":
            // 補給車
            // 回復
            // 上記に含む
            break;
          
          case "SE001":
            // 燃焼
            limit = pd.work.CalcSE001[0] + dd.units[0].work.CalcSE001[0];
            // Burn damage is a tenth of current HP, truncated by integer division, and is capped
            // at the combined party and unit limit. For example, hp.now 1234 gives 123, and a
            // limit of 100 means only 100 is added.
            damage = dd.hp.now / 10;
            dd.units[0].work.postDamage2[0] += ( damage >= limit )? limit:damage;
            Debug.Log( "SE001（燃焼）  limit = " + limit + "    damage = " + damage );
            break;

          case "SE003":
            // 毒気
            limit = pd.work.CalcSE003[0] + dd.units[0].work.CalcSE003[0];
            // Poison uses a twentieth of maximum HP and is capped the same way. For example,
            // hp.max 3000 gives 150, and a limit of 200 leaves 150.
            damage = dd.hp.max / 20;
            dd.units[0].work.postDamage2[0] += ( damage >= limit )? limit:damage;
            Debug.Log( "SE003（毒気）  limit = " + limit + "    damage = " + damage );
            break;
          
          case "AC050":
            // Damage
            Debug.Log( "AC050（継続被害）" );
            if( fAC050 == false )
            {
              Debug.Log( "dd.units[0].work.postDamage2[0] = " + dd.units[0].work.postDamage2[0] );
              Debug.Log( "dd.units[0].work.CalcAC050[0] = " + dd.units[0].work.CalcAC050[0] );
              Debug.Log( "dd.units[0].work.CalcAC050[1] = " + dd.units[0].work.CalcAC050[1] );
              // Both the cap and the rate are summed over buflst, and the rate counts tenths of a
              // percent. A summed rate of 25 against hp.max 5000 gives 5000 times 0.025 = 125, the
              // int cast truncates any fraction, and a summed cap of 100 cuts the result to 100.
              limit = buflst.Sum(a => a.work.CalcAC050[1]);
              DOUBLE bufd = buflst.Sum(a => a.work.CalcAC050[0]);
              bufd /= 1000.0;  // 0.1% = 0.001
              damage = (int)(double)((DOUBLE)dd.hp.max * bufd);
              dd.units[0].work.postDamage2[0] += ( damage >= limit )? limit:damage;
              fAC050 = true;
              Debug.Log( "dd.units[0].work.postDamage2[0] = " + dd.units[0].work.postDamage2[0] );
            }
            break;
          
          case "SE027":
            // Damage
            Debug.Log( "SE027（継続被害）" );
            if( fSE027 == false )
            {
              Debug.Log( "dd.units[0].work.postDamage2[0] = " + dd.units[0].work.postDamage2[0] );
              Debug.Log( "dd.units[0].work.CalcSE027[0] = " + dd.units[0].work.CalcSE027[0] );
              Debug.Log( "dd.units[0].work.CalcSE027[1] = " + dd.units[0].work.CalcSE027[1] );
              // Same formula as AC050, except that both the cap and the rate come from the lead
              // unit alone.
              limit = dd.units[0].work.CalcSE027[1];
              DOUBLE bufd = dd.units[0].work.CalcSE027[0];
              bufd /= 1000.0;  // 0.1% = 0.001
              damage = (int)(double)((DOUBLE)dd.hp.max * bufd);
              dd.units[0].work.postDamage2[0] += ( damage >= limit )? limit:damage;
              fSE027 = true;
              Debug.Log( "dd.units[0].work.postDamage2[0] = " + dd.units[0].work.postDamage2[0] );
            }
            break;
        }
      }
    }

    /// <summary>
    /// 追討打ダメージ処理
    /// </summary>
    /// <param name="pd">パーティーデータ</param>
    /// <param name="dd">部隊データ</param>
    /// <param name="sb">スキルベースデータ</param>
    /// <param name="sid">アクティブスキルＩＤ</param>
    void SkillProcPostDamage( PartyData pd, DivisionData dd, SkillBase sb, string sid )
    {
      Debug.Log( "SkillProcPostDamage()" +
                 "    pd = " + pd +
                 "    dd = " + dd.unique +
                 "    sb = " + sb.id + "(" + sb.name + ")" +
                 "    sid = " + sid
                );
      // A dead division takes no follow-up damage; only the log line runs.
      if( dd.DEATH == false )
      {
        // スキル提供者による戦闘計算データ作成
        UnitData atk = sb.CheckFrom();
        Debug.Log( "追討打スキル提供者（スキル提供者のパラメータで攻撃）" + "    " + atk.unique );
        Debug.Log( "追討打スキルpower = " + sb.power );
        // The skill data comes from the saved active skill whose ID is sid. The attacking
        // parameters come from the unit that CheckFrom returns for sb.
        ActiveSkillData asd = UserDataSet.Save.activeSkill.skills.Find( a => a.datas.id == sid );  // 配列からＩＤで検索
        Debug.Log( "asd" + "    " + asd.index + "    " + asd.datas.id );
        SkillData sd = asd.datas.effect.Find( a => a.id == "SA001" );  // 配列からＩＤで検索
        // The command targets dd alone and is stored in the attacker's work.com, replacing any
        // command held there. Each step below reads it through slot 0 and target index 0.
        atk.work.com = new BattleSkillWork.BTLCommand( atk.DIVISION, null, dd, asd, 1 );
        atk.work.com.SetDefData( 0, new List<DivisionData>() { dd } );
        // Steps run in this order: resistance check, marking the target entry as hit,
        // CalcDamageAtk, CalcDamageDef, and finally CalcDamage with the skill's power.
        CheckResistAtrribute( atk.work.com, 0, 0 );
        atk.work.com.defDataList[0].defData[0].hit = true;
        CalcDamageAtk( atk.work.com, 0, 0, 0 );
        CalcDamageDef( atk.work.com, 0, 0 );
        // Only the first element of CalcDamage's result is used. It is added to postDamage1[0]
        // rather than taken from HP here.
        dd.units[0].work.postDamage1[0] += CalcDamage( atk.work.com, 0, 0, false, sb.power, 0 )[0];  // ダメージ
        Debug.Log( "SkillProcPostDamage()    追討打ダメージ" );
        Debug.Log( dd.unique + "    postDamage1" + string.Join(", postDamage1", dd.units[0].work.postDamage1.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()) );
      }
      else if( dd.DEATH == true )
      {
        Debug.Log( dd.unique + "  は死亡中" );
      }
    }

    /// <summary>
    /// ﾌﾟﾚｽﾀｰﾝ（上書き）ダメージ処理
    /// </summary>
    /// <param name="dd">部隊データ</param>
    /// <param name="sb">スキルベースデータ</param>
    /// <param name="sid">アクティブスキルＩＤ</param>
    void SkillProcPreDamage( List<DivisionData> dd, SkillBase sb, string sid )
    {
      Debug.Log( "SkillProcPreDamage()" );
      // スキル提供者による戦闘計算データ作成
      UnitData atk = sb.CheckFrom();
      int i;
      
      ActiveSkillData asd = UserDataSet.Save.activeSkill.skills.Find( a => a.datas.id == sid );  // 配列からＩＤで検索
      // Nothing happens when no saved active skill has the ID sid.
      if( asd != null )
      {
        atk.work.com = new BattleSkillWork.BTLCommand( atk.DIVISION, null, dd[0], asd, 1 );
        atk.work.com.SetDefData( 0, dd );
        // Each live target gets its own attack, defense and damage pass at index i, and dead
        // targets are skipped. Unlike SkillProcPostDamage, no resistance check runs here.
        for( i = 0; i < dd.Count; i++ )
        {
          if( atk.work.com.defDataList[0].defData[i].def.DEATH == false )
          {
            atk.work.com.defDataList[0].defData[i].hit = true;
            CalcDamageAtk( atk.work.com, 0, i, 0 );
            CalcDamageDef( atk.work.com, 0, i );
            atk.work.com.defDataList[0].defData[i].def.units[0].work.preDamage[0] += CalcDamage( atk.work.com, 0, i, false, sb.power, 0 )[0];  // ダメージ
            Debug.Log( "atk.work.com.defDataList[0].defData[" + i + "].def.units[0] = " + atk.work.com.defDataList[0].defData[i].def.units[0].unique );
            Debug.Log( "atk.work.com.defDataList[0].defData[" + i + "].def.units[0].work.preDamage[0] = " + atk.work.com.defDataList[0].defData[i].def.units[0].work.preDamage[0] );
          }
        }
      }
    }

    /// <summary>
    /// 道連れダメージ処理
    /// </summary>
    /// <param name="dd">死亡した部隊データ（スキル提供者）</param>
    /// <param name="atkdd">道連れ攻撃する部隊データ</param>
    void SkillProcSuicideDamage( DivisionData dd, DivisionData atkdd )
    {
      Debug.Log( "SkillProcSuicideDamage()" );
      UnitData atk;
      // 道連れ持ち数計算
      List<SkillBase> sbl = _funcDS.skillsControlF.GetSuicideSkill( dd.units[0].skills.skills );
      SkillBase sb;
      // With two or more suicide skills, only the one with the highest power is used.
      // OrderByDescending keeps list order among ties, so the first of several equal-power skills
      // wins.
      switch( sbl.Count )
      {
        case 0:
          // なし
          sb = null;
          break;
        case 1:
          // １つ（そのままセット）
          sb = sbl[0];
          break;
        default:
          // ２つ以上
          sb = sbl.OrderByDescending(a => a.power).FirstOrDefault();
          break;
      }
      if( sb != null )
      {
        // 道連れスキルによる戦闘計算データ作成
        atk = sb.CheckFrom();
        // The skill data always comes from the fixed suicide-damage ID, while the power comes from
        // the chosen skill sb.
        ActiveSkillData asd = UserDataSet.Save.activeSkill.skills.Find( a => a.datas.id == ExtraConstants.SKILL_SUICIDE_DAMAGE );  // 配列からＩＤで検索
        if( asd != null )
        {
          atk.work.com = new BattleSkillWork.BTLCommand( atk.DIVISION, null, atkdd, asd, 1 );
          atk.work.com.SetDefData( 0, new List<DivisionData>() { atkdd } );
          // No damage is added if atkdd is already dead.
          if( atk.work.com.defDataList[0].defData[0].def.DEATH == false )
          {
            atk.work.com.defDataList[0].defData[0].hit = true;
            CalcDamageAtk( atk.work.com, 0, 0, 0 );
            CalcDamageDef( atk.work.com, 0, 0 );
            // The result is stored on the command's target entry in damageSuicide[0], not on a
            // unit's work data.
            atk.work.com.defDataList[0].defData[0].damageSuicide[0] += CalcDamage( atk.work.com, 0, 0, false, sb.power, 0 )[0];  // ダメージ
            Debug.Log( "atk.work.com.defDataList[0].defData[0].damageSuicide[0] = " + atk.work.com.defDataList[0].defData[0].damageSuicide[0] );
          }
        }
      }
    }

    /// <summary>
    /// 道連れスキル戦闘計算
    /// </summary>
    /// <param name="pdatk">パーティーデータ（攻撃側）</param>
    /// <param name="pddef">パーティーデータ（防御側）</param>
    public void ExecCalcBattleSuicideSkill( PartyData pdatk, PartyData pddef )
    {
      
      // Party-level suicide skills and check flags are run against the defending party first,
      // through the same proc used for pre-skills, before any division's own skills.
      List<SkillBase> sbl = _funcDS.skillsControlF.GetSuicideSkill( pdatk.skills.skills );
      List<bool> chkFlg = _funcDS.skillsControlF.GetPrePostSkillCheck( pdatk.skills.skills );
      List<string> idlst = ExecCalcBattlePreSkillProc( pddef, sbl, chkFlg );
      
      // 戦場、待機領域からメンバーを抽出
      Debug.Log( "ExecCalcBattleSuicideSkill    " + pdatk.unique + "  →  " + pddef.unique );
      // For each battle member, skills from the lead unit and from every filled slot from 1 up to
      // DIVISIONDATASET_UNITS - 1 are pooled into one list. The check flags, however, come from
      // the lead unit only.
      List<DivisionData> battlemember = GetBattleMember( pdatk, true, false );
      for( int i=0; i<battlemember.Count; i++ )
      {
        Debug.Log( "ユニット：" + battlemember[i].units[0].unique );
        // ユニット
        sbl = _funcDS.skillsControlF.GetSuicideSkill( battlemember[i].units[0].skills.skills );
        Debug.Log( ((sbl.Count <= 0)? "sbl.Count = 0":"sbl = " + string.Join(", ", sbl.Select( ( value, index ) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value ) ).ToArray())) );
        // ユニット
        List<bool> chkFlgDiv = _funcDS.skillsControlF.GetPrePostSkillCheck( battlemember[i].units[0].skills.skills );
        for( int j=1; j<DataSetDef.DIVISIONDATASET_UNITS; j++ )
        {
          // Empty slots, and slots whose unit has index NONINDEX, add no skills.
          if( battlemember[i].units[j] == null ||
              battlemember[i].units[j].index == DataSetDef.NONINDEX
            )
          {
            continue;
          }
          Debug.Log( "ユニット：" + battlemember[i].units[j].unique );
          sbl.AddRange( _funcDS.skillsControlF.GetSuicideSkill( battlemember[i].units[j].skills.skills ) );
          Debug.Log( ((sbl.Count <= 0)? "sbl.Count（追加後） = 0":"sbl（追加後） = " + string.Join(", ", sbl.Select( (value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value ) ).ToArray())) );
        }
        // The party flags and the lead unit's flags are combined in 論理和 mode before they gate this
        // division's pooled skills.
        List<string> idlstDiv = ExecCalcBattlePreSkillProc( pddef, sbl, CalcBoolList( chkFlg, chkFlgDiv, CalcBoolListMode.論理和 ) );
        List<string> newlst = DataSetDef.ListCopy( idlst );
        for( int j=0; j<idlstDiv.Count; j++ )
        {
          if( !idlst.Contains( idlstDiv[j] ) )
          {
            newlst.Add( idlstDiv[j] );
          }
        }
      }
    }

    /// <summary>
    /// プレスキル戦闘計算
    /// </summary>
    /// <param name="pdatk">パーティーデータ（攻撃側）</param>
    /// <param name="pddef">パーティーデータ（防御側）</param>
    public void ExecCalcBattlePreSkill( PartyData pdatk, PartyData pddef )
    {
      // Same flow as ExecCalcBattleSuicideSkill, but skills are gathered through GetPreSkill at
      // both party and unit level.
      List<SkillBase> sbl = _funcDS.skillsControlF.GetPreSkill( pdatk.skills.skills );
      List<bool> chkFlg = _funcDS.skillsControlF.GetPrePostSkillCheck( pdatk.skills.skills );
      List<string> idlst = ExecCalcBattlePreSkillProc( pddef, sbl, chkFlg );
      
      // 戦場、待機領域からメンバーを抽出
      Debug.Log( "ExecCalcBattlePreSkill    " + pdatk.unique + "  →  " + pddef.unique );
      List<DivisionData> battlemember = GetBattleMember( pdatk, true, false );
      for( int i=0; i<battlemember.Count; i++ )
      {
        Debug.Log( "ユニット：" + battlemember[i].units[0].unique );
        // ユニット
        sbl = _funcDS.skillsControlF.GetPreSkill( battlemember[i].units[0].skills.skills );
        Debug.Log( ((sbl.Count <= 0)? "sbl.Count = 0":"sbl = " + string.Join(", ", sbl.Select( ( value, index ) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value ) ).ToArray())) );
        // ユニット
        List<bool> chkFlgDiv = _funcDS.skillsControlF.GetPrePostSkillCheck( battlemember[i].units[0].skills.skills );
        // Slot 0 was already read above, so this loop adds the remaining filled slots, skipping
        // null and NONINDEX units.
        for( int j=1; j<DataSetDef.DIVISIONDATASET_UNITS; j++ )
        {
          if( battlemember[i].units[j] == null ||
              battlemember[i].units[j].index == DataSetDef.NONINDEX
            )
          {
            continue;
          }
          Debug.Log( "ユニット：" + battlemember[i].units[j].unique );
          sbl.AddRange( _funcDS.skillsControlF.GetPreSkill( battlemember[i].units[j].skills.skills ) );
          Debug.Log( ((sbl.Count <= 0)? "sbl.Count（追加後） = 0":"sbl（追加後） = " + string.Join(", ", sbl.Select( (value, index) => string.Format("[{0}]{1}({2} {3}/{4})", index, value.id, value.name, value.power, value.value ) ).ToArray())) );
        }
        List<string> idlstDiv = ExecCalcBattlePreSkillProc( pddef, sbl, CalcBoolList( chkFlg, chkFlgDiv, CalcBoolListMode.論理和 ) );
        List<string> newlst = DataSetDef.ListCopy( idlst );
        for( int j=0; j<idlstDiv.Count; j++ )
        {
          if( !idlst.Contains( idlstDiv[j] ) )
          {
            newlst.Add( idlstDiv[j] );
          }
        }
      }
    }
    
    /// <summary>
    /// プレスキル戦闘計算
    /// </summary>
    /// <param name="sbl">スキルベースリスト</param>
    List<string> ExecCalcBattlePreSkillProc( PartyData pddef, List<SkillBase> sbl, List<bool> chkFlg )
    {
      Debug.Log( "ExecCalcBattlePreSkillProc()" );
      Debug.Log( "chkFlg = " + string.Join(", ", chkFlg.Select( ( value, index ) => string.Format("[{0}]{1}", index, value ) ).ToArray() ) );
      List<string> idlst = new List<string>();
      for( int i=0; i<sbl.Count; i++ )
      {
        // Skills run by default; only AB005 and SC020 are gated by the flags.
        bool flgProc = true;
        switch( sbl[i].id )
        {
          case "AB005":
            // AB005 runs only when flags 0, 1, 2, 4 and 5 are all false. Flag 3 is not consulted,
            // and chkFlg needs at least six entries whenever this ID appears.
            flgProc = (!(chkFlg[0] ||
                         chkFlg[1] ||
                         chkFlg[2] ||
                         chkFlg[4] ||
                         chkFlg[5]
                 )
                );
            break;

          // SC020 uses the same rule as AB005.
          case "SC020":
            flgProc = (!(chkFlg[0] ||
                         chkFlg[1] ||
                         chkFlg[2] ||
                         chkFlg[4] ||
                         chkFlg[5]
                 )
                );
            break;
        }
        Debug.Log( "flgProc = " + flgProc + ((flgProc == false)? "  SkillProcPreDamage()実行しない":"  SkillProcPreDamage()実行する" ) );
        if( flgProc )
        {
          // Defending members are fetched again for each passing skill, and each passing skill
          // deals its own pre-damage, so two passing skills hit every live defender twice. The
          // fixed SKILL_PRE_DAMAGE ID supplies the skill data, while sbl[i] supplies the attacker
          // and power.
          List<DivisionData> members = GetBattleMember( pddef, true, false );
          SkillProcPreDamage( members, sbl[i], ExtraConstants.SKILL_PRE_DAMAGE );
        }
      }
      return idlst;
    }

    /// <summary>
    /// データ内クリア処理
    /// </summary>
    /// <param name="pd">パーティーデータ</param>
    void CleaClearFlgCountDecrFlg( PartyData pd )
    {
      // Divisions and units that are null, or whose index is at or below NONINDEX, are skipped.
      // Every skill of each remaining unit is reset through ClearFlgCountDec.
      foreach( DivisionData dv in pd.division )
      {
        if( dv == null ||
            dv.index <= DataSetDef.NONINDEX
          )
        {
          continue;
        }
        foreach( UnitData un in dv.units )
        {
          if( un == null ||
              un.index <= DataSetDef.NONINDEX
            )
          {
            continue;
          }
          foreach( SkillBase sb in un.skills.skills.skill )
          {
            sb.ClearFlgCountDec();
          }
        }
      }
    }

  }
}
