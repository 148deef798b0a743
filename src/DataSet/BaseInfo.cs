/*
 * Holds a base's category, rank, coefficient and type lists and two count fields, and derives
 * production, next-rank and resource values from ExtraConstants tables indexed by gameD.difficulty
 * and category. Most getters clamp their field into a DataSetDef range and write the result back,
 * so reading a property also normalizes the stored value. Set copies through those getters, so a
 * copy carries clamped category, rank and list values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace DataSet
{
[Serializable]
public class BaseInfo : DataSetBase
{
	public BaseInfo () {
		this._category = DataSetDef.MIN_BASEINFO_CATEGORY;
		this._rank = DataSetDef.MIN_BASEINFO_RANK;
		this._coefficient = DataSetDef.SetInitialize <DOUBLE> (DataSetDef.BASEINFO_COEFFICIENT, (DOUBLE)0d);
		this._type = DataSetDef.SetInitialize <int> (DataSetDef.BASEINFO_TYPE, DataSetDef.MIN_BASEINFO_TYPE);
		this.baseCount = 0;
		this.baseCountValue = 0;
	}
	/// <summary>
	/// Skips the default initialization because Set assigns every field; a null dat throws
	/// NullReferenceException.
	/// </summary>
	public BaseInfo (BaseInfo dat) {
		Set (dat);
	}

	//	造形カテゴリ
	[DataMember] private int _category;
	//	ランク
	[DataMember] private int _rank;
	//	増加係数
	[DataMember] private List <DOUBLE> _coefficient;
	//	生産ジャンル
	[DataMember] private List <int> _type;
	//	造形数表示フラグ
	[DataMember] private int _baseCount;
	//	造形数
	[DataMember] private int _baseCountValue;
	[IgnoreDataMember] public int category { 
		get{ 
			// The clamped value is stored back, and PRODUCTION and COEFF_BASECOUNTVALUE use it as
			// a table index.
			this._category = Math.Min (DataSetDef.MAX_BASEINFO_CATEGORY, Math.Max (DataSetDef.MIN_BASEINFO_CATEGORY, this._category)); 
			return this._category; 
		}
		set { this._category = value; }
	}
	//	ランク
	[IgnoreDataMember] public int rank {
		get{ 
			// Stores the clamped value, so a rank set above rankLimit is lowered on the next read.
			this._rank = Math.Min (this.rankLimit, Math.Max (DataSetDef.MIN_BASEINFO_RANK, this._rank)); 
			return this._rank; 
		}
		set { this._rank = value; }
	}
	
	[IgnoreDataMember] public int rankLimit {
		get{
			// The cap defaults to the table entry at index 4. The entry for the current
			// gameD.difficulty replaces it only while the raw _rank is still below that entry.
			// With made-up table values of 30 for the difficulty entry and 50 for entry 4, a
			// stored rank of 20 is capped at 30, while 40 is capped at 50.
			int limit = ExtraConstants.BASEINFO_RANKLIMIT[4];
			if (gameD.difficulty == -1 && _rank < ExtraConstants.BASEINFO_RANKLIMIT[gameD.difficulty]
				||gameD.difficulty == 0 && _rank < ExtraConstants.BASEINFO_RANKLIMIT[gameD.difficulty]
				||gameD.difficulty == 1 && _rank < ExtraConstants.BASEINFO_RANKLIMIT[gameD.difficulty]
                ||gameD.difficulty == 2 && _rank < ExtraConstants.BASEINFO_RANKLIMIT[gameD.difficulty] 
                ||gameD.difficulty == 3 && _rank < ExtraConstants.BASEINFO_RANKLIMIT[gameD.difficulty])
            {
				limit = ExtraConstants.BASEINFO_RANKLIMIT[gameD.difficulty];
			}
			return limit;
		}	
	}
	//	生産
	[IgnoreDataMember] public int adds { get{ return Math.Min (DataSetDef.MAX_BASEINFO_ADDS, Math.Max (DataSetDef.MIN_BASEINFO_ADDS, PRODUCTION + COEFF_BASECOUNTVALUE)); } }
	//	増加係数
	[IgnoreDataMember] public List <DOUBLE> coefficient { 
		get{
			// SetList runs before each element is clamped into the coefficient range. The returned
			// list is the stored field itself, so any changes the caller makes land in this
			// object.
			this._coefficient = DataSetDef.SetList <DOUBLE> (this._coefficient, DataSetDef.BASEINFO_COEFFICIENT, (DOUBLE)0d);
			for (int i = 0; i < this._coefficient.Count; i++) {
				this._coefficient [i] = (DOUBLE)Math.Min ((double)DataSetDef.MAX_BASEINFO_COEFFICIENT, Math.Max ((double)DataSetDef.MIN_BASEINFO_COEFFICIENT, (double)this._coefficient [i]));
			}
			return this._coefficient; 
		}
		set { this._coefficient = value; }
	}
	//	生産ジャンル
	[IgnoreDataMember] public List <int> type { 
		get { 
			this._type = DataSetDef.SetList <int> (this._type, DataSetDef.BASEINFO_TYPE, DataSetDef.MIN_BASEINFO_TYPE);
			for (int i = 0; i < this._type.Count; i++) {
				this._type [i] = Math.Min (DataSetDef.MAX_BASEINFO_TYPE, Math.Max (DataSetDef.MIN_BASEINFO_TYPE, this._type [i]));
			}
			return this._type; 
		}
		set { this._type = value; }
	}
	//	造形した数
	[IgnoreDataMember] public int baseCount {
		get{ return this._baseCount; }
		set { this._baseCount = value; }
	}
	//	造形数
	[IgnoreDataMember] public int baseCountValue {
		get{ return this._baseCountValue; }
		set { this._baseCountValue = value; }
	}

	//	次のランク
	[IgnoreDataMember] public int next { get{ return this.rank * ExtraConstants.COEF_BASEINFO_NEXT; } }
	//	必要リソース量
	[IgnoreDataMember] public int resource { get{ return COEFF_BASECOUNTVALUE; } }
	//	造形数による増加
	[IgnoreDataMember] public int COEFF_BASECOUNTVALUE {
		// Multiplies baseCountValue by the COEFF_CITY entry for the current difficulty and
		// category, then truncates to int; for example, 7 times 1.5 gives 10.5, which is returned
		// as 10.
		get{ DOUBLE coefficient = ExtraConstants.COEFF_CITY[gameD.difficulty][this.category]; return (int)(double)((DOUBLE)(float)this.baseCountValue * coefficient); }
	}
	//	造形による生産量
	[IgnoreDataMember] public int PRODUCTION {
		get{ 
			// 生産量
			int raito = ExtraConstants.RANKBOUNUS_DOMESTIC[gameD.difficulty][this.category]; 
			int add = ExtraConstants.ADD_BASE[gameD.difficulty][this.category]; 
			// Uses the clamped rank, so production grows linearly from the table's add value; for
			// example, rank 3 with raito 4 and add 2 yields 14.
			return this.rank * raito + add;
		}
	}

	/// <summary>
	/// Reading dat's getters clamps dat's own fields in place before their values are copied here.
	/// </summary>
	public void Set (BaseInfo dat) {
		this._category = dat.category;
		this._rank = dat.rank;
		this._coefficient = DataSetDef.ListCopy <DOUBLE> (dat.coefficient);
		this._type = DataSetDef.ListCopy <int> (dat.type);
		this.baseCount = dat.baseCount;
		this.baseCountValue = dat.baseCountValue;
	}
}	// BaseInfo
}
