using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
	//マップ基本データ (拠点1つ分)
	[DataContract]
	public class MapBaseDataSet : DataSetBase
	{
		//管理種別
		public enum Admin
		{
			none = 0,
			start,
			end,
		}

		[DataMember] public int id;					//拠点ID
		[DataMember] public string name;			//拠点名
		[DataMember] public int difficulty;			//難易度
		[DataMember] public int group;				//グループ
		[DataMember] public int admin;				//管理種別(Admin)
		[DataMember] public int dominion;			//支配勢力
		[DataMember] public int structure;			//施設(本拠地)
		[DataMember] public bool head;				//本拠地か
		[DataMember] public float posX;				//位置
		[DataMember] public float posY;
		[DataMember] public float posZ;
		[DataMember] public List<int> link;			//隣接拠点ID(-1:無し)
		[DataMember] public List<int> linkm;		//隣接のロック(0:無し 1:ロック)
		[DataMember] public List<int> linkcnd;		//ロック解除条件(0:拠点 1:アイテム)
		[DataMember] public List<string> linkvalues;//ロック解除条件の値
		[DataMember] public List<string> corps;		//いる部隊ID
		[DataMember] public List<float> corpp;		//部隊の出現率
		[DataMember] public List<int> material;		//資源(食料、魔力、資材、資金 -1:無し)
		[DataMember] public string code;			//アイテム抽選コード
		[DataMember] public string option;			//オプション

		public MapBaseDataSet(){
			id = DataSetDef.NONINDEX;
			name = DataSetDef.NULL;
			link = DataSetDef.SetInitialize(6, DataSetDef.NONINDEX);
			linkm = DataSetDef.SetInitialize(6, 0);
			linkcnd = DataSetDef.SetInitialize(6, 0);
			linkvalues = DataSetDef.SetInitialize(6, DataSetDef.NULL);
			corps = DataSetDef.SetInitialize(3, DataSetDef.NULL);
			corpp = DataSetDef.SetInitialize(3, 0.0f);
			material = DataSetDef.SetInitialize(4, DataSetDef.NONINDEX);
			code = DataSetDef.NULL;
			option = DataSetDef.NULL;
		}

		public void Set(MapBaseDataSet d){
			id = d.id;
			name = d.name;
			difficulty = d.difficulty;
			group = d.group;
			admin = d.admin;
			dominion = d.dominion;
			structure = d.structure;
			head = d.head;
			posX = d.posX;
			posY = d.posY;
			posZ = d.posZ;
			link = DataSetDef.ListCopy(d.link);
			linkm = DataSetDef.ListCopy(d.linkm);
			linkcnd = DataSetDef.ListCopy(d.linkcnd);
			linkvalues = DataSetDef.ListCopy(d.linkvalues);
			corps = DataSetDef.ListCopy(d.corps);
			corpp = DataSetDef.ListCopy(d.corpp);
			material = DataSetDef.ListCopy(d.material);
			code = d.code;
			option = d.option;
		}
	}

	//マップヘッダーデータ (マップ1枚分)
	[DataContract]
	public class MapBaseHeadDataSet : DataSetBase
	{
		//本拠地の施設
		public enum HeadquartersIndex
		{
			none = 0,
			castle,
		}

		[DataMember] public string name;			//マップ名
		[DataMember] public int mode;				//0:通常 1:イベント戦
		[DataMember] public int start;				//開始拠点
		[DataMember] public int winData;			//勝利カウント
		[DataMember] public string talk;			//会話データ
		[DataMember] public List<string> scene;		//シーン名 (フェーズ毎)
		[DataMember] public List<string> bgm;		//BGM (フェーズ毎)
		[DataMember] public List<int> groups;		//グループの有効(1)
		[DataMember] public List<string> enemys;	//敵部隊ID
		[DataMember] public List<float> centerpos;	//カメラ中心
		[DataMember] public List<float> limitpos;	//カメラ移動範囲

		public MapBaseHeadDataSet(){
			name = DataSetDef.NULL;
			talk = DataSetDef.NULL;
			scene = new List<string>();
			bgm = new List<string>();
			groups = new List<int>();
			enemys = new List<string>();
			centerpos = new List<float>();
			limitpos = new List<float>();
		}

		public void Set(MapBaseHeadDataSet d){
			name = d.name;
			mode = d.mode;
			start = d.start;
			winData = d.winData;
			talk = d.talk;
			scene = DataSetDef.ListCopy(d.scene);
			bgm = DataSetDef.ListCopy(d.bgm);
			groups = DataSetDef.ListCopy(d.groups);
			enemys = DataSetDef.ListCopy(d.enemys);
			centerpos = DataSetDef.ListCopy(d.centerpos);
			limitpos = DataSetDef.ListCopy(d.limitpos);
		}
	}
}
