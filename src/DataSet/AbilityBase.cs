/*
 * Extends AbilityData's four stats (pow, def, tec, mnd) with hp and mp, and applies one arithmetic
 * operation to all six at once. The six-value overloads pass each stat to the base helpers such as
 * AddPow or MulPow and to the hp and mp helpers here. The AbilityBase overloads just unpack
 * another instance into those overloads. MulPer and HalfAllHPMP finish by raising any stat below 1
 * to 1, while Add, Sub, Mul, Div and MulDiv leave results unclamped.
 */
using DataSet;
using System.Runtime.Serialization;

namespace DataSet
{
	[DataContract]
	public class AbilityBase : AbilityData
	{
		/// <summary>
		/// Only these private fields are serialized. A DataContract deserializer does not run
		/// constructors, so the defaults below are not applied on load.
		/// </summary>
		[DataMember]
		private int	_hp;
		[DataMember]
		private int	_mp;
		/// <summary>
		/// Sets hp and mp to the DataSetDef defaults; the four base stats keep whatever
		/// AbilityData's parameterless constructor gives them.
		/// </summary>
		public AbilityBase()											{ _hp = DataSetDef.INIT_ABILITYBASE_HP; _mp = DataSetDef.INIT_ABILITYBASE_MP; }
		/// <summary>
		/// Copies all six stats through Set, and a null dat throws NullReferenceException.
		/// </summary>
		public AbilityBase( AbilityBase dat )							{ Set( dat.pow, dat.def, dat.tec, dat.mnd, dat.hp, dat.mp ); }
		public AbilityBase( int pw, int df, int tc, int mn, int h, int m)
																		{ Set( pw, df, tc, mn, h, m ); }

		[IgnoreDataMember] public int hp
		{
			get															{ return( _hp ); }
			set															{ _hp = value; }
		}

		[IgnoreDataMember] public int mp
		{
			get															{ return( _mp ); }
			set															{ _mp = value; }
		}

		/// <summary>
		/// Passes the four base stats to the four-argument Set, then writes hp and mp directly.
		/// </summary>
		public void Set( int pw, int df, int tc, int mn, int h, int m )
																		{ Set( pw, df, tc, mn ); _hp = h; _mp = m; }
		public void	Add( AbilityBase dat )								{ Add( dat.pow, dat.def, dat.tec, dat.mnd, dat.hp, dat.mp ); }
		public void Add( int pw, int de, int tc, int mn, int h, int m )
																		{ AddPow( pw ); AddDef( de ); AddTec( tc ); AddMnd( mn ); AddHp( h ); AddMp( m );
																		}
		public void AddHp( int val )									{ hp += val; }
		public void AddMp( int val )									{ mp += val; }
		public void	Sub( AbilityBase dat )								{ Sub( dat.pow, dat.def, dat.tec, dat.mnd, dat.hp, dat.mp ); }
		/// <summary>
		/// Subtracts by passing each argument negated to the same Add helpers.
		/// </summary>
		public void Sub( int pw, int de, int tc, int mn, int h, int m )
																		{ AddPow( -pw ); AddDef( -de ); AddTec( -tc ); AddMnd( -mn ); AddHp( -h ); AddMp( -m );
																		}
		public void	Mul( AbilityBase dat )								{ Mul( dat.pow, dat.def, dat.tec, dat.mnd, dat.hp, dat.mp ); }
		public void Mul( int pw, int de, int tc, int mn, int h, int m )
																		{ MulPow( pw ); MulDef( de ); MulTec( tc ); MulMnd( mn ); MulHp( h ); MulMp( m );
																		}
		/// <summary>
		/// Each product is formed in long so it cannot overflow int before the division, then it
		/// truncates toward zero. For example, pow 50000 times 50000 over 100000 gives 25000, and
		/// pow 7 times 3 over 2 gives 10. Any zero divisor throws DivideByZeroException.
		/// </summary>
		public void	MulDiv
		(
			int mpw, int mde, int mtc, int mmn, int mh, int mm,
			int dpw, int dde, int dtc, int dmn, int dh, int dm
		)																{
																			pow = (int)( (long)pow * mpw / dpw );
																			def = (int)( (long)def * mde / dde );
																			tec = (int)( (long)tec * mtc / dtc );
																			mnd = (int)( (long)mnd * mmn / dmn );
																			hp = (int)( (long)hp * mh / dh );
																			mp = (int)( (long)mp * mm / dm );
																		}
		/// <summary>
		/// The int cast truncates toward zero, so hp 10 times 1.25 gives 12.
		/// </summary>
		public void	MulHp( DOUBLE val )									{ hp = (int)( hp * val ); }
		public void	MulMp( DOUBLE val )									{ mp = (int)( mp * val ); }
		public void	MulPer( AbilityBase dat )							{ MulPer( dat.pow, dat.def, dat.tec, dat.mnd, dat.hp, dat.mp ); }
		/// <summary>
		/// hp and mp are scaled as percentages, so 100 leaves them unchanged. The final clamp lifts
		/// all six stats to at least 1, so a per of 0 leaves 1 rather than 0.
		/// </summary>
		public void MulPer( int pw, int de, int tc, int mn, int h, int m)
																		{ MulPerPow( pw ); MulPerDef( de ); MulPerTec( tc ); MulPerMnd( mn ); MulPerHp( h ); MulPerMp( m );
																		  Limit1AllHPMP();
																		}
		/// <summary>
		/// Divides in floating point, then truncates: hp 250 at 30 gives 75, and hp 5 at 30 gives
		/// 1.5, so 1.
		/// </summary>
		public void	MulPerHp( int per )									{ hp = (int)( (DOUBLE)hp * per / 100.0d ); }
		public void	MulPerMp( int per )									{ mp = (int)( (DOUBLE)mp * per / 100.0d ); }
		public void	Div( AbilityBase dat )								{ Div( dat.pow, dat.def, dat.tec, dat.mnd, dat.hp, dat.mp ); }
		public void Div( int pw, int de, int tc, int mn, int h, int m )
																		{ DivPow( pw ); DivDef( de ); DivTec( tc ); DivMnd( mn ); DivHp( h ); DivMp( m );
																		}
		public void DivHp( DOUBLE val )									{ hp = (int)( hp / val ); }
		public void DivMp( DOUBLE val )									{ mp = (int)( mp / val ); }
		/// <summary>
		/// Integer halving truncates, so a stat of 1 becomes 0 and a stat of 3 becomes 1. The clamp
		/// afterwards lifts 0 back to 1.
		/// </summary>
		public void HalfAllHPMP()										{
																			pow /= 2; def /= 2; tec /= 2; mnd /= 2; hp /= 2; mp /= 2;
																			Limit1AllHPMP();
																		}
		/// <summary>
		/// Any stat that is 0 or negative becomes 1; larger values pass through unchanged.
		/// </summary>
		public void Limit1AllHPMP()										{
																			pow = ( pow >= 1 ? pow : 1 );
																			def = ( def >= 1 ? def : 1 );
																			tec = ( tec >= 1 ? tec : 1 );
																			mnd = ( mnd >= 1 ? mnd : 1 );
																			hp = ( hp >= 1 ? hp : 1 );
																			mp = ( mp >= 1 ? mp : 1 );
																		}

		/// <summary>
		/// Restores the hp and mp defaults, then calls InitAD for the AbilityData part.
		/// </summary>
		public void Init()												{ _hp = DataSetDef.INIT_ABILITYBASE_HP;
																		  _mp = DataSetDef.INIT_ABILITYBASE_MP;
																		  InitAD();
																		}
	}
}
