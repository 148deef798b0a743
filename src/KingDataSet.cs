using System;
using UnityEngine;
using DataSet;
public partial class UserDataSet
{
	//王様(マップ移動やその他の実行権)データのセーブ
	[Serializable]
	public class KingDataSet
	{
		//選択中マス(アクション実行中のマス)
		//実行を終えれば乗っ取ってもOK
		//選択解除は実行権返却と連動
		public DivisionData power;

		//KingDataSetのパブリックコンストラクタ
		public KingDataSet(){
		}
	}
}
