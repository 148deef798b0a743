/*
 * Stores a week index and a time-of-week index as a serializable pair. Every constructor, Set and
 * SetTime overload ends up in the week and time setters. Those setters store values as given,
 * while the getters clamp them to the DataSetDef bounds. IncTime advances time and rolls over into
 * the next week. GetWeekCoef builds a coefficient from how each given code relates to the current
 * week.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;

namespace DataSet{
	[DataContract]
	public class WeekTime : DataSetBase{
		public WeekTime(){
			this.week = DataSetDef.MIN_WEEK;
			this.time = DataSetDef.MIN_TIME;
		}

		public WeekTime(int wk, int tm){
			this.week = wk;
			this.time = tm;
		}

		/// <summary>
		/// Index 0 is the week and index 1 is the time, and any further elements are ignored.
		/// </summary>
		public WeekTime(List<int> startTime){
			this.week = startTime[0];
			this.time = startTime[1];
		}
		public WeekTime(double[] startTime){
			// The int casts drop the fractions, so {2.9, 1.5} becomes week 2 and time 1 before
			// clamping.
			this.week = (int)startTime[0];
			this.time = (int)startTime[1];
		}

		public WeekTime(WeekTime dat){
			this.week = dat.week;
			this.time = dat.time;
		}

		/// <summary>
		/// The raw fields are what gets serialized, so a stored value may be out of range until a
		/// getter reads it.
		/// </summary>
		[DataMember]
		private int _week;
		[DataMember]
		private int _time;

		[IgnoreDataMember]
		public int week{
			get{
				// The clamped value is assigned back, so reading the property also corrects the
				// stored field.
				return _week = Math.Min(DataSetDef.MAX_WEEK, Math.Max(DataSetDef.MIN_WEEK, _week));
			}
			set{
				_week = value;
			}
		}

		[IgnoreDataMember]
		public int time{
			get{
				return _time = Math.Min(DataSetDef.MAX_TIME, Math.Max(DataSetDef.MIN_TIME, _time));
			}
			set{
				_time = value;
			}
		}

		public void Set(int wk,int tm){
			this.week = wk;
			this.time = tm;
		}
		public void Set(WeekTime dat){
			this.week = dat.week;
			this.time = dat.time;
		}

		public bool Day{
			get{ return this.time==0;}
		}

		[IgnoreDataMember]
		public string GetWeekS{
			get{ return DataSetDef.STR_WEEK[this.week];}
		}
		[IgnoreDataMember]
		public string GetTimeS{
			get{ return DataSetDef.STR_TIME[this.time]; }
		}
		[IgnoreDataMember]
		private double[] GetTimeList{
			// A new array is built on each access, so changing it does not affect this instance.
			get{ return new double[]{this.week, this.time}; }
		}

		public double[] GetTime(){
			return this.GetTimeList;
		}

		public double[] SetTime(WeekTime wktm){ 
			return this.SetTime(wktm.week, wktm.time);
		}
		public double[] SetTime(double[] wktm){
			return this.SetTime((int)wktm[0], (int)wktm[1]);
		}
		public double[] SetTime(List<int> wktm){
			return this.SetTime(wktm[0], wktm[1]);
		}
		public double[] SetTime(double wk, double tm){
			return this.SetTime((int)wk,(int)tm);
		}
		public double[] SetTime(int wk,int tm){
			this.week = wk;
			this.time = tm;
			return this.GetTimeList;
		}
		public double[] IncTime(){
			// At MAX_TIME and MAX_WEEK, both values wrap to their minimums; below MAX_TIME, only
			// time advances.
			if(this.time == DataSetDef.MAX_TIME){
				this.time = DataSetDef.MIN_TIME;
				if(this.week == DataSetDef.MAX_WEEK){
					this.week = DataSetDef.MIN_WEEK;
				}else{
					this.week++;
				}
			}else{
				this.time++;
			}
			return this.GetTimeList;
		}

		public int GetWeekCoef(List<int> divine){
			int cf = DataSetDef.RATE100;
			// Each code adds on its own, so a repeated code counts twice, and an empty list
			// returns RATE100.
			foreach(int dv in divine){
				int ret = this.CheckWeekCoef(dv);
				if(ret == -1)
					cf += DataSetDef.DEG_WEEK;
				else if(ret == 1)
					cf += DataSetDef.ENH_WEEK;
			}
			return cf;
		}
		public int CheckWeekCoef(int divine){
			int ret = 0;
			// A code of -1 gives 0. A code equal to the week gives 1, its partner in the pairs
			// 0/1, 2/3, 4/5 gives -1, and any other gives 0; for example, week 3 with code 2 gives
			// -1.
			if(divine != -1){
				if(this.week == 0 && divine == 0 ||
				   this.week == 1 && divine == 1 ||
				   this.week == 2 && divine == 2 ||
				   this.week == 3 && divine == 3 ||
				   this.week == 4 && divine == 4 ||
				   this.week == 5 && divine == 5){
					ret = 1;
				}else if(this.week == 0 && divine == 1 ||
				         this.week == 1 && divine == 0 ||
				         this.week == 2 && divine == 3 ||
				         this.week == 3 && divine == 2 ||
				         this.week == 4 && divine == 5 ||
				         this.week == 5 && divine == 4 ){
					ret = -1;
				}
			}
			return ret;
		}
		public string GetTag() {return this.GetTag(5);}
		public string GetTag(int val){ 
			return ""
				+"round value="+val.ToString()
				+" week="+this.week.ToString()
				+" time="+this.time.ToString();
	  	}
	}
}
