/*
 * User data for a save slot: static master tables read from datasets, plus serialized player
 * control objects. ReadMasterData runs first in MoundAsset, on load and on reset. OnDataReset
 * replaces every player object from the master data, while OnLoaded keeps the loaded objects but
 * rebuilds dictionaries and unit statuses. UpdateDic refreshes the unit, item and active-skill
 * dictionaries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using DataSet;

/// <summary>
/// ユーザーデータ (プレイヤーのデータとマスターデータ)
/// </summary>
public partial class UserDataSet
{
	//=============================================================================
	// マスターデータ (CSV、セーブしない)
	//=============================================================================

	public static LDUnitDataSet unitDataSet;
	public static LDItemDataSet itemDataSet;
	public static LDMissionDataSet missionDataSet;
	public static LDPassiveDataSet passiveDataSet;
	public static LDScriptEventDataSet scriptEventDataSet;
	/// <summary> マップの敵部隊 (マップ読み込み時に設定) </summary>
	public static LDDivisionDataSet enemyDivisions;
	/// <summary> スキルの複製用文字列 (部隊インデックス毎) </summary>
	public static Dictionary<int, List<string>> skillsStrDic = new Dictionary<int, List<string>>();

	//=============================================================================
	// プレイヤーのデータ
	//=============================================================================

	[DataMember]
	public UnitDataControl unitData = new UnitDataControl();
	[DataMember]
	public DivisionDataControl divisions = new DivisionDataControl();
	[DataMember]
	public PartyDataControl partys = new PartyDataControl();
	[DataMember]
	public ItemDataControl itemData = new ItemDataControl();
	[DataMember]
	public ForceData forceData = new ForceData();
	[DataMember]
	public ActiveSkillDataControl activeSkill = new ActiveSkillDataControl();
	[DataMember]
	public HeroineDataControl heroineData = new HeroineDataControl();
	[DataMember]
	public MapDataControl mapData = new MapDataControl();

	/// <summary> スキルクラスの一覧 (セーブしない) </summary>
	[IgnoreDataMember]
	public SkillConfig.SkillListControl skillList
	{
		// Built on first read and never saved, so a loaded object creates its list on demand.
		get { return _skillList = _skillList ?? new SkillConfig.SkillListControl(); }
	}
	SkillConfig.SkillListControl _skillList;

	/// <summary>
	/// マスターデータを読み込む (読み込み済みなら何もしない)
	/// </summary>
	public static void ReadMasterData()
	{
		// unitDataSet serves as the loaded flag; once it is set, later calls return at once and
		// reuse the tables already read.
		if (unitDataSet != null)
		{
			return;
		}
		unitDataSet = LDUnitDataSet.ReadDataSet();
		itemDataSet = LDItemDataSet.ReadDataSet();
		missionDataSet = LDMissionDataSet.ReadDataSet();
		passiveDataSet = LDPassiveDataSet.ReadDataSet();
		scriptEventDataSet = LDScriptEventDataSet.ReadDataSet();
		// The results of these reads are not kept in fields here; the reset code below reaches two
		// of them through their Instance properties.
		LDActiveSkillDataSet.ReadDataSet();
		LDHeroineDataSet.ReadDataSet();
		LDMapBaseDataSet.ReadDataSet();
		LDDropDataSet.ReadDataSet();
		LDEnemyPartyDataSet.ReadDataSet();
		LDRecipeDataSet.ReadDataSet();
		LDMedalDataSet.ReadDataSet();
		LDSkillInformationDataSet.ReadDataSet();
		LDDialogScriptDataSet.ReadDataSet();
	}

	/// <summary>
	/// 難易度の敵パーティデータを読む (難易度別が無ければ共通)
	/// </summary>
	public void ReadEnemyPartyDataSet()
	{
		// For example, difficulty 2 looks for dataset/LDEnemyPartyDataSet_2; if Resources has no
		// such text asset, the shared file is read instead.
		string path = "dataset/LDEnemyPartyDataSet_" + gameData.difficulty;
		if (Resources.Load<TextAsset>(path) == null)
		{
			path = "dataset/LDEnemyPartyDataSet";
		}
		LDEnemyPartyDataSet.ReadDataSet(path);
	}

	/// <summary>
	/// 起動時: 関数群の生成
	/// </summary>
	public override void Awake()
	{
		FunctionSet.Initialize();
		FunctionDataSet.Initialize();
	}

	/// <summary>
	/// アセット読み込み時: マスターデータの読み込み
	/// </summary>
	public override IEnumerator MoundAsset()
	{
		ReadMasterData();
		yield break;
	}

	/// <summary>
	/// ユーザーデータの開始 (起動時とタイトル): マスターデータから新しいゲームデータを作る
	/// </summary>
	public override void Start()
	{
		OnDataReset();
	}

	/// <summary>
	/// ロード時: 辞書の作り直し
	/// </summary>
	public override void OnLoaded(bool load)
	{
		// This call costs nothing when the master data is already read, because ReadMasterData
		// returns early.
		ReadMasterData();
		UpdateDic();
		unitData.UpdateSet();
		// スキルはセーブされないので能力と一緒に作り直す
		foreach (List<UnitData> list in new[] { unitData.player, unitData.soushin, unitData.equip })
		{
			// Only the player, soushin and equip lists are refreshed, each unit with its own
			// dominion.
			list.ForEach(ud => ud.GetStatusRefresh(ud.dominion));
		}
	}

	/// <summary>
	/// ゲーム開始時
	/// </summary>
	public override void OnGameStart()
	{
		UpdateDic();
	}

	/// <summary>
	/// ゲームデータの初期化 (マスターデータから作り直す)
	/// </summary>
	public override void OnDataReset()
	{
		ReadMasterData();
		// Each object is replaced rather than cleared, so any old reference kept elsewhere still
		// sees the old data.
		gameData = new GameData();
		unitData = new UnitDataControl();
		divisions = new DivisionDataControl();
		partys = new PartyDataControl();
		itemData = new ItemDataControl(itemDataSet);
		itemData.UpdateActiveDic();
		forceData = new ForceData();
		activeSkill = new ActiveSkillDataControl();
		// Active skills and heroines are seeded from master Instances that ReadMasterData loaded
		// above, so that call must come first.
		activeSkill.CreatActiveSkillData(LDActiveSkillDataSet.Instance);
		activeSkill.UpdateActiveDic();
		heroineData = new HeroineDataControl(LDHeroineDataSet.Instance);
		mapData = new MapDataControl();
		skillsStrDic.Clear();
		// FunctionDataSet is created here if Awake has not run yet, since CreateUnitData needs its
		// Instance.
		if (FunctionDataSet.Instance == null)
		{
			FunctionDataSet.Initialize();
		}
		FunctionDataSet.Instance.unitDataF.CreateUnitData();
		// Dictionaries are rebuilt last, after CreateUnitData has filled the unit data.
		UpdateDic();
	}

	/// <summary>
	/// セーブ情報: ミッション達成数、資源、ミッション名と説明
	/// </summary>
	public override void SetSaveInfomationData(UserSavedataAttach at, bool pt)
	{
		base.SetSaveInfomationData(at, pt);
		at.values["missionClear"] = gameData.missionClear;
		// gameData.resource needs at least two entries, or this indexing throws.
		at.values["resource0"] = gameData.resource[0];
		at.values["resource1"] = gameData.resource[1];
		at.values["name"] = gameData.missionData.name;
		at.values["comment"] = gameData.missionData.comments;
	}

	/// <summary>
	/// 検索用辞書の更新
	/// </summary>
	public void UpdateDic()
	{
		unitData.UpdateActiveDic();
		itemData.UpdateActiveDic();
		activeSkill.UpdateActiveDic();
	}
}
