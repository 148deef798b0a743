/*
 * Builds a GameInfoData snapshot of chapter, gold, magic, SP and mission. The base class returns
 * fixed sample numbers, and the derived class overrides it to read the saved game data and the
 * player's party instead.
 */
namespace FunctionSets {
	/// <summary>
	/// ゲーム情報
	/// </summary>
	public class GameInfoData {
		public int chapter;
		public StatusValueData gold;
		public StatusValueData magic;
		public StatusValueData sp;
		public MissionsData mission;

		public GameInfoData()
		{
			chapter = 0;
			gold = new StatusValueData();
			magic = new StatusValueData();
			sp = new StatusValueData();
			// Stays null unless a caller fills it, so readers must check it before use.
			mission = null;
		}

	}

	/// <summary>
	/// ゲームデータJunction
	/// 基本データはJunctionでユーザーデータはFunctionで確保する
	/// </summary>
	public class GamedataJunction : FunctionSetBase {
		public virtual GameInfoData GetGameInfoData()
		{
			GameInfoData d = new GameInfoData();

			d.chapter = 1;
			d.gold.now = 123456;
			d.gold.max = 999999;
			d.magic.now = 123456;
			d.magic.max = 999999;
			d.sp.now = 45;
			d.sp.max = 100;
			
			return d;
		}
	}

	public class GamedataJunctionFunction : GamedataJunction {
		public override GameInfoData GetGameInfoData()
		{
			var gamedata = UserDataSet.Save.gameData;
			var d = new GameInfoData();

			d.chapter = gamedata.chapter;
			d.gold.now = gamedata.resource[0];
			d.gold.max = DataSetDef.MAX_GAMEDATA_RESOURCE;
			d.magic.now = gamedata.resource[1];
			d.magic.max = DataSetDef.MAX_GAMEDATA_RESOURCE;
			// Integer division drops the remainder, so a gauge of 457 gives sp.now 45 against a
			// max of 100.
			d.sp.now = _user.partys.player.gauge / 10;
			d.sp.max = 100;
			d.sp.add = _user.partys.player.stock;

			// With no mission string, d.mission keeps the null set by the constructor.
			if (!string.IsNullOrEmpty(gamedata.mission)) {
				d.mission = new MissionsData();
				MissionJunctionFunction junc = new MissionJunctionFunction();
				junc.GetData(d.mission, gamedata.missionData);
			}
			return d;
		}
	}

}
