/*
 * Keeps a barrier value on top of the current/max pair from HPMP. Damage goes into the barrier
 * first, and only the excess comes off the current value. The barrier getter clamps the stored
 * field into MIN_BAR..MAX_BAR on every read and writes the result back. SetBarrier, AddBarrier and
 * SubBarrier store raw values, and those values are clamped only when the property is next read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;

namespace DataSet
{
	//ＨＰ　ｏｒ　ＭＰ　ｏｒ　バリア
	[DataContract]
	public class HPMPBAR : HPMP
	{
		[DataMember]
		protected int _barrier;
		/* コンストラクタ */
		public HPMPBAR() : base(DataSetDef.MIN_HP, DataSetDef.MIN_HP)
		{
			InitBarrier();
		}
		/* コンストラクタ */
		public HPMPBAR(HPMPBAR dat) : base(dat.max, dat.now)
		{
			_barrier = dat.barrier;
		}
		/* コンストラクタ */
		public HPMPBAR(int mx, int nw, int bar, int nb) : base(mx, nw)
		{
			_barrier = bar;
		}

		/* プロパティ  バリア値 */
		[IgnoreDataMember]
		public virtual int barrier
		{
			// Reading the property also writes the clamped value back, so a later AddBarrier or
			// SubBarrier starts from the clamped number.
			get { return _barrier = Math.Min(DataSetDef.MAX_BAR, Math.Max(DataSetDef.MIN_BAR, _barrier)); }
			set { _barrier = value; }
		}

		/* バリア０にする */
		public void InitBarrier()
		{
			_barrier = DataSetDef.MIN_BAR;
		}

		/* バリアセット */
		public int SetBarrier(int val)
		{
			return _barrier = val;
		}
		/* バリアプラス */
		public int AddBarrier(int val)
		{
			return _barrier += val;
		}
		/* バリアマイナス */
		public int SubBarrier(int val)
		{
			return _barrier -= val;
		}

		/* ダメージ計算 */
		public List<int> Damage(int dam, bool flgHP1 = false)
		{
			// With barrier 5 and dam 8, dmg is 3, so the barrier is emptied, brd is 5 and now
			// drops by 3. With dam 3, dmg is -2, so the barrier falls to 2 and brd is 3.
			int dmg = dam - barrier;		//ダメージが＋だとバリアを超えたダメージになる
			int brd = 0;
			if (dmg >= 0)
			{
				brd = barrier;
				InitBarrier();
				now -= dmg;
				// A result at or below MIN_HP is floored at MIN_HP, or at 1 when flgHP1 is set.
				now = (now <= DataSetDef.MIN_HP ? (flgHP1 ? 1 : DataSetDef.MIN_HP) : now);
			}
			else
			{
				SubBarrier(dam);
				brd = dam;
			}

			List<int> lst = new List<int>();
			lst.Add(now);       //残ＨＰ
			lst.Add(barrier);   //残Ｂａｒ
			lst.Add(brd);       //Ｂａｒで耐えたダメージ：プレイヤーのバトル画面のHP更新で使用
			return lst;
		}

		/* ダメージチェック : ＨＰ１扱い */
		public bool CheckDamageHP1(int dam, out int retdam)
		{
			bool flg = false;

			retdam = dam;

			Debug.Log("CheckDamageDeath()    dam = " + dam + "    HPnow = " + now +"    barrier = " + barrier + "    now + barrier = " + (now + barrier));

			// With now 10, barrier 5 and dam 20, tot is 15, so retdam becomes 14 and exactly one
			// point survives.
			int tot = (now + barrier);
			if (dam >= tot)
			{
				retdam = tot - 1;
				flg = true;
				Debug.Log("オーバーダメージ　　HP1で耐える");
			}

			return flg;
		}
	}
}
