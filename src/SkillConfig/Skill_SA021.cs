/*
 * Sets an attack bonus on targets. If toParty has entries, execCalac first calls SetAttackTarget
 * to fill toDiv. It then takes the units from CheckTo, or the source unit when there are none, and
 * for each one writes power × value into CalcSA021[0] when CheckSC062 accepts the unit with this
 * value, or 0 otherwise. Like SA008, it runs once per activation.
 */
using System.Collections.Generic;
using DataSet;
using System;


namespace SkillConfig
{
	/// <summary>
	/// Skill_SA021 は、スキルを表すクラスです。
	/// スキルの効果や条件はこのクラスで定義されます。
	/// </summary>
	//************************************************
	// Ｅバースト
	// 備考：スキル
	//
	//説明：自分のバフ領域にフィルが存在している場合、それを精度値に設定された個数消費してキーワード効果「攻撃」の威力をスキル性能値％分増加させる。【1～9999/1～5】同時に２以上のエーテル値を消費した場合、スキル威力の増加値は累計される。スキル性能値1000は、100％に相当する。結果値の小数点第一位１以下は切り捨て。
	//属性：-1 活性:累積
	//************************************************
	[System.Serializable]
	[SkillClassSetup]
	public class Skill_SA021 : SkillConfig.SkillBase
	{

		/// <summary>
		/// Skill_SA021 は、スキルを表すクラスです。
		/// スキルの効果や条件はこのクラスで定義されます。
		/// </summary>
		//************************************************
		// Ｅバースト
		// 備考：スキル
		//
		//説明：自分のバフ領域にフィルが存在している場合、それを精度値に設定された個数消費してキーワード効果「攻撃」の威力をスキル性能値％分増加させる。【1～9999/1～5】同時に２以上のエーテル値を消費した場合、スキル威力の増加値は累計される。スキル性能値1000は、100％に相当する。結果値の小数点第一位１以下は切り捨て。
		//属性：-1 活性:累積
		//************************************************
		public Skill_SA021() : base()
		{
		}

		public override void setInfo()
		{
			id = "SA021";
			type = SkillType.Active0;
			mode = SkillMode.Skill;
			name = "Ｅバースト";
			power = 0;
			hierarchy = Hierarchy;
			timing = SkillTiming.計算;
			comment = "自分のバフ領域にフィルが存在している場合、それを精度値に設定された個数消費してキーワード効果「攻撃」の威力をスキル性能値％分増加させる。【1～9999/1～5】同時に２以上のエーテル値を消費した場合、スキル威力の増加値は累計される。スキル性能値1000は、100％に相当する。結果値の小数点第一位１以下は切り捨て。";
			count = MAXCOUNT;
			dominion = -1;
			index = -1;
		}

		public override void SetCountProc()
		{
		}

		public override List<string> execCalac()
		{
			List<string> result = new List<string>();
			if (this.execActive && this.count > 0)
			{
				List<PartyData> listPartyData = new List<PartyData>();
				if ((toParty != null) && (toParty.Count > 0))
				{
					for (int i = 0; i < toParty.Count; i++)
					{
						// toDiv is passed as an out argument, so it is assigned on each iteration
						// before the unit targets are read.
						FunctionDataSet.Instance.battleCalcF.SetAttackTarget(toParty, out toDiv, true);
					}
				}

				List<UnitData> tar = CheckTo();
				tar = (tar.Count == 0 ? new List<UnitData>() { CheckFrom() } : tar);
				for (int i = 0; i < tar.Count; i++)
				{
					if ((tar[i] == null) || (tar[i].index <= DataSetDef.NONINDEX))
					{
						continue;
					}
					// CheckSC062 receives value as well as the unit; only its boolean answer is
					// used here.
					if (FunctionDataSet.Instance.skillsControlF.CheckSC062(tar[i], value))
					{
						// Example: power 200 and value 3 store 600; a failed check stores 0, so a
						// bonus from an earlier call is overwritten.
						tar[i].work.CalcSA021[0] = power * value;
					}
					else
					{
						tar[i].work.CalcSA021[0] = 0;
					}
				}

				this.count = 0;
				this.execActive = false;
			}

			return result;
		}

	}

}
