/*
 * Tracks a current/maximum pair such as HP or MP. The current value is clamped between
 * DataSetDef.MIN_HP and a cap every time it is read, and a backup value can be saved and later
 * restored. HPMPBTL replaces the cap with a battle cap snapshotted from the current value, and
 * MAXNOW with a limitedMax fixed at construction. Either falls back to max when its cap is 0, and
 * its Per divides by that same cap.
 */
using System;
using System.Runtime.Serialization;

namespace DataSet
{
	[DataContract]
	public class HPMP : MaxNow
	{
		[DataMember]
		protected int _nowBack;
		
		public HPMP () : base(DataSetDef.MIN_HP, DataSetDef.MIN_HP)
		{
			ClearBack (); // デフォルトでバックアップは０
		}
	
		public HPMP (HPMP dat) : base (dat)
		{
			_nowBack = dat.nowBack;
		}

		public HPMP (int max, int now) : base (max, now)
		{
			ClearBack ();
		}

		[IgnoreDataMember] public override int max {
			set { _max = value; }
			get { return _max; }
		}
		[IgnoreDataMember] public override int now {
			set { _now = value; }
			// The getter writes the clamped value back into _now: with max 100, a stored 150
			// reads, and then stays, as 100. The setter and SetMax do not clamp, so a raw write is
			// corrected only on the next read.
			get { return _now = Math.Min (max, Math.Max (DataSetDef.MIN_HP, _now)); }
		}
		[IgnoreDataMember] public virtual int nowBack {
			set { _nowBack = value; }
			get { return _nowBack; }
		}

		public void SetMax (int max)
		{
			_max = max;
		}
		
		[IgnoreDataMember] public bool Death {
			get { return now <= DataSetDef.MIN_HP; }
		}
		[IgnoreDataMember] public int DiffMaxNow {
			get { return max - now; }
		}
		
		public int Heal (DOUBLE per)
		{
			// Adds per times the missing amount, truncated to int. Like Heal(int), it returns the
			// assigned sum rather than the clamped value: at max 100 and now 90, Heal(20) returns
			// 110 while now then reads 100.
			return now = now + (int)(double)((DOUBLE)((float)DiffMaxNow) * per);
		}

		public int Heal (int add)
		{
			return now = now + add;
		}
		
		public void CompBack ()
		{
			// Keeps the highest current value seen since the last clear, with 0 doubling as "no
			// backup".
			if (nowBack == 0 || now > nowBack) { // 初期化またはバックアップに比べて大きい場合は更新
				SetBack ();
			}
		}
		
		public void SetBack ()
		{
			nowBack = now;
		}
		
		public void RestoreBack ()
		{
			// Acts only when now is below both max and the backup. With max 100, now 30 and backup
			// 80, now becomes 80 and the backup is cleared. If max has dropped to 50, now becomes
			// 50 and the backup of 80 is kept.
			if (max > now && now < nowBack) {
				if (max < nowBack) {
					now = max;
				} else {
					now = nowBack;
					ClearBack ();
				}
			}
		}
		
		public void ClearBack ()
		{
			nowBack = 0;
		}
	}

	[DataContract]
	public class HPMPBTL : HPMP
	{
		[DataMember]
		protected int _battleMax; // バトルの時のMax Nowの上限
		
		public HPMPBTL () : base(DataSetDef.MIN_HP, DataSetDef.MIN_HP)
		{
		}

		/// <summary>
		/// Goes through HPMP(int, int), so the copy starts with its backup cleared rather than
		/// taken from dat.
		/// </summary>
		public HPMPBTL (HPMPBTL dat) : base (dat.max, dat.now)
		{
			_battleMax = dat.battleMax;
		}

		public HPMPBTL (int mx, int nw, int btlmax) : base (mx, nw)
		{
			_battleMax = btlmax;
		}

		[IgnoreDataMember] public virtual int battleMax {
			get { return _battleMax; }
		}
		[IgnoreDataMember] public override int now {
			set { _now = value; }
			get {
				return _now = (battleMax == 0) ? Math.Min (max, Math.Max (DataSetDef.MIN_HP, _now)) : Math.Min (battleMax, Math.Max (DataSetDef.MIN_HP, _now)); // Battle上限設定なし場合はmax
			}
		}
		[IgnoreDataMember] public override float Per {
			get { return (float)((FLOAT)((float)now) / (float)((FLOAT)((battleMax == 0) ? max : battleMax)));}
		}
		[IgnoreDataMember] public override FLOAT PER {
			get { return Per * 100;}
		}
		
		// userとenemyのバトル中のみ使用可
		public int SetBattleMax ()
		{
			return _battleMax = now;
		}
		
		public int ClearBattleMax ()
		{
			return _battleMax = 0;
		}
	
	
	}

	[DataContract]
	public class MAXNOW : HPMP
	{
		[DataMember]
		protected int _limitedMax;
		
		public MAXNOW () : base(DataSetDef.MIN_HP, DataSetDef.MIN_HP)
		{
		}

		public MAXNOW (MAXNOW dat) : base (dat.max, dat.now)
		{
			_limitedMax = dat.limitedMax;
		}

		public MAXNOW (int mx, int nw, int overmax) : base (mx, nw)
		{
			_limitedMax = overmax;
		}

		[IgnoreDataMember] public virtual int limitedMax {
			get { return _limitedMax; }
		}
		[IgnoreDataMember] public override int now {
			set { _now = value; }
			get { return _now = (limitedMax == 0) ? Math.Min (max, Math.Max (DataSetDef.MIN_HP, _now)) : Math.Min (limitedMax, Math.Max (DataSetDef.MIN_HP, _now)); }
		}
		[IgnoreDataMember] public override float Per {
			get { return (float)((FLOAT)((float)now) / (float)((FLOAT)((limitedMax == 0) ? max : limitedMax)));}
		}
		[IgnoreDataMember] public override FLOAT PER {
			get { return Per * 100;}
		}
	}
}
