/*
 * Holds four integer stats, pow, def, tec and mnd, and changes them in place with arithmetic
 * helpers. The parameterless constructor loads defaults from DataSetDef through InitAD, and the
 * other constructors copy values through Set. Add and Sub go through the per-stat Add methods,
 * with Sub passing negated values. Mul, MulPer, Div and EncMag cast each result to int. Only
 * MulPer and HalfAll clamp every stat to at least 1 afterwards. GetList exposes the values in a
 * fixed order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;


namespace DataSet
{
	[DataContract]
	public class AbilityData : DataSetBase
	{
		/// <summary>
		/// The underscored fields are the serialized members. The public properties are marked
		/// IgnoreDataMember, so each stat is stored once, under its field name.
		/// </summary>
		[DataMember] protected int _pow;
		[DataMember] protected int _def;
		[DataMember] protected int _tec;
		[DataMember] protected int _mnd;
		
		public AbilityData()
		{
			InitAD();
		}
		
		public AbilityData(AbilityData dat)
		{
			Set(dat.pow, dat.def, dat.tec, dat.mnd);
		}
		
		public AbilityData(int p, int d, int t, int m)
		{
			Set(p, d, t, m);
		}

		/// <summary>
		/// InitBase resets only pow and def. InitAD calls it and then sets tec and mnd, so a full
		/// reset of all four needs InitAD.
		/// </summary>
		public void InitBase()
		{
			_pow = DataSetDef.INIT_ABILITYDATA_POW;
			_def = DataSetDef.INIT_ABILITYDATA_DEF;
		}

		[IgnoreDataMember]
		public int pow
		{
			set { _pow = value; }
			get { return _pow; }
		}

		[IgnoreDataMember]
		public int def
		{
			set { _def = value; }
			get { return _def; }
		}

		[IgnoreDataMember]
		public int tec
		{
			set { _tec = value; }
			get { return _tec; }
		}

		[IgnoreDataMember]
		public int mnd
		{
			set { _mnd = value; }
			get { return _mnd; }
		}
		
		public void InitAD()
		{
			InitBase();
			_tec = DataSetDef.INIT_ABILITYDATA_TEC;
			_mnd = DataSetDef.INIT_ABILITYDATA_MND;
		}
		
		public void Set(AbilityData dat)
		{
			Set(dat.pow, dat.def, dat.tec, dat.mnd);
		}
		
		public void Set(int p, int d, int t, int m)
		{
			_pow = p;
			_def = d;
			_tec = t;
			_mnd = m;
		}
		
		public void Add(AbilityData dat)
		{
			Add(dat.pow, dat.def, dat.tec, dat.mnd);
		}
		
		public void Add(int p, int d, int t, int m)
		{
			AddPow(p);
			AddDef(d);
			AddTec(t);
			AddMnd(m);
		}
		
		public void Add(int val)
		{
			Add(val,val,val,val);
		}
		
		
		
		/// <summary>
		/// Subtraction is addition of negated values, so Sub(3) on a pow of 2 gives -1. Nothing
		/// here clamps the result.
		/// </summary>
		public void Sub(AbilityData dat)
		{
			Add(-dat.pow, -dat.def, -dat.tec, -dat.mnd);
		}
		
		public void Sub(int p, int d, int t, int m)
		{
			Add(-p, -d, -t, -m);
		}
		
		public void Sub(int val)
		{
			Add(-val,-val,-val,-val);
		}
		
		public void AddPow(int val)
		{
			pow += val;
		}
		
		public void AddDef(int val)
		{
			def += val;
		}
		
		public void AddTec(int val)
		{
			tec += val;
		}
		
		public void AddMnd(int val)
		{
			mnd += val;
		}
		
		
		public void Mul(DOUBLE p, DOUBLE d, DOUBLE t, DOUBLE m)
		{
			MulPow(p);
			MulDef(d);
			MulTec(t);
			MulMnd(m);
		}
		public void Mul(DOUBLE val)
		{
			Mul(val,val,val,val);
		}
		
		public void Mul(AbilityData val)
		{
			Mul(val.pow,val.def,val.tec,val.mnd);
		}
		
		/// <summary>
		/// Each Mul, Div and EncMag result is cast to int, which truncates toward zero: a pow of 7
		/// times 1.5 is 10.5 and is stored as 10.
		/// </summary>
		public void MulPow(DOUBLE val)
		{
			pow = (int)(pow * val);
		}
		
		
		public void MulDef(DOUBLE val)
		{
			def = (int)(def * val);
		}
		
		public void MulTec(DOUBLE val)
		{
			tec = (int)(tec * val);
		}
		
		public void MulMnd(DOUBLE val)
		{
			mnd = (int)(mnd * val);
		}
		

		public void MulPer(int p, int d, int t, int m)
		{
			MulPerPow(p);
			MulPerDef(d);
			MulPerTec(t);
			MulPerMnd(m);
			
			Limit1All();
		}
		
		public void MulPer(int per)
		{
			MulPer(per,per,per,per);
		}
		
		/// <summary>
		/// per is a percentage: a pow of 7 with per 150 gives 7*150/100.0 = 10.5, truncated to 10.
		/// When called through MulPer, all four stats are then clamped to at least 1.
		/// </summary>
		public void MulPerPow(int per)
		{
			pow = (int)((DOUBLE)pow * per / 100.0);
		}
		public void MulPerDef(int per)
		{
			def = (int)((DOUBLE)def * per / 100.0);
		}
		
		public void MulPerTec(int per)
		{
			tec = (int)((DOUBLE)tec * per / 100.0);
		}
		
		public void MulPerMnd(int per)
		{
			mnd = (int)((DOUBLE)mnd * per / 100.0);
		}
		
		public void Div(DOUBLE p, DOUBLE d, DOUBLE t, DOUBLE m)
		{
			DivPow(p);
			DivDef(d);
			DivTec(t);
			DivMnd(m);
		}
		public void Div(DOUBLE val)
		{
			Div(val, val, val, val);
		}
		
		public void DivPow(DOUBLE val)
		{
			pow = (int)(pow / val);
		}
		public void DivDef(DOUBLE val)
		{
			def = (int)(def / val);
		}
		
		public void DivTec(DOUBLE val)
		{
			tec = (int)(tec / val);
		}
		public void DivMnd(DOUBLE val)
		{
			mnd = (int)(mnd / val);
		}
		
		public void EncMag(DOUBLE mag)
		{
			pow = (int)(pow * mag);
			def = (int)(def * mag);
			tec = (int)(tec * mag);
			mnd = (int)(mnd * mag);
		}
		
		/// <summary>
		/// Integer halving truncates, so a stat of 1 becomes 0 and Limit1All lifts it back to 1.
		/// </summary>
		public void HalfAll()
		{
			pow /= 2;
			def /= 2;
			tec /= 2;
			mnd /= 2;
			
			Limit1All();
		}
		
		public void Limit1All()
		{
			pow = (pow >= 1) ? pow : 1;
			def = (def >= 1) ? def : 1;
			tec = (tec >= 1) ? tec : 1;
			mnd = (mnd >= 1) ? mnd : 1;
		}
		
		
		/// <summary>
		/// The order is always pow, def, tec, mnd. The list is a new snapshot and is not linked to
		/// the fields.
		/// </summary>
		public List<int> GetList()
		{
			var rlist = new List<int>();

			rlist.Add(pow);
			rlist.Add(def);
			rlist.Add(tec);
			rlist.Add(mnd);
			return rlist;
		}
	}
	

}
