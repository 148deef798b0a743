using UnityEngine;

namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// ログコントロールデータ
	/// </summary>
	public class  LogControlData
	{
		//
		//public member
		//
		public string text=string.Empty;
		/// <summary>
		/// "stop" is never kept here; SetData turns it into an empty string, which means no voice.
		/// </summary>
		public string voice=string.Empty;
		public string name=string.Empty;
		/// <summary>
		/// -1 is the default channel when no voice data has been set.
		/// </summary>
		public int channel=-1;

		//
		//public method
		//
		public LogControlData(){

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="CoreSystem.AdvSystem.LogControlData"/> class.
		/// </summary>
		/// <param name="nm">Nm.</param>
		/// <param name="tx">Tx.</param>
		/// <param name="vc">Vc.</param>
		/// <param name="ch">Ch.</param>
		public LogControlData(string nm,string tx,string vc,int ch){
			SetData(nm,tx,vc,ch);
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="nm">Nm.</param>
		/// <param name="tx">Tx.</param>
		/// <param name="vc">Vc.</param>
		/// <param name="ch">Ch.</param>
		public void SetData(string nm,string tx,string vc,int ch){
			// An empty voice hides the voice icon in the log panel and blocks playback.
			if(vc=="stop")vc=string.Empty;

			this.text=tx;
			this.voice=vc;
			this.name=nm;
			this.channel=ch;
		}
	}
}
