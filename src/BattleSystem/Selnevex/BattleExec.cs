/*
 * Turns battle state into encoded string tags for the presentation layer: a field register tag,
 * per-slot unit sprite and status tags, per-action skill tags, round-end damage tags, conversation
 * tags and a result tag. Each builder fills a code object (RegisterCode, StatusCode, SpriteCode,
 * ActionCode, ScriptCode, ResultCode) from calc's battle parties, the save data and view's unit
 * script table, then calls Encode. The Set* methods append to the shared public tags list;
 * InitBattleUnit clears that list and fills it with register, unit and field tags followed by
 * "makeStart". The action, round-end and result builders also write HP, MP, deaths and rewards
 * back to the units and save data while building tags, so calling one twice applies those changes
 * twice.
 */
using BattleSystem.Selnevex.Webio;
using CoreSystem;
using DataSet;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// Unity component whose serialized view, calc and ctrl references are dereferenced without
    /// null checks by most builders, so they must be wired in the Inspector before any tag is made;
    /// testcode is read only by the (int, int) overload of CreateActionTagList.
    /// </summary>
    public class BattleExec : MonoBehaviour
    {
        /// <summary>
        /// テスト用。
        /// </summary>
        [SerializeField]
        TestMain testcode;

        /// <summary>
        /// テキストモード時のみ
        /// </summary>
        [SerializeField]
        BattleView view;

        /// <summary>
        /// UI用。
        /// </summary>
        [SerializeField]
        BattleControl ctrl;

        /// <summary>
        /// ゲーム用。
        /// </summary>
        [SerializeField]
        BattleCalc calc;

        /// <summary>
        /// UI用。
        /// </summary>
        [SerializeField]
        UiHandler ui;

        /// <summary>
        /// ターン毎に発生する持続系スキル。
        /// </summary>
        List<string> continualFX = new List<string>
        {
            "52S_Explode01",
            "52S_Explode01",
        };

        /// <summary>
        /// UnityのInspector表示用。
        /// </summary>
        [HideInInspector]
        public List<string> tags;

        /// <summary>
        /// 演算処理との互換用。
        /// </summary>
        public CommandList InputCommandList = new CommandList();

        /// <summary>
        /// 演算処理との互換用。
        /// </summary>
        public CommandList inputUnitList = new CommandList();

        /// <summary>
        /// 攻撃カットインを再生するかどうか。
        /// </summary>
        bool isCutin = false;

        /// <summary>
        /// 状態異常を検索するためのスキルIDリスト。
        /// </summary>
        List<string> ailmentID = new List<string>();

        /// <summary>
        /// テロップ表示させないスキルID。
        /// </summary>
        List<string> hideIDList = new List<string>{ "SB001","SB002","SB003","SB004","SB006","SA001","SA002","SA003","SA004","SA005","SA006","SA007","SA009","SA010","SA011","SA012","SA013","SA014","SA015","SA016","SA017","SA018","SA019","SA021","SA022","SA023","SA024","SF001" };

        /// <summary>
        /// テロップ表示させないスキルID（条件付き）。
        /// </summary>
        List<string> delIDList = new List<string> { "AC008","SA008" };

        /// <summary>
        /// ゲームデータへのアクセス権。
        /// </summary>
        GameData gamedata { get { return UserDataSet.Save.gameData; } }

        /// <summary>
        /// 隊員データへのアクセス権。
        /// </summary>
        UnitDataControl unitdata { get { return UserDataSet.Save.unitData; } }

        /// <summary>
        /// 部隊データへのアクセス権。
        /// </summary>
        DivisionDataControl divisions { get { return UserDataSet.Save.divisions; } }

        /// <summary>
        /// ユニットデータファイルへのアクセス権。
        /// </summary>
        LDUnitDataSet unitDataSet { get { return UserDataSet.unitDataSet; } }

        /// <summary>
        /// アイテムデータへのアクセス権。
        /// </summary>
        ItemDataControl itemDC { get { return UserDataSet.Save.itemData; } }

        /// <summary>
        /// 状態異常系と好影響スキルの派生のみを取得する処理。
        /// </summary>
        List<string> GetAilmentSkills(UnitData ud)
        {
            // The result keeps the order of the unit's skill list and holds each id once; an id is
            // taken only if ailmentID also contains it. Example: skills X, Y, X with ailmentID
            // holding only X give [X].
            var list = new List<string>();
            foreach (var sk in ud.skills.skills.skill)
            {
                // FindIndex on the result list skips ids already collected, so a skill listed
                // twice still appears once.
                if (list.FindIndex(a => a == sk.id) == -1)
                {
                    if (ailmentID.Find(a => a == sk.id) != null)
                    {
                        list.Add(sk.id);
                    }
                }
            }
            return list;
        }
        
        /// <summary>
        /// 戦場全体に対する処理を登録する。
        /// </summary>
        public void SetTagRegister()
        {
            // Appends without clearing, so the caller clears tags first; InitBattleUnit does this
            // before calling it.
            tags.AddRange(TagRegister());
        }

        /// <summary>
        /// 戦場全体に対する処理を作成する。
        /// </summary>
        List<string> TagRegister()
        {
            // Produces a one-entry list: a single RegisterCode carrying time, scene, point, BGM, a
            // spoken line, ambient sound, camera size class, camera clear flags, sky number and
            // both sides' gauge values.
            var tag = new List<string>();

            var code = new RegisterCode();

            code.name = string.Empty;
            code.time = gamedata.weekTime.time;
            code.scene = gamedata.battleData.field;
            code.point = gamedata.battleData.point;
            code.music = GetBGM();
            // Getvoice keeps drawing random members until it gets a non-empty line, so this call
            // does not return until one is found.
            code.voice = Getvoice();
            code.sound = GetSound();
            code.camera = GetCameraPos();
            code.flag = (int)view.cameraClearFlags;
            code.sky = view.skyNo;

            //ムゲンは扱いが違うのでこちらで設定
            calc.BTL_Player.SetGauge(0, 0);
            // Both sides' gauges are set to zero before CalcGauge is called; the player value is
            // then computed from specialGauge entries 1 and 0, the enemy value from entry 2.
            calc.BTL_Enemy.SetGauge(0, 0);
            code.gaugeP = calc.BTL_Player.CalcGauge(calc.specialGauge[1], calc.specialGauge[0]);
            code.gaugeE = calc.BTL_Enemy.CalcGauge(calc.specialGauge[2]);

            // Encode flattens the filled RegisterCode into the single string this method returns.
            tag.Add(code.Encode());

            return tag;
        }
        
        /// <summary>
        /// エネミーごとに設定されているBGMを取得する
        /// </summary>
        string GetBGM()
        {
            string music = string.Empty;            

            // The enemy party entry is looked up by gamedata.battleData.enemyData; only its music
            // field is used, and the initial empty string is always overwritten.
            EnemyPartyDataSet eds = LDEnemyPartyDataSet.Instance[gamedata.battleData.enemyData];

            music = eds.music;           
            Debug.Log("BGM:" + music);

            return music;
        }
        
        /// <summary>
        /// Picks a random battle line for the register tag. Each pass draws a slot from 0 to
        /// SIZE_MEMBER - 1; a continue inside do-while jumps to the while test, and since voice is
        /// still empty the loop draws again. The loop ends only when a living member's script entry
        /// yields a non-empty line, so at least one such member must exist.
        /// </summary>
        string Getvoice()
        {
            var voice = string.Empty;

            do
            {
                var i = UnityEngine.Random.Range(0, DataSetDef.SIZE_MEMBER);
                // Empty and dead slots are rejected before the script lookup, which reads units[0]
                // of the division.
                if (calc.BTL_Player.division[i].IsNull()) { continue; }
                if (calc.BTL_Player.division[i].DEATH) { continue; }

                if (gamedata.route == 2)
                {
                    // On route 2 the line is always inBattle[3]; the script entry is matched by
                    // the first unit's name, and a Find that returns null would throw here.
                    voice = view.LDunitScriptDataSet.Find((a) => a.name == calc.BTL_Player.division[i].units[0].unitDatas.name).inBattle[3];
                }
                else
                {
                    // The int overload of Random.Range excludes its upper bound, so this picks
                    // inBattle[0], [1] or [2].
                    voice = view.LDunitScriptDataSet.Find((a) => a.name == calc.BTL_Player.division[i].units[0].unitDatas.name).inBattle[UnityEngine.Random.Range(0, 3)];
                }
            }
            while (voice.IsEmpty());

            return voice;
        }

        /// <summary>
        /// 序章用。環境音を取得するだけ。
        /// </summary>
        string GetSound()
        {
            // Always the first ambient sound in DataSetDef.STR_BATTLE_SOUNDS.
            var s = DataSetDef.STR_BATTLE_SOUNDS[0];
            return s;
        }

        /// <summary>
        /// Returns the largest size class among the enemy divisions' first units: 小 0, 中 1, 大 2, 巨
        /// 3. The continue statements inside the switch continue the foreach, so a smaller size
        /// never lowers a larger result. Trace 中, 小, 大: 1, then 小 sees res &gt; 0 and is skipped,
        /// then 大 gives 2. With no enemies or only unknown size labels the result stays 0.
        /// </summary>
        public int GetCameraPos()
        {
            var res = 0;

            foreach (var d in calc.BTL_Enemy.division)
            {
                // Null slots are skipped; otherwise only units[0] decides the division's size.
                if (d.IsNull()) continue;

                switch (d.units[0].unitDatas.size)
                {
                    case "小":
                        if (res > 0) continue; res = 0;
                        break;
                    case "中":
                        if (res > 1) continue; res = 1;
                        break;
                    case "大":
                        if (res > 2) continue; res = 2;
                        break;

                    case "巨":
                        // 巨 sets 3 unconditionally, and every other case is skipped once res is 3.
                        res = 3;
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// 戦場にユニットを表示させる。プレイヤー側。
        /// </summary>
        public List<string> CreateTagUnitsPlayer(string pattern, bool voice)
        {
            // Emits one StatusCode per player slot, SIZE_MEMBER in all; empty slots still get a
            // disabled tag so the receiver sees every slot index. When voice is true the first
            // unit's entryComm is attached.
            var tag = new List<string>();

            var status = new List<string>();

            for (int i = 0; i < DataSetDef.SIZE_MEMBER; i++)
            {
                // Status
                var code = new StatusCode();
                code.pattern = pattern;
                code.num = i;
                code.side = 0;
                // only is set on player status tags here; CreateTagUnits leaves it unset on enemy
                // status tags.
                code.only = true;

                if (calc.battleParty[0].division[i].IsNull())
                {
                    code.enable = false;
                    tag.Add(code.Encode());
                    continue;
                }

                var div = calc.battleParty[0].division[i];

                if (voice)
                {
                    code.voice = calc.battleParty[0].division[i].units[0].unitDatas.entryComm;
                }

                code.enable = true;
                code.marker = true;
                code.ailment = new List<string>();

                // GetStatus returns a list read by position: entries 0 to 3 go to status, 4 and 6
                // to hp, 5 and 7 to mp, giving hp = [rr[4], rr[6]] and mp = [rr[5], rr[7]]; every
                // status tag built from GetStatus in this class uses this layout.
                var rr = FunctionDataSet.Instance.calcStatusF.GetStatus(div);

                code.status.Add(rr[0]);
                code.status.Add(rr[1]);
                code.status.Add(rr[2]);
                code.status.Add(rr[3]);

                code.hp.Add(rr[4]);
                code.mp.Add(rr[5]);
                code.hp.Add(rr[6]);
                code.mp.Add(rr[7]);

                Debug.Log(" STATUS: " + string.Join("/", rr.ConvertAll(a => a.ToString()).ToArray()));

                // The face id is the unit's image string parsed as an integer, so a non-numeric
                // image throws FormatException; the second face entry is 0.
                code.face.Add(int.Parse(div.units[0].unitDatas.image));
                code.face.Add(0);
                tag.Add(code.Encode());
            }
            return tag;
        }

        /// <summary>
        /// 戦場にユニットを表示させる。いったんここに記述しているが実質CreateとRemoveが可能。
        /// </summary>
        public void SetTagUnits(string pattern)
        {
            // Appends to tags; with pattern "Create" this includes enemy sprite tags, with other
            // patterns occupied enemy slots get status tags only.
            tags.AddRange(CreateTagUnits(pattern));
        }

        /// <summary>
        /// 戦場にユニットを表示させる。いったんここに記述しているが実質CreateとRemoveが可能。
        /// </summary>
        public List<string> CreateTagUnits(string pattern)
        {
            // Starts with the player status tags from CreateTagUnitsPlayer without entry voices,
            // then adds the enemy slot tags on side 1, so player tags always come first.
            var tag = new List<string>();
            tag.AddRange(CreateTagUnitsPlayer(pattern, false));           

            // spawn counts only occupied enemy slots while num keeps the slot index. Example:
            // slots empty, A, empty, B give A num 1 spawn 0 and B num 3 spawn 1.
            for (int i = 0, spawn = 0; i < DataSetDef.SIZE_MEMBER; i++)
            {
                // Sprite
                var code = new SpriteCode();

                // Status
                var sub = new StatusCode();
                sub.pattern = pattern;

                // corresponds to the division indexes (rather than grid)
                code.num = sub.num = i;
                sub.side = 1;

                if (calc.battleParty[1].division[i].IsNull())
                {
                    // Empty enemy slots emit both a disabled sprite tag and a disabled status tag,
                    // whatever the pattern.
                    code.enable = sub.enable = false;
                    tag.Add(code.Encode());
                    tag.Add(sub.Encode());
                    continue;
                }

                var div = calc.battleParty[1].division[i];

                code.enable = sub.enable = true;
                code.spawn = spawn++;
                code.index = 0;
                code.name = div.unique;
                code.image = div.units[0].unitDatas.image;
                code.hits = 0;
                // The marker comes from the enemy party data for the same slot index and is shared
                // by the sprite and status tags.
                code.marker = sub.marker = calc.battleParty[1].EnemyPartyData.member[i].mark;
                // Both tags are given the same list instance.
                sub.ailment = code.ailment = new List<string>();
                // Maps the size label to the same 0 to 3 classes GetCameraPos uses; any other
                // label leaves size at its default.
                switch (div.units[0].unitDatas.size)
                {
                    case "小": code.size = 0; break;
                    case "中": code.size = 1; break;
                    case "大": code.size = 2; break;
                    case "巨": code.size = 3; break;
                }
                var rr = FunctionDataSet.Instance.calcStatusF.GetStatus(div);

                sub.status.Add(rr[0]);
                sub.status.Add(rr[1]);
                sub.status.Add(rr[2]);
                sub.status.Add(rr[3]);

                // Same hp and mp layout as the player tags, only added in a different statement
                // order.
                sub.hp.Add(rr[4]);
                sub.hp.Add(rr[6]);
                sub.mp.Add(rr[5]);
                sub.mp.Add(rr[7]);

                Debug.Log("自動ターゲット設定[" + i + "]=" + view.statusGroupCtrlEnemy.target);
                sub.target = false;
                // Only the slot equal to view.statusGroupCtrlEnemy.target is marked as target;
                // every other slot is set to false.
                if (view.statusGroupCtrlEnemy.target == i)
                {
                    sub.target = true;
                    Debug.Log("ターゲット決定[" + i + "]：" + view.statusGroupCtrlEnemy.target);
                }

                sub.face.Add(int.Parse(div.units[0].unitDatas.image));
                sub.face.Add(0);
                sub.pattern = pattern;
                // Dead enemies carry life "Death"; living ones an empty string.
                sub.life = !div.DEATH ? string.Empty : "Death";

                // Sprite tags are sent only when creating; other patterns send just the status tag
                // for occupied slots.
                if (pattern == "Create") tag.Add(code.Encode());
                tag.Add(sub.Encode());
            }
            return tag;
        }

        /// <summary>
        /// 戦闘フィールドの初期化
        /// </summary>
        public void InitBattleField()
        {
            // Empties the shared tag list.
            tags.Clear();
        }

        /// <summary>
        /// 戦場にフィールド効果を適用させる。
        /// </summary>
        public void SetTagField()
        {
            tags.AddRange(CreateTagField());
        }

        /// <summary>
        /// 戦場にフィールド効果を適用させる。
        /// </summary>
        public List<string> CreateTagField()
        {
            var tag = new List<string>();

            return tag;
        }

        /// <summary>
        /// 防御コマンド。
        /// </summary>
        public List<string> TagDefend(bool se, UnitData ud, bool cutin, bool friendlyFire,bool damagedPhase)
        {
            Debug.Log("Tag生成：防御【" + ud.unique + "】");
            tags.Clear();
            return tags;
        }

        /// <summary>
        /// Returns the ids with duplicates removed, keeping first occurrences in order. Example: A,
        /// B, A gives A, B.
        /// </summary>
        List<string> GetAilmentID(List<string> id)
        {
            var list = new List<string>();
            foreach (var s in id)
            {
                if (list.FindIndex((a) => a == s) == -1) list.Add(s);
            }
            return list;
        }

        /// <summary>
        /// アサルトチェインカットイン作成
        /// </summary>
        public string CreateAssaultCutinTag(List<int> loc)
        {
            // loc holds player division indices in chain order. Each adds the "bu_" image of its
            // first unit and a voice: the first member uses speciality[0], later members
            // speciality[1]. FindIndex returns -1 when no script entry matches by name, and
            // indexing with -1 throws, so every unit in loc needs an entry.
            Debug.Log("アサルトチェインカットイン:"+ string.Join("/", loc.ConvertAll(a => a.ToString())
                .ToArray()));

            var code = new AssaultCutinCode();
            code.id = "AssaultCutin";
            for (int i = 0; i < loc.Count; i++)
            {
                code.image.Add("bu_"+calc.BTL_Player.division[loc[i]].units[0].unitDatas.image);

                var n = view.LDunitScriptDataSet.FindIndex((a) => a.name == calc.BTL_Player.division[loc[i]].units[0].unitDatas.name);

                if (i == 0)
                {
                    code.voice.Add(view.LDunitScriptDataSet[n].speciality[0]);
                }
                else
                {
                    code.voice.Add(view.LDunitScriptDataSet[n].speciality[1]);
                }
            }            

            return CreateCutinTag(code);
        }

        /// <summary>
        /// Encodes the given cutin code as it is.
        /// </summary>
        public string CreateCutinTag(AssaultCutinCode acc)
        {
            return acc.Encode();
        }

        /// <summary>
        /// ＭＰ不足テロップを作成する
        /// </summary>
        public List<string> CreateLackOfMpTagList(int n,FunctionDataSets.BattleCalcFunction.BTLInitiative data)
        {
            // Builds a single ActionCode named after the skill: side is 0 for a player attacker
            // and 1 otherwise, relative is the opposite, lack is true, type, color and hierarchy
            // are 0, and the face uses the attacker's small cutin image.
            Debug.Log($"＋＋＋ＭＰ不足タグ作成[{n}番]＋＋＋");
            var tag = new List<string>();

            var ac = new ActionCode();
            ac.index = $"ATT[!Lack of MP!]";
            ac.side = data.atk.PLAYER ? 0 : 1;
            ac.relative = !data.atk.PLAYER ? 0 : 1;
            ac.type = 0;
            ac.local = data.atk.legion;
            ac.name = data.asd.datas.name;
            ac.color = 0;
            ac.face = $"BtlCutinSmall_{data.atk.units[0].unitDatas.image}";
            ac.lack = true;
            ac.hierarchy = 0;
            tag.Add(ac.Encode());

            return tag;
        }

        /// <summary>
        /// 各スキルのテロップを作成する。
        /// </summary>
        /// <param name="n">何連目の行動なのか</param>
        /// <param name="data">計算処理されたデータ</param>
        /// <returns></returns>
        public List<string> CreateActionTagList(int n, FunctionDataSets.BattleCalcFunction.BTLInitiative data)
        {
            // Builds every tag for one skill action and applies its results: MP cost, damage,
            // healing, MP changes, counters, self-explosion and deaths are written back to
            // data.atk and the targets here. For each effect it creates one attacker ActionCode,
            // and per target and hit one defender ActionCode and one StatusCode, files them by
            // hierarchy, then renumbers the non-empty groups and encodes them in group order.
            // sb001 ids count as 回復 and sb004 ids as 支援.
            List<string> sb001 = new List<string>(){ "SB001", "SB002", "SB003" };
            List<string> sb004 = new List<string>() { "SB004", "SB005", "SB006" };
            var tag = new List<string>();

            // The bucket names do not follow the side: all three families are filed by hierarchy 0
            // 攻撃, 1 異常, 2 回復, 3 支援. Attacker tags go to t_playerCA, t_enemyCA, t_playerAA,
            // t_enemyAA; defender tags to t_playerOA, t_enemyOA, t_playerIA, t_enemyIA; status
            // tags to t_playerAS, t_enemyAS, t_playerCS, t_enemyCS, each in that hierarchy order.
            var t_playerCA = new List<ActionCode>();
            var t_enemyCA = new List<ActionCode>();
            var t_playerAA = new List<ActionCode>();
            var t_enemyAA = new List<ActionCode>();
            var t_playerOA = new List<ActionCode>();
            var t_enemyOA = new List<ActionCode>();
            var t_playerIA = new List<ActionCode>();
            var t_enemyIA = new List<ActionCode>();
            var t_playerCS = new List<StatusCode>();
            var t_enemyCS = new List<StatusCode>();
            var t_playerAS = new List<StatusCode>();
            var t_enemyAS = new List<StatusCode>();
            var t_playerSFX = new SpecialCode();
            var t_enemySFX = new SpecialCode();

            // One slot per hierarchy holding the attacker tag's maxParticle, later copied into the
            // defender and status tags of the same group.
            List<int> t_idxHit = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_HIERARCHY, 0);

            Debug.Log($"＋＋＋[{data.asd.datas.id}]アクティブスキル実行[{n}番]＋＋＋");
            Debug.Log($" 　攻撃者：{data.atk.unique} PT内位置:{data.index} スキル名：{data.asd.datas.name}");
            Debug.Log(" 攻撃対象：" + data.def.unique);
            Debug.Log(" 支援対象：" + (!data.atkdef.IsNull() ? data.atkdef.unique : "None.."));

            // The assault chain cutin tag goes first in the list, and only when cutins are on in
            // the view, the chain flag is set and this actor's index is the first entry of
            // assaultChainList.
            if (view.viewCutin)
            {
                //アサルトチェイン演出作成
                Debug.Log("アサルトチェインタグ作成");
                Debug.Log("  .flgAssaultchain =" + FunctionDataSet.Instance.battleCalcF.flgAssaultchain);
                if (FunctionDataSet.Instance.battleCalcF.flgAssaultchain)
                {
                    Debug.Log($"  .assaultChainList={FunctionDataSet.Instance.battleCalcF.assaultChainList[0]}/{data.index}");
                }
                if (FunctionDataSet.Instance.battleCalcF.flgAssaultchain && FunctionDataSet.Instance.battleCalcF.assaultChainList[0] == data.index)
                {
                    tag.Add(CreateAssaultCutinTag(FunctionDataSet.Instance.battleCalcF.assaultChainList));
                }
            }

            //ここではＭＰが回復していたらＭＰ回復演出は加算されない。

            // Decrease mp.
            data.atk.mp.now -= (data.sw >= 2) ? 0 : data.asd.mp;

            // The MP cost was deducted just above, once per action and before any effect is
            // processed; when data.sw is 2 or more nothing is taken.
            Debug.Log($"　消費ＭＰ：{data.asd.mp}　現在値：{data.atk.mp.now}");

            var ac = new ActionCode();
            var def = new ActionCode();
            // Two special tags: t_playerSFX is placed on the attacker's side and t_enemySFX on the
            // other; both receive their sp values from the command's gauge scales after the effect
            // loop.
            t_playerSFX.side = data.atk.PLAYER ? 0 : 1;
            t_enemySFX.side = !data.atk.PLAYER ? 0 : 1;
            // For a non-player attacker using a classification 1 skill, the attacker-side special
            // tag is preset with the value of calc.BTL_Enemy.CalcGauge(-1000) and flagged as
            // limited.
            if (data.atk.dominion != DataSetDef.PLAYER && data.asd.datas.classification == 1)
            {
                t_playerSFX.sp = calc.BTL_Enemy.CalcGauge(-1000);
                t_playerSFX.limit = true;
            }
            // j numbers the attacker panels and advances only for effects that are processed.
            // Example: effect 0 skipped as null and effects 1 and 2 present give panel numbers 0
            // and 1.
            var j = 0;
            // Counts defender panels per target slot across all effects of this action, so a
            // slot's panels are numbered in order of arrival.
            List<int> hit = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER, 0);
            // defDataList runs parallel to asd.datas.effect: entry i holds the targets of effect
            // i, and effects without target data are skipped.
            for (int i = 0; i < data.atk.units[0].work.com.defDataList.Count; i++)
            {
                if (data.atk.units[0].work.com.defDataList[i].IsNull()) continue;
                if (data.atk.units[0].work.com.defDataList[i].defData.IsNull()) continue;

                Debug.Log($"アクティブスキルエフェクト：{data.atk.units[0].work.com.asd.datas.effect[i].name}");

                ac = new ActionCode();
                ac.index = $"ATT[{i}]-Eff:{data.atk.units[0].work.com.asd.datas.effect[i].id}";
                ac.panelNumber = j++;  //表示するパネルを指定
                ac.side = (data.atk.PLAYER) ? 0 : 1;
                ac.type = 0;
                ac.local = data.atk.legion;
                ac.name = data.asd.datas.name;
                ac.color = 0;

                ac.face = $"bc_{data.atk.units[0].unitDatas.image}"; // Cutin Image.

                ac.effect.Add(data.atk.units[0].work.com.asd.datas.effect[i].id);
                // One of the skill's first three voice lines, chosen at random.
                ac.voice = data.asd.datas.voice[UnityEngine.Random.Range(0, 3)]; //ボイスはランダムで取得

                //アサルトチェインカットイン
                if (view.viewCutin &&
                    FunctionDataSet.Instance.battleCalcF.flgAssaultchain &&
                    FunctionDataSet.Instance.battleCalcF.assaultChainList[0] == data.index)
                {
                    // In a chain, only the first effect's attacker tag requests the cutin.
                    ac.cutin = i == 0 ? true : false;
                }

                // Every effect reads the friendly flag of the first effect's first target:
                // relative is the attacker's side for friendly actions and the other side
                // otherwise.
                if (data.atk.units[0].work.com.defDataList[0].defData[0].friendlyAttack)
                {
                    ac.relative = (data.atk.PLAYER) ? 0 : 1;
                }
                else
                {
                    ac.relative = (!data.atk.PLAYER) ? 0 : 1;
                }

                // 攻撃
                if (data.atk.units[0].work.com.asd.datas.effect[i].id.IndexOf("SA") != -1)
                {
                    ac.category = "攻撃";
                    ac.particle = data.asd.datas.fx1[0];
                    ac.sound = data.asd.datas.sound1[0];
                    ac.hierarchy = 0;
                }

                //状態異常
                if (data.atk.units[0].work.com.asd.datas.effect[i].id.IndexOf("SE") != -1)
                {
                    ac.category = "異常";
                    ac.particle = data.asd.datas.fx1[0];
                    ac.sound = data.asd.datas.sound1[0];
                    ac.hierarchy = 1;

                    // An ailment effect whose main defender is already dead is marked off.
                    if (data.def.DEATH)
                        ac.off = true;
                }

                //回復
                if (sb001.Contains(data.atk.units[0].work.com.asd.datas.effect[i].id))
                {
                    ac.category = "回復";
                    ac.particle = data.asd.datas.fx2[0];
                    ac.sound = data.asd.datas.sound2[0];
                    ac.hierarchy = 2;
                }

                // 支援
                if (sb004.Contains(data.atk.units[0].work.com.asd.datas.effect[i].id) || data.atk.units[0].work.com.asd.datas.effect[i].id.IndexOf("SC") != -1)
                {
                    ac.category = "支援";
                    ac.particle = data.asd.datas.fx2[0];
                    ac.sound = data.asd.datas.sound2[0];
                    ac.hierarchy = 3;
                }

                // With particles disabled in the view, the attacker tag carries no particle name.
                if (!view.particle)
                {
                    ac.particle = string.Empty;
                }

                //アサルトチェイン上限演出表示用パネルの生成
                if (i == 0 && data.atk.dominion == DataSetDef.PLAYER && FunctionDataSet.Instance.battleCalcF.RATE_ASSAULTCHAIN > 0 && FunctionDataSet.Instance.battleCalcF.assaultChainList.Contains(data.atk.legion))
                {
                    // Shows the chain bonus on the first effect of a player attack whose legion is
                    // in the chain list; the rate is divided by 10 with integer division, so 150
                    // shows "Bonus+15%" and 155 shows the same.
                    ac.panels.Add($"Bonus+{FunctionDataSet.Instance.battleCalcF.RATE_ASSAULTCHAIN/10}%");
                }

                // FX Hit Target.
                var ddd = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER*2, 0);
                // ddd accumulates the displayed amount and ccc the hit count per target slot for
                // this effect only. Both are twice SIZE_MEMBER long so that, when both sides are
                // hit, side 1 slots can be stored at legion + SIZE_MEMBER.
                var ccc = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER*2, 0);

                if (ac.category == "攻撃")
                {
                    // Attack effects show their name as a panel unless the id is in hideIDList.
                    if (CheckPanelViewEffectID(data.atk.units[0].work.com.asd.datas.effect[i].id))
                    {
                        ac.panels.Add(data.atk.units[0].work.com.asd.datas.effect[i].name);
                    }
                }

                // Becomes true once any hit of this effect needs showing and is never reset within
                // the effect, so later hits of the same effect are shown too; it also decides
                // whether the attacker tag keeps its particle and status tag.
                var bFlgRESUR = false;

                // Counts defender tags emitted for this effect and becomes each tag's hit number:
                // 0, 1, 2 and so on.
                int iLegion = 0;
                List<DivisionData> li1 = null;
                List<DivisionData> li2 = null;

                // idx is how many targets to visit and cnt how many sides are hit; only cnt == 2
                // is tested later.
                var idx = 0; var cnt = 0;

                // When a target entry names a whole party, SetAttackTarget expands it into that
                // party's divisions; at most two such parties are read, from the first two target
                // entries.
                if (!data.atk.units[0].work.com.defDataList[i].defData[0].tarParty.IsNull())
                {
                    FunctionDataSet.Instance.battleCalcF.SetAttackTarget(new List<PartyData> { data.atk.units[0].work.com.defDataList[i].defData[0].tarParty }, out li1, true);
                    Debug.Log("攻撃陣営：" + string.Join("/", li1.ConvertAll(a => a.unique).ToArray()));
                    idx += li1.Count;
                    cnt += 1;
                }

                if (data.atk.units[0].work.com.defDataList[i].defData.Count == 2 && !data.atk.units[0].work.com.defDataList[i].defData[1].tarParty.IsNull())
                {
                    FunctionDataSet.Instance.battleCalcF.SetAttackTarget(new List<PartyData> { data.atk.units[0].work.com.defDataList[i].defData[1].tarParty }, out li2, true);
                    Debug.Log("攻撃陣営：" + string.Join("/", li2.ConvertAll(a => a.unique).ToArray()));
                    idx += li2.Count;
                    cnt += 1;
                }

                // With no party targets, each target entry is one division, and cnt becomes 2 only
                // if both player and non-player defenders occur. Trace: enemy then player sets b2
                // at k = 0 and b1 at k = 1, giving cnt 2; one side only leaves cnt at 0.
                if (li1.IsNull() && li2.IsNull())
                {
                    idx = data.atk.units[0].work.com.defDataList[i].defData.Count;

                    bool b1 = false, b2 = false;

                    for (int k = 0; k < data.atk.units[0].work.com.defDataList[i].defData.Count; k++)
                    {
                        if (data.atk.units[0].work.com.defDataList[i].defData[k].def.dominion == DataSetDef.PLAYER)
                            b1 = true;
                        else
                            b2 = true;

                        if (b1)
                        {
                            if (b2) cnt = 2;
                        }
                    }
                }

                Debug.Log(".defData.Count="+ data.atk.units[0].work.com.defDataList[i].defData.Count);
                for (int k = 0; k < idx; k++)
                {
                    BattleSkillWork.BTLDefData dd;
                    DivisionData div;
                    // Party mode visits the divisions of both expanded parties in order and uses
                    // target entry 0 for all of them.
                    if ((!li1.IsNull() && li1.Count > 0) || (!li2.IsNull() && li2.Count > 0))
                    {
                        var lid = new List<DivisionData>();
                        if (!li1.IsNull()) lid.AddRange(li1);
                        if (!li2.IsNull()) lid.AddRange(li2);
                        Debug.Log("環境＋＋");
                        div = lid[k];
                        dd = data.atk.units[0].work.com.defDataList[i].defData[0];
                    }
                    else
                    {
                        Debug.Log("通常＋＋");
                        dd = data.atk.units[0].work.com.defDataList[i].defData[k];
                        // Normal mode uses the entry's own defender unless the command has def2,
                        // which then replaces it for every entry.
                        div = data.atk.units[0].work.com.def2 == null ? dd.def : data.atk.units[0].work.com.def2;
                    }
                    if (dd.IsNull()) continue;

                    Debug.Log($"└スキルエフェクト DefData [defDataList:{i}][defData:{k}]");
                    Debug.Log("　実行スキルID：" + string.Join("/", dd.execId.ConvertAll(a => a).ToArray()));
                    Debug.Log("　属性：" + dd.attri);
                    Debug.Log("　属性相性値：" + dd.attriVal);
                    if (dd.tarParty != null) Debug.Log("　対象ユニット（パーティ）：" + dd.tarParty.unique);
                    else
                    Debug.Log("　対象ユニット："+div.unique);
                    Debug.Log($"　対象の状態[{dd.condFlg.Count}]：" + string.Format("重撃:{0}/暗闇:{1}/麻痺:{2}/遠隔:{3}/飛行:{4}/看破:{5}/潜伏:{6}/必殺:{7}/見切:{8}/魅了:{9}/間隙:{10}/眠り:{11}", dd.condFlg[0], dd.condFlg[1], dd.condFlg[2], dd.condFlg[3], dd.condFlg[4], dd.condFlg[5], dd.condFlg[6], dd.condFlg[7], dd.condFlg[8], dd.condFlg[9], dd.condFlg[10], dd.condFlg[11]));
                    Debug.Log($"　必殺値：" + dd.deadlyVal);
                    Debug.Log("　Hit：" + dd.hit);
                    Debug.Log("　Critical：" + dd.critical);
                    Debug.Log("　Block：" + dd.block);
                    Debug.Log("　Resist：" + dd.resist);
                    Debug.Log("　damageHP：" + dd.damageHP[0]);
                    Debug.Log("　damageMP：" + dd.damageMP[0]);
                    Debug.Log("　PartyData：" + (!dd.tarParty.IsNull() ? dd.tarParty.unique : "Null"));

                    //状態異常無効スキルテスト
                    Debug.Log("NegateSkill状態");
                    // Used only by the log lines below.
                    string targetName = dd.tarParty != null && dd.tarParty.index > DataSetDef.NONINDEX? dd.tarParty.unique : div.unique;
                    Debug.Log($"対象：{targetName}" + "    RUNNegateSkill  CheckRun  " + string.Join(", ", dd.negateSkill.Select((value, index) => $"[{index}]{value.CheckRun}").ToArray()));
                    Debug.Log($"対象：{targetName}" + "    RUNNegateSkill  flgEnable  " + string.Join(", ", dd.negateSkill.Select((value, index) => $"[{index}]{value.flgEnable}").ToArray()));

                    // SA001
                    if (dd.execId.IndexOf("SA001") != -1)
                    {
                        // Counter: only positive damageCounter entries are summed. A positive
                        // total is shown twice in the attacker's main values, passed through
                        // DecSC026 with d overwritten by its out value, taken from the attacker's
                        // HP, and the attacker's barrier skills are removed. execId is a list, so
                        // IndexOf here matches the whole id "SA001", not a substring.
                        var c = 0;
                        Debug.Log("反撃効果：" + dd.damageCounter.Count);
                        for(var u = 0; u < dd.damageCounter.Count; u++)
                        {
                            Debug.Log("反撃ダメージ["+u+"]：" + dd.damageCounter[u]);
                            if (dd.damageCounter[u] > 0)
                            {
                                c += dd.damageCounter[u];
                            }
                        }
                        if (c > 0)
                        {
                            ac.main.Add(c.ToString());
                            ac.main.Add(c.ToString());
                            ac.viewMode = 0;
                            int d = c;
                            FunctionDataSet.Instance.battleCalcF.DecSC026(data.atk.units[0].work.com.pdatk, data.atk, d, true, out d);
                            data.atk.hp.Damage(d);
                            FunctionDataSet.Instance.skillsControlF.DelBarrierSkillAll(data.atk);
                            ac.panels.Add("カウンター");
                        }
                        if(c == -2)
                        {
                            ac.panels.Add("反撃回避");
                        }
                    }

                    // Carried across the hits on this target: the first DecSC026 call receives
                    // true, later calls the negation of the previous result.
                    var flgDSC026 = false;

                    int times;
                    // One pass per hit; damageHP, damageSub, damageAdd and ListCri are indexed by
                    // times, and damageMP, ListRes and ListBlo are indexed by times in the
                    // branches that read them.
                    for (times = 0; times < dd.damageHP.Count; times++)
                    {
                        def = new ActionCode();

                        if (view.viewCutin && FunctionDataSet.Instance.battleCalcF.flgAssaultchain && FunctionDataSet.Instance.battleCalcF.assaultChainList[0] == data.index)
                        {
                            def.cutin = true;
                        }
                        else
                        {
                            def.cutin = false;
                        }

                        def.index = $"DEF[{i}.{k}]-Eff:{data.atk.units[0].work.com.asd.datas.effect[i].id}";
                        // panelNumber uses the per-slot counter shared by all effects. Example:
                        // slot 2 hit twice by effect 0 and once by effect 1 gets 0, 1 and 2.
                        def.panelNumber = hit[div.legion]++;  // 表示するパネルを指定
                        def.type = 1;
                        def.local = div.legion;
                        def.effect.AddRange(dd.execId);
                        def.side = (div.PLAYER) ? 0 : 1;

                        // When both sides are hit, relative is the defender's own side; otherwise
                        // friendly actions use the attacker's side and others the opposite. The 支援
                        // branch below overrides this with the defender's side.
                        if(cnt == 2)
                        {
                            def.relative = def.side;
                        }
                        else if (dd.friendlyAttack)
                        {
                            def.relative = (data.atk.PLAYER) ? 0 : 1;
                        }
                        else
                        {
                            def.relative = (!data.atk.PLAYER) ? 0 : 1;
                        }

                        // Timing.
                        var temp = data.atk.units[0].work.com.asd.datas.effect[i].id;
                        // Same category rules as the attacker tag, using the second fx and sound
                        // entries.
                        if (temp.IndexOf("SA") != -1)
                        {
                            def.category = "攻撃";
                            def.particle = data.asd.datas.fx1[1];
                            def.sound = data.asd.datas.sound1[1];
                            def.hierarchy = 0;

                            // Random.Range(0, 99) yields 0 to 98, so a player unit being hit
                            // speaks in about 25 of 99 cases; the line is hit[0], hit[1] or
                            // hit[2].
                            if(div.PLAYER && UnityEngine.Random.Range(0, 99) < 25)
                            {
                                var l = UnityEngine.Random.Range(0, 3);
                                var k2 = view.LDunitScriptDataSet.FindIndex((a) => a.name == div.units[0].unitDatas.name);
                                def.voice = view.LDunitScriptDataSet[k2].hit[l];
                            }

                        }
                        if (temp.IndexOf("SE") != -1)
                        {
                            def.category = "異常";
                            def.particle = data.asd.datas.fx1[1];
                            def.sound = data.asd.datas.sound1[1];
                            def.hierarchy = 1;
                            bFlgRESUR = true;

                            // Ailment tags are off when the main defender is dead, or when the
                            // SA001 flag is set and this division is not in divSA001, matched by
                            // dominion and index.
                            if (data.def.DEATH || (data.atk.units[0].work.com.flgSA001 && data.atk.units[0].work.com.divSA001.Find((a) => a.dominion == div.dominion && a.index == div.index) == null))
                                def.off = true;

                            // Voiced only if no line was chosen yet for this hit.
                            if (div.PLAYER && def.voice.IsEmpty() && UnityEngine.Random.Range(0, 99) < 25)
                            {
                                var l = UnityEngine.Random.Range(0, 3);
                                var k2 = view.LDunitScriptDataSet.FindIndex((a) => a.name == div.units[0].unitDatas.name);
                                def.voice = view.LDunitScriptDataSet[k2].hit[l];
                            }
                        }
                        if (sb001.Contains(temp))
                        {
                            def.category = "回復";
                            def.particle = data.asd.datas.fx2[1];
                            def.sound = data.asd.datas.sound2[1];
                            def.hierarchy = 2;

                            // Healing another player unit may voice cure[0] or cure[1];
                            // self-healing never does.
                            if (data.atk.units[0].id != div.units[0].id && div.PLAYER && UnityEngine.Random.Range(0, 99) < 25)
                            {
                                var l = UnityEngine.Random.Range(0, 2);
                                var k2 = view.LDunitScriptDataSet.FindIndex((a) => a.name == div.units[0].unitDatas.name);
                                def.voice = view.LDunitScriptDataSet[k2].cure[l];
                            }
                        }
                        if (sb004.Contains(temp) || temp.IndexOf("SC") != -1)
                        {
                            def.category = "支援";
                            def.particle = data.asd.datas.fx2[1];
                            def.sound = data.asd.datas.sound2[1];
                            def.hierarchy = 3;

                            def.relative = (div.PLAYER) ? 0 : 1;
                            bFlgRESUR = true;
                        }

                        // 結果表示が必要かどうか。
                        var snis = new List<int>();
                        // Per hit: sub is the HP amount, sub2 the 練気 MP amount, sub3 MP damage,
                        // sub4 the follow-up damage, sni1 and snis the elemental amounts and their
                        // element indices, drawFX whether a number is displayed.
                        var sni1 = new List<int>();
                        var sub = 0;
                        var sub2 = 0;
                        var sub3 = 0;
                        var sub4 = 0;
                        var drawFX = false;

                        // HP
                        var viewMode = -1;

                        // viewMode: -1 shows panels only, 0 damage, 2 HP recovery, 3 MP gain.
                        // Checks run in the order SA001, SB002, SB001, SB003, so a later match
                        // wins; each match also sets bFlgRESUR and drawFX.
                        if (dd.execId.IndexOf("SA001") != -1) // 攻撃
                        {
                            Debug.Log("＋＋攻撃＋＋");
                            viewMode = 0;
                            sub = dd.damageHP[times];

                            bFlgRESUR = drawFX = true;

                            // MP
                            if (data.atk.units[0].work.CalcAC012[0] > 0 || data.atk.units[0].work.CalcSA012[0] > 0)
                                // 吸収
                                sub3 = dd.damageMP[times];
                            else if (data.atk.units[0].work.CalcAC011[0] > 0 || data.atk.units[0].work.CalcSA011[0] > 0)
                                // 麻痺
                                sub3 = dd.damageMP[times];

                            // damageSub[times].val holds six elemental amounts, indices 0 to 5
                            // logged as fire, water, wind, earth, light and dark; each positive
                            // one is added to sni1 and its index to snis, which becomes the tag's
                            // attribute list.
                            for (int d = 0; d < dd.damageSub[times].val.Count; d++)
                            {
                                Debug.Log($"属性撃ダメージ[{d}]：" + dd.damageSub[times].val[d]);
                            }

                            if (dd.damageSub[times].val[0] > 0)
                            {
                                Debug.Log("＋＋炎撃＋＋");
                                sni1.Add(dd.damageSub[times].val[0]);
                                snis.Add(0);
                                bFlgRESUR = drawFX = true;
                            }

                            if (dd.damageSub[times].val[1] > 0)
                            {
                                Debug.Log("＋＋水撃＋＋");
                                sni1.Add(dd.damageSub[times].val[1]);
                                snis.Add(1);
                                bFlgRESUR = drawFX = true;
                            }

                            if (dd.damageSub[times].val[2] > 0)
                            {
                                Debug.Log("＋＋風撃＋＋");
                                sni1.Add(dd.damageSub[times].val[2]);
                                snis.Add(2);
                                bFlgRESUR = drawFX = true;
                            }

                            if (dd.damageSub[times].val[3] > 0)
                            {
                                Debug.Log("＋＋土撃＋＋");
                                sni1.Add(dd.damageSub[times].val[3]);
                                snis.Add(3);
                                bFlgRESUR = drawFX = true;
                            }

                            if (dd.damageSub[times].val[4] > 0)
                            {
                                Debug.Log("＋＋光撃＋＋");
                                sni1.Add(dd.damageSub[times].val[4]);
                                snis.Add(4);
                                bFlgRESUR = drawFX = true;
                            }

                            if (dd.damageSub[times].val[5] > 0)
                            {
                                Debug.Log("＋＋闇撃＋＋");
                                sni1.Add(dd.damageSub[times].val[5]);
                                snis.Add(5);
                                bFlgRESUR = drawFX = true;
                            }
                            
                        }

                        if (dd.execId.IndexOf("SB002") != -1)  //蘇生
                        {
                            Debug.Log("＋＋蘇生＋＋");
                            viewMode = 2;
                            sub = dd.damageHP[times];
                            bFlgRESUR = drawFX = true;

                            // Revive marks the target "Resuscitation" only if it is dead at this
                            // point.
                            if (div.DEATH)
                                def.life = "Resuscitation";

                        }

                        if (dd.execId.IndexOf("SB001") != -1)  //回復
                        {
                            Debug.Log("＋＋回復＋＋");
                            viewMode = 2;
                            sub = dd.damageHP[times];
                            bFlgRESUR = drawFX = true;

                            // A heal on a dead target skips this hit entirely: no tag and no HP
                            // change.
                            if (div.DEATH)
                                continue;
                        }

                        // 練気 is read on the first hit only.
                        if(times == 0)
                        {
                            if (dd.execId.IndexOf("SB003") != -1)  //錬気
                            {
                                Debug.Log("＋＋練気＋＋："+ dd.damageMP[times]);
                                viewMode = 3;
                                sub2 = dd.damageMP[times];
                                bFlgRESUR = drawFX = true;

                                if (div.DEATH && dd.execId.IndexOf("SB002") != -1)
                                    continue;
                            }
                        }

                        // No executed ids means a miss, still shown using damageHP.
                        if (dd.execId.IsNull() || dd.execId.Count == 0)
                        {
                            Debug.Log("＋＋ミス＋＋");
                            sub = dd.damageHP[times];
                            bFlgRESUR = drawFX = true;
                        }

                        // アクションタグの挿入
                        if (i == 0) bFlgRESUR = true;

                        // Hits that need no display are dropped by the else branch below: no tag,
                        // no HP or MP change and no target entry.
                        if (bFlgRESUR)
                        {
                            def.active = bFlgRESUR;
                            // 術式 for any non-zero skill category, 物理 for category 0.
                            def.damageMode = (data.asd.datas.category != 0) ? "術式" : "物理";
                            // The defender tag points back at the attacker's slot; hit is the
                            // sequence number from iLegion.
                            def.target.Add(data.atk.legion);
                            def.hit = iLegion;
                            // Display slot: when both sides are hit, side 1 defenders are shifted
                            // by SIZE_MEMBER so they do not share totals with same-numbered player
                            // slots. Example: legion 2 on side 1 uses 2 + SIZE_MEMBER.
                            var ix = (cnt == 2 && def.side == 1) ? div.legion+DataSetDef.SIZE_MEMBER : div.legion;
                            if (drawFX)
                            {
                                Debug.Log($"ダメージ表示:{viewMode}");
                                // Panel-only hits: negate results 1 and 2 show their text;
                                // otherwise a living target shows レジスト or ブロック on a miss when the
                                // SA001 flag is off, or ミス when the flag is on and ids did
                                // execute.
                                if (viewMode == -1)
                                {
                                    Debug.Log("RUNNegateSkill=" + dd.RUNNegateSkill);
                                    //浸食とか鼓舞とか
                                    if (dd.RUNNegateSkill == 1)
                                    {
                                        def.panels.Add(DataSetDef.STR_BATTLECALCF_NEGATE[1]);
                                    }
                                    else if (dd.RUNNegateSkill == 2)
                                    {
                                        def.panels.Add(DataSetDef.STR_BATTLECALCF_NEGATE[2]);
                                    }
                                    else
                                    {
                                        Debug.Log("cmd.def=" + dd.def);
                                        if (!div.DEATH)
                                        {
                                            if (!data.atk.units[0].work.com.flgSA001)
                                            {
                                                //パネル表示がなければ
                                                if (dd.execId.IsNull() || dd.execId.Count == 0)
                                                {
                                                    if (dd.ListRes[times])
                                                    {
                                                        def.panels.Add("レジスト");
                                                    }
                                                    if (dd.ListBlo[times])
                                                    {
                                                        def.panels.Add("ブロック");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (!dd.execId.IsNull() && dd.execId.Count > 0)
                                                {
                                                    def.panels.Add("ミス");
                                                }
                                            }
                                        }
                                    }

                                }
                                else if (viewMode == 2)
                                {
                                    // Running total per slot; main becomes [total so far, this
                                    // hit]. Example: hits of 30 and 20 on one slot give "30","30"
                                    // then "50","20", with combo 1 then 2.
                                    ddd[ix] += sub;
                                }
                                else if (viewMode == 3)
                                {
                                    ddd[ix] += sub2;
                                }
                                else
                                {
                                    // sub4 is still 0 here because it is read from damageAdd
                                    // further down, so the running total holds HP plus elemental
                                    // damage; the follow-up is shown separately as additional.
                                    ddd[ix] += sub + sni1.Sum() + sub4;
                                }

                                // Counted for panel-only hits too, so combo rises on every shown
                                // hit.
                                ccc[ix] += 1;

                                def.combo = ccc[ix];
                                def.attribute = snis;

                                if (viewMode > -1)
                                {
                                    if (viewMode == 3)
                                    {
                                        def.main.Add($"{ddd[ix]}");
                                        def.main.Add($"{sub2}");
                                    }
                                    else
                                    {
                                        def.main.Add($"{ddd[ix]}");
                                        def.main.Add($"{sub}");
                                    }
                                }
                                if (sub3 > 0)
                                {
                                    def.extra = sub3.ToString();
                                }                              
                                // A follow-up amount adds the 追撃 panel and is included in the HP
                                // damage applied below.
                                if (dd.damageAdd[times] > 0)
                                {
                                    sub4 = dd.damageAdd[times];
                                    def.additional = $"{dd.damageAdd[times]}";
                                    def.panels.Add("追撃");
                                }
                                def.viewMode = viewMode;
                            }
                            Debug.Log($"HP計算:{div.hp.now} - {sub} + {sni1.Sum()} + {sub4}");
                            var ls = new List<int>();
                            // Applied HP change: a positive total goes through DecSC026 when the
                            // target's flgSC026 is set, then Damage, and the target's barrier
                            // skills are removed; otherwise Heal(-sub) uses sub alone. Example:
                            // sub -40 heals 40.
                            var dam = sub + sni1.Sum() + sub4;
                            var mp = sub2;
                            Debug.Log($"dam = {dam}    RUNNegateSkill = {dd.RUNNegateSkill}({div.units[0].unique})");
                            if(dd.RUNNegateSkill == 3)
                            {
                                def.panels.Add(DataSetDef.STR_BATTLECALCF_NEGATE[3]);
                            }
                            if (dam > 0)
                            {
                                if (div.work.flgSC026)
                                    flgDSC026 = FunctionDataSet.Instance.battleCalcF.DecSC026(
                                        data.atk.units[0].work.com.pddef, div, dam, !flgDSC026, out dam);
                                // ls receives Damage's result and is used only for the log.
                                ls = div.hp.Damage(dam);
                                FunctionDataSet.Instance.skillsControlF.DelBarrierSkillAll(div);

                            }
                            else
                            {
                                div.hp.Heal(-sub);
                            }

                            // A positive sub2 is subtracted straight from MP; zero or negative
                            // goes through Heal with its negation, so -15 restores 15.
                            if (mp > 0)
                            {
                                div.mp.now -= sub2;
                            }
                            else
                            {
                                div.mp.Heal(-sub2);
                            }

                            Debug.Log("計算後:" + string.Join("/", ls.ConvertAll(a => a.ToString()).ToArray()));

                            //告死と即死
                            if ( !dd.CHECKDELNegateSkill && div.work.switchSE010011 > 0)
                            {
                                // A pending death switch not cancelled by a negate skill sets HP
                                // to 0; value 1 shows 告死 and any other value 即死.
                                Debug.Log("告死と即死："+div.work.switchSE010011);
                                div.hp.now = 0;

                                if (div.work.switchSE010011 == 1)
                                    def.panels.Add("告死");
                                else
                                    def.panels.Add("即死");
                            }

                            // The critical flag is set per hit from ListCri.
                            if (dd.ListCri[times])
                            {
                                Debug.Log($"！！クリティカル発生！！　[0]-[スキル:{i}]-[ユニット:{k}]-[回数:{times}]：{data.atk.units[0].work.com.defDataList[i].defData[k].ListCri[times]}");
                                def.critical = true;
                            }

                            // DeathUnitProc runs on every hit that reaches this point with the
                            // target dead, and a dead player unit voices dead[0] or dead[1].
                            if (div.DEATH)
                            {
                                FunctionDataSet.Instance.battleCalcF.DeathUnitProc(div, data.atk);                                
                                if (div.PLAYER)
                                {
                                    var l = UnityEngine.Random.Range(0, 2);
                                    var k2 = view.LDunitScriptDataSet.FindIndex((a) => a.name == div.units[0].unitDatas.name);
                                    def.voice = view.LDunitScriptDataSet[k2].dead[l];
                                }
                            }
                            // Self-explosion is read from the target's own command,
                            // defData[0].damageSuicide[0]; a value above -1 is added to the
                            // attacker tag's main pair (or becomes it), sets its delay to 0.5 and
                            // is taken from the attacker's HP.
                            if (!div.work.com.IsNull() && !div.work.com.defDataList[0].defData.IsNull())
                            {
                                var selfExplosion = div.work.com.defDataList[0].defData[0].damageSuicide[0];
                                if (selfExplosion > -1)
                                {
                                    if (ac.main.Count == 0)
                                    {
                                        ac.main.Add(selfExplosion.ToString());
                                        ac.main.Add(selfExplosion.ToString());
                                        ac.viewMode = 0;
                                    }
                                    else
                                    {
                                        // Example: main "30","30" and a self-explosion of 12 give
                                        // "42","42".
                                        ac.main[0] = (int.Parse(ac.main[0]) + selfExplosion).ToString();
                                        ac.main[1] = (int.Parse(ac.main[1]) + selfExplosion).ToString();
                                    }
                                    ac.delay = 0.5f;
                                    data.atk.hp.Damage(selfExplosion);
                                    def.panels.Add("自爆");
                                    def.selfExp = true;
                                    Debug.Log("自爆ダメージ = " + selfExplosion);
                                }
                            }
                            Debug.Log($"MPダメージ:{div.mp.now} - {sub3}");
                            // Target MP loses the MP damage and then the amount drained by this
                            // effect (recovery[1]), which the attacker gains after the target
                            // loop.
                            div.mp.now -= sub3;
                            Debug.Log($"ダメージ減計算:{div.mp.now}");
                            Debug.Log($"MP吸収:{div.mp.now} - {data.atk.units[0].work.com.defDataList[i].recovery[1]}");
                            div.mp.now -= data.atk.units[0].work.com.defDataList[i].recovery[1];
                            Debug.Log($"吸収減計算:{div.mp.now}");
                            Debug.Log("  防御側ダメージ値：" + string.Join("/", def.main.ConvertAll(a => a.ToString()).ToArray()));
                            // Dead targets show "Death"; otherwise any "Resuscitation" set above
                            // is kept.
                            def.life = div.DEATH ? "Death" : def.life;
                            Debug.Log(div.unique + "    " + def.life);

                            // Effect names are shown only if none of the executed ids is in
                            // hideIDList; each id must be one of this skill's effects, and
                            // delIDList ids need the attacker's flgDelSkill. No names are added
                            // while a death switch is pending.
                            if (CheckPanelViewEffectID(dd.execId))
                            {
                                foreach (var str in dd.execId)
                                {
                                    var ski = data.asd.datas.effect.Find((a) => a.id == str);

                                    if (ski.IsNull())
                                    {
                                        continue;
                                    }
                                    if (CheckPanelViewEffectIDDel(str, data.atk.units[0].work.flgDelSkill) > 0 && div.work.switchSE010011 == 0)
                                    {
                                        def.panels.Add(ski.name);
                                    }
                                }
                            }

                            // Defender tags of effect i get a delay of i * 0.25.
                            def.delay = i * 0.25f;

                            if (!view.particle)
                            {
                                def.particle = string.Empty;
                            }
                            // ステータスタグ作成
                            var subs = new StatusCode();
                            // Status tag for the hit target, read after this hit's HP and MP
                            // changes.
                            subs.enable = true;
                            subs.side = def.side;
                            subs.num = def.local;
                            subs.hierarchy = def.hierarchy;
                            subs.hit = def.hit;
                            //Nullだと更新されないのでダメージが入ってきたらデータが送られるようにします
                            if (sub != 0 && subs.side == 0)
                            {
                                // Face data is sent only for a side 0 target whose HP amount is
                                // nonzero: 6 for a negative amount, 5 for a positive one.
                                subs.face.Add(int.Parse(div.units[0].unitDatas.image));
                                if (sub <= 0)
                                {
                                    subs.face.Add(6);
                                }
                                else
                                {
                                    subs.face.Add(5);
                                }
                            }
                            

                            var ss = FunctionDataSet.Instance.calcStatusF.GetStatus(div);
                            subs.status.Add(ss[0]);
                            subs.status.Add(ss[1]);
                            subs.status.Add(ss[2]);
                            subs.status.Add(ss[3]);
                            subs.hp.Add(ss[4]);
                            subs.mp.Add(ss[5]);
                            subs.hp.Add(ss[6]);
                            subs.mp.Add(ss[7]);
                            subs.pattern = "Update";
                            subs.life = def.life;
                            subs.ailment = def.ailment;
                            // Filed by hierarchy like the defender tags.
                            switch (subs.hierarchy)
                            {
                                case 0: t_playerAS.Add(subs); break;
                                case 1: t_enemyAS.Add(subs); break;
                                case 2: t_playerCS.Add(subs); break;
                                case 3: t_enemyCS.Add(subs); break;
                            }
                        }
                        else { continue; }

                        switch (def.hierarchy)
                        {
                            case 0: t_playerOA.Add(def); break;
                            case 1: t_enemyOA.Add(def); break;
                            case 2: t_playerIA.Add(def); break;
                            case 3: t_enemyIA.Add(def); break;
                        }

                        if (cnt == 2)
                        {
                            // With both sides hit, side 1 targets are listed as local +
                            // SIZE_MEMBER and the action is marked overall.
                            ac.target.Add(def.side != 1 ? def.local : def.local + DataSetDef.SIZE_MEMBER);
                            ac.overall = true;
                        }
                        else
                        {
                            ac.target.Add(def.local);
                        }

                        // Advances only for emitted tags, because dropped hits continue before
                        // reaching here.
                        iLegion++;
                    }
                }
                if (ac.target.Count > 1)
                {
                    // range is set when more than one target entry was added, which includes
                    // repeated hits on one target.
                    ac.range = true;
                }

                Debug.Log("攻撃側吸収値[" + data.atk.units[0].work.com.asd.datas.effect[i].id + "]：" + data.atk.units[0].work.com.asd.datas.effect[i].name);
                Debug.Log($"　recoveryHP：{data.atk.units[0].work.com.defDataList[i].recovery[0]}");
                Debug.Log($"　recoveryMP：{data.atk.units[0].work.com.defDataList[i].recovery[1]}");
                Debug.Log($"　HP計算:{data.atk.hp.now} + {data.atk.units[0].work.com.defDataList[i].recovery[0]}");
                // The attacker's recovery for this effect is applied once, after all targets: HP
                // through Heal, MP added directly.
                data.atk.hp.Heal(data.atk.units[0].work.com.defDataList[i].recovery[0]);
                Debug.Log($"　MP計算:{data.atk.mp.now} + {data.atk.units[0].work.com.defDataList[i].recovery[1]}");
                data.atk.mp.now += data.atk.units[0].work.com.defDataList[i].recovery[1];

                if (data.atk.units[0].work.com.defDataList[i].recovery[0] != 0 || data.atk.units[0].work.com.defDataList[i].recovery[1] != 0)
                {
                    // The recovery pair is sent only when either value is nonzero.
                    ac.recovery.Add(data.atk.units[0].work.com.defDataList[i].recovery[0].ToString());
                    ac.recovery.Add(data.atk.units[0].work.com.defDataList[i].recovery[1].ToString());
                }

                // The attacker is marked "Death" if counters or self-explosion killed it.
                ac.life = data.atk.DEATH ? "Death" : ac.life;
                // Attacker tags of effect i get a delay of i * 0.5, replacing any value set in the
                // self-explosion branch.
                ac.delay = i * 0.5f;

                // ステータスタグ作成判定
                if (i == 0 || ac.category == "攻撃")
                {
                    // The attacker keeps its particle and gets a status tag only for the first
                    // effect or an attack effect that had a shown hit; maxParticle is the target
                    // count when a particle is set, else 0.
                    if (bFlgRESUR)
                    {
                        ac.maxParticle = !ac.particle.IsEmpty() ? ac.target.Count : 0;
                        t_idxHit[ac.hierarchy] = ac.maxParticle;
                        ac.active = true;
                        var subs = new StatusCode();
                        subs.enable = true;
                        subs.hit = ac.hit;
                        subs.side = ac.side;
                        subs.num = ac.local;
                        subs.hierarchy = ac.hierarchy;
                        var ss = FunctionDataSet.Instance.calcStatusF.GetStatus(data.atk);
                        subs.status.Add(ss[0]);
                        subs.status.Add(ss[1]);
                        subs.status.Add(ss[2]);
                        subs.status.Add(ss[3]);
                        subs.hp.Add(ss[4]);
                        subs.mp.Add(ss[5]);
                        subs.hp.Add(ss[6]);
                        subs.mp.Add(ss[7]);
                        subs.pattern = "Update";
                        subs.life = ac.life;
                        subs.ailment = ac.ailment;
                        switch (subs.hierarchy)
                        {
                            case 0: t_playerAS.Add(subs); break;
                            case 1: t_enemyAS.Add(subs); break;
                            case 2: t_playerCS.Add(subs); break;
                            case 3: t_enemyCS.Add(subs); break;
                        }
                    }
                    else
                    {
                        ac.particle = string.Empty;
                    }
                }
                else
                {
                    ac.particle = string.Empty;
                }

                // Stored again, so the group's last attacker tag decides the maxParticle copied
                // into its defender and status tags.
                t_idxHit[ac.hierarchy] = ac.maxParticle;

                switch (ac.hierarchy)
                {
                    case 0: t_playerCA.Add(ac); break;
                    case 1: t_enemyCA.Add(ac); break;
                    case 2: t_playerAA.Add(ac); break;
                    case 3: t_enemyAA.Add(ac); break;
                }
            }
            // The command's gauge scale lists fill the two special tags.
            t_playerSFX.sp.AddRange(data.atk.units[0].work.com.atkGaugeScale);
            t_enemySFX.sp.AddRange(data.atk.units[0].work.com.defGaugeScale);

            Debug.Log("[0]攻撃者側、[1]防御者側");
            Debug.Log($"data.atk.work.com.addGauge  " + string.Join(", ", data.atk.units[0].work.com.addGauge.Select((value, index) => $"[{index}]{value}").ToArray()));
            Debug.Log("[0]加算前現在の％、[1]～加算後％、[n]終了時％");
            Debug.Log($"data.atk.work.com.atkGaugeScale  " + string.Join(", ", data.atk.units[0].work.com.atkGaugeScale.Select((value, index) => $"[{index}]{value}").ToArray()));
            Debug.Log($"data.atk.work.com.defGaugeScale  " + string.Join(", ", data.atk.units[0].work.com.defGaugeScale.Select((value, index) => $"[{index}]{value}").ToArray()));

            var hm = DataSetDef.SetInitialize<bool>(DataSetDef.SIZE_HIERARCHY, false);

            // Non-empty groups are renumbered from 0 in order 0, 1, 2, 3, so empty groups leave no
            // gaps. Example: only groups 0 and 2 filled become 0 and 1. Within a group attacker
            // tags come first, then defender tags, then status tags, and only the group renumbered
            // 0 has its off flags cleared.
            int hierarchy = -1;
            Debug.Log($"ヒエラルキ０処理 {t_playerCA.Count}/{t_playerOA.Count}/{t_playerAS.Count}");
            if (t_playerCA.Count > 0 || t_playerOA.Count > 0 || t_playerAS.Count > 0)
            {
                hierarchy++;
                for (int h = 0; h < t_playerCA.Count; h++)
                {
                    t_playerCA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_playerCA[h].off = false;
                    tag.Add(t_playerCA[h].Encode());
                }

                for (int h = 0; h < t_playerOA.Count; h++)
                {
                    t_playerOA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_playerOA[h].off = false;
                    // Defender and status tags in this group take the maxParticle recorded for
                    // original group 0.
                    t_playerOA[h].maxParticle = t_idxHit[0];
                    tag.Add(t_playerOA[h].Encode());
                }

                for (int h = 0; h < t_playerAS.Count; h++)
                {
                    t_playerAS[h].hierarchy = hierarchy;
                    t_playerAS[h].maxParticle = t_idxHit[0];
                    tag.Add(t_playerAS[h].Encode());
                }
                hm[0] = true;
            }
            Debug.Log($"ヒエラルキ１処理 {t_enemyCA.Count}/{t_enemyOA.Count}/{t_enemyAS.Count}");
            if (t_enemyCA.Count > 0 || t_enemyOA.Count > 0 || t_enemyAS.Count > 0)
            {
                hierarchy++;
                for (int h = 0; h < t_enemyCA.Count; h++)
                {
                    t_enemyCA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_enemyCA[h].off = false;
                    tag.Add(t_enemyCA[h].Encode());
                }

                for (int h = 0; h < t_enemyOA.Count; h++)
                {
                    t_enemyOA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_enemyOA[h].off = false;
                    t_enemyOA[h].maxParticle = t_idxHit[1];
                    tag.Add(t_enemyOA[h].Encode());
                }

                for (int h = 0; h < t_enemyAS.Count; h++)
                {
                    t_enemyAS[h].hierarchy = hierarchy;
                    t_enemyAS[h].maxParticle = t_idxHit[1];
                    tag.Add(t_enemyAS[h].Encode());
                }
                hm[1] = true;
            }
            Debug.Log($"ヒエラルキ２処理 {t_playerAA.Count}/{t_playerIA.Count}/{t_playerCS.Count}");
            if (t_playerAA.Count > 0 || t_playerIA.Count > 0 || t_playerCS.Count > 0)
            {
                hierarchy++;
                for (int h = 0; h < t_playerAA.Count; h++)
                {
                    t_playerAA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_playerAA[h].off = false;
                    tag.Add(t_playerAA[h].Encode());
                }

                for (int h = 0; h < t_playerIA.Count; h++)
                {
                    t_playerIA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_playerIA[h].off = false;
                    t_playerIA[h].maxParticle = t_idxHit[2];
                    tag.Add(t_playerIA[h].Encode());
                }

                for (int h = 0; h < t_playerCS.Count; h++)
                {
                    t_playerCS[h].hierarchy = hierarchy;
                    t_playerCS[h].maxParticle = t_idxHit[2];
                    tag.Add(t_playerCS[h].Encode());
                }
            }
            Debug.Log($"ヒエラルキ３処理 {t_enemyAA.Count}/{t_enemyIA.Count}/{t_enemyCS.Count}");
            if (t_enemyAA.Count > 0 || t_enemyIA.Count > 0 || t_enemyCS.Count > 0)
            {
                hierarchy++;
                for (int h = 0; h < t_enemyAA.Count; h++)
                {
                    t_enemyAA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_enemyAA[h].off = false;
                    tag.Add(t_enemyAA[h].Encode());
                }

                for (int h = 0; h < t_enemyIA.Count; h++)
                {
                    t_enemyIA[h].hierarchy = hierarchy;
                    if (hierarchy == 0) t_enemyIA[h].off = false;
                    t_enemyIA[h].maxParticle = t_idxHit[3];
                    tag.Add(t_enemyIA[h].Encode());
                }

                for (int h = 0; h < t_enemyCS.Count; h++)
                {
                    t_enemyCS[h].hierarchy = hierarchy;
                    t_enemyCS[h].maxParticle = t_idxHit[3];
                    tag.Add(t_enemyCS[h].Encode());
                }
            }

            // The two special gauge tags always close the list.
            tag.Add(t_playerSFX.Encode());
            tag.Add(t_enemySFX.Encode());

            return tag;
        }
        
        /// <summary>
        /// 演出上のスキルはテロップを消す為に、
        /// 演出上一致するスキルIDかどうか
        /// </summary>
        bool CheckPanelViewEffectID(string id)
        {
            // False when the id is in hideIDList, true for any other id.
            foreach (var i in hideIDList)
            {
                if (i == id)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// idが条件付きテロップ非表示対象かを調べて
        /// フラグをONになっていたら、表示の制御をする。
        /// 戻り値：０=テロップ非表示、１＝フラグがONなので表示、２＝テロップ非表示スキルではない
        /// </summary>
        int CheckPanelViewEffectIDDel(string id, bool flgRun)
        {
            // 2 when the id is not in delIDList, 1 when it is and flgRun is true, 0 when it is and
            // flgRun is false. Example: "SA008" with false gives 0.
            Debug.Log($"CheckPanelViewEffectIDDel()    id = {id}    flgRun = {flgRun}");
            var flg = delIDList.Contains(id);
            Debug.Log($"return = {(!flg?2:flgRun?1:0)}");
            return (!flg) ? 2 : flgRun ? 1 : 0;
        }

        /// <summary>
        /// パネル表示する、effectのIDを調べて
        /// すべて表示対象ならtrue、
        /// ひとつでも非表示対象があればfalseを返します。
        /// </summary>
        bool CheckPanelViewEffectID(List<string> list)
        {
            // True for an empty list, since no id fails the check.
            foreach (var i in list)
            {
                if (!CheckPanelViewEffectID(i))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Test overload: testcode supplies the action codes, each type 1 code gets a random status
        /// tag, and the list holds all action tags first, then those status tags. The local tags
        /// hides the field of the same name.
        /// </summary>
        public List<string> CreateActionTagList(int c, int s)
        {
            var tag = new List<string>();
            var tags = testcode.CreateActionTagCode(c, s);

            var tt = new List<StatusCode>();
            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i].type == 1)
                {
                    tt.Add(UpdateTagUnits(tags[i], "Update"));
                }
            }

            for (int i = 0; i < tags.Count; i++)
            {
                tag.Add(tags[i].Encode());
            }

            for (int i = 0; i < tt.Count; i++)
            {
                tag.Add(tt[i].Encode());
            }
            return tag;
        }

        /// <summary>
        /// Random test status for the slot named by ac: hp[0] and mp[0] in 49 to 198, hp[1] and
        /// mp[1] from 1 to one below the first value, and SIZE_HIERARCHY status values in 9 to 99;
        /// p becomes the pattern.
        /// </summary>
        public StatusCode UpdateTagUnits(ActionCode ac, string p)
        {
            var code = new StatusCode();

            code.enable = true;
            code.side = ac.side;
            code.num = ac.local;
            code.hierarchy = ac.hierarchy;
            code.marker = true;
            code.ailment = new List<string>();
            code.hp.Add(UnityEngine.Random.Range(49, 199));
            code.hp.Add(UnityEngine.Random.Range(1, code.hp[0]));
            code.mp.Add(UnityEngine.Random.Range(49, 199));
            code.mp.Add(UnityEngine.Random.Range(1, code.mp[0]));
            code.hit = ac.hit;
            code.maxParticle = ac.maxParticle;
            for (int i = 0; i < DataSetDef.SIZE_HIERARCHY; i++)
            { code.status.Add(UnityEngine.Random.Range(9, 100)); }
            code.pattern = p;
            code.life = ac.life;
            code.ailment = ac.ailment;
            return code;
        }

        /// <summary>
        /// Builds status tags matching the round-end action tags. The same mode rules and zero test
        /// as CreateRoundEndActionTagCode select the same slots, and GetStatus is read after that
        /// method has applied the changes, so it must receive that method's result. The lookup
        /// compares each action's side (0 for player divisions) with the party index s; a missing
        /// match throws on subac.hit.
        /// </summary>
        public List<StatusCode> CreateRoundEndStatusTagCode(string mode, List<ActionCode> ac)
        {
            var list = new List<StatusCode>();

            for (int s = 0; s < DataSetDef.SIZE_LEGIONS; s++)
            {
                var damage = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER, 0);
                var hit = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER, 0);

                for (int i = 0; i < DataSetDef.SIZE_MEMBER; i++)
                {
                    if (calc.battleParty[s].division[i].IsNull()) continue;

                    var div = calc.battleParty[s].division[i];
                    var preDamage = 0;
                    var preMP = 0;

                    // Preemptive reads preDamage, Pursuit postDamage1, any other mode postDamage2
                    // minus postRecovery2; index 0 is the HP amount and 1 the MP amount.
                    if (mode == "Preemptive")
                    {
                        preDamage = div.units[0].work.preDamage[0];
                        preMP = div.units[0].work.preDamage[1];
                    }
                    else if (mode == "Pursuit")
                    {
                        preDamage = div.units[0].work.postDamage1[0];
                        preMP = div.units[0].work.postDamage1[1];
                    }
                    else
                    {
                        preDamage = div.units[0].work.postDamage2[0] - div.units[0].work.postRecovery2[0];
                        preMP = div.units[0].work.postDamage2[1] - div.units[0].work.postRecovery2[1];
                    }

                    // Slots with no HP and no MP change produce no tag.
                    if (preDamage == 0 && preMP == 0)
                        continue;

                    damage[i] += preDamage;
                    hit[i] += 1;

                    var tags = new StatusCode();
                    var subac = ac.Find((a) => a.side == s && a.local == i);

                    tags.enable = true;
                    tags.hit = subac.hit;
                    tags.maxParticle = subac.maxParticle;

                    tags.side = subac.side;
                    tags.num = i;
                    tags.hierarchy = subac.hierarchy;

                    var ll = FunctionDataSet.Instance.calcStatusF.GetStatus(div);

                    tags.status.Add(ll[0]);
                    tags.status.Add(ll[1]);
                    tags.status.Add(ll[2]);
                    tags.status.Add(ll[3]);

                    tags.hp.Add(ll[4]);
                    tags.mp.Add(ll[5]);
                    tags.hp.Add(ll[6]);
                    tags.mp.Add(ll[7]);

                    tags.pattern = "Update";
                    tags.life = subac.life;
                    tags.ailment = subac.ailment;
                    list.Add(tags);
                }
            }
            return list;
        }

        /// <summary>
        /// Applies the phase's HP and MP changes to each division and returns one 継続 ActionCode per
        /// changed slot. Positive HP amounts pass through DecSC026 and Damage, other amounts heal
        /// by their negation; positive MP amounts are subtracted, others added back. Example:
        /// preDamage -30 heals 30 and gives viewMode 2.
        /// </summary>
        public List<ActionCode> CreateRoundEndActionTagCode(string mode)
        {
            var list = new List<ActionCode>();
            for (int s = 0; s < DataSetDef.SIZE_LEGIONS; s++)
            {
                var damage = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER, 0);
                var hit = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER, 0);
                var total = 0;

                for (int i = 0; i < DataSetDef.SIZE_MEMBER; i++)
                {
                    if (calc.battleParty[s].division[i].IsNull()) continue;

                    var code = new ActionCode();
                    var div = calc.battleParty[s].division[i];

                    var preDamage = 0;
                    var preMP = 0;

                    if (mode == "Preemptive")
                    {
                        preDamage = div.units[0].work.preDamage[0];
                        preMP = div.units[0].work.preDamage[1];
                    }
                    else if (mode == "Pursuit")
                    {
                        preDamage = div.units[0].work.postDamage1[0];
                        preMP = div.units[0].work.postDamage1[1];
                    }
                    else
                    {
                        preDamage = div.units[0].work.postDamage2[0] - div.units[0].work.postRecovery2[0];
                        preMP = div.units[0].work.postDamage2[1] - div.units[0].work.postRecovery2[1];
                    }

                    if (preDamage == 0 && preMP == 0)
                        continue;

                    damage[i] += preDamage;
                    hit[i] += 1;

                    if (preDamage > 0)
                    {
                        var dam = preDamage;
                        // The reduction is computed against battleParty[s], the division's own
                        // party, and dam is replaced by the out value.
                        FunctionDataSet.Instance.battleCalcF.DecSC026(calc.battleParty[s], div, dam, true, out dam);
                        div.hp.Damage(dam);
                        FunctionDataSet.Instance.skillsControlF.DelBarrierSkillAll(div);
                    }
                    else
                    {
                        div.hp.Heal(-preDamage);
                    }

                    if (preMP > 0)
                    {
                        div.mp.now -= preMP;
                    }
                    else
                    {
                        div.mp.now += -preMP;
                    }
                    // A death switch of exactly 1 sets HP to 0 after the change; other switch
                    // values do nothing here.
                    if (div.work.switchSE010011 == 1)
                        div.hp.now = 0;


                        if (div.DEATH)
                    {
                        // No attacker is passed to DeathUnitProc for round-end deaths.
                        FunctionDataSet.Instance.battleCalcF.DeathUnitProc(div, null);
                        code.life = "Death";
                    }

                    code.side = div.PLAYER ? 0 : 1;
                    code.relative = !div.PLAYER ? 0 : 1;

                    code.hierarchy = 0;
                    code.type = 1;
                    code.active = true;
                    code.local = i;
                    code.color = -1;
                    code.damageMode = "継続";
                    // Hit numbers restart at 0 for each party, since total is reset per s.
                    code.hit = total++;
                    code.combo = 0;
                    code.target.Add(0);
                    code.viewMode = preDamage >= 0 ? 0 : 2;
                    // damage[i] equals preDamage because each slot is visited once, so main shows
                    // the amount before DecSC026 twice.
                    code.main.Add("" + damage[i]);
                    code.main.Add("" + preDamage);
                    if (div.work.switchSE010011 == 1)
                    {
                        code.panels.Add("告死");
                        code.life = div.DEATH ? "Death" : string.Empty;
                    }

                    if (preMP != 0)
                    {
                        code.extra = preMP.ToString();
                    }

                    // Always the second entry of continualFX.
                    code.particle = continualFX[1];

                    // Sounds are checked in order, so a negative MP amount overrides the explosion
                    // sound. Example: preDamage 20 and preMP -5 end with the holy sound.
                    if (preDamage > 0)
                    {
                        code.sound = "ads19_magic_explosion_01";
                    }

                    if (preDamage < 0)
                    {
                        code.sound = "ads20_magic_holy_01";
                    }

                    if (preMP < 0)
                    {
                        code.sound = "ads20_magic_holy_01";
                    }

                    code.maxParticle = 0;

                    list.Add(code);
                }
            }


            return list;
        }



        public List<string> CreatePreemptiveTagList()
        {
            // Action tags must be built first: that call applies the changes the status tags then
            // read and supplies the hit and hierarchy values they copy. Action tags are encoded
            // before status tags.
            var ac = CreateRoundEndActionTagCode("Preemptive");
            var sc = CreateRoundEndStatusTagCode("Preemptive", ac);
            var tag = new List<string>();

            for (int i = 0; i < ac.Count; i++)
            {
                tag.Add(ac[i].Encode());
            }

            for (int i = 0; i < sc.Count; i++)
            {
                tag.Add(sc[i].Encode());
            }

            return tag;
        }

        public List<string> CreatePursuitTagList()
        {
            // Same order as the preemptive phase, reading postDamage1.
            var ac = CreateRoundEndActionTagCode("Pursuit");
            var sc = CreateRoundEndStatusTagCode("Pursuit", ac);
            var tag = new List<string>();

            for (int i = 0; i < ac.Count; i++)
            {
                tag.Add(ac[i].Encode());
            }

            for (int i = 0; i < sc.Count; i++)
            {
                tag.Add(sc[i].Encode());
            }

            return tag;
        }

        public List<string> CreateContinuedTagList()
        {
            // Any mode other than Preemptive and Pursuit reads postDamage2 minus postRecovery2.
            var ac = CreateRoundEndActionTagCode("Continued");
            var sc = CreateRoundEndStatusTagCode("Continued", ac);
            var tag = new List<string>();

            for (int i = 0; i < ac.Count; i++)
            {
                tag.Add(ac[i].Encode());
            }

            for (int i = 0; i < sc.Count; i++)
            {
                tag.Add(sc[i].Encode());
            }

            return tag;
        }

        /// <summary>
        /// 戦闘前会話タグ。
        /// </summary>
        public List<string> TagScriptEvent(int side, string name, string image, string voice, string line, bool end = false)
        {
            // Empty name, image or voice are replaced by DataSetDef.NULL; the caller sets end only
            // for the last line of a conversation.
            var code = new ScriptCode();

            code.side = side;
            code.name = name != string.Empty ? name : DataSetDef.NULL;
            code.image = image != string.Empty ? image : DataSetDef.NULL;
            code.voice = voice != string.Empty ? voice : DataSetDef.NULL;

            code.lines = line;

            if (end) code.end = true;

            var list = new List<string>();
            list.Add(code.Encode());
            return list;
        }

        /// <summary>
        /// 戦闘前会話。
        /// </summary>
        public List<string> PreScriptEvent(int n)
        {
            // Clears and fills the shared tags list and returns it. Pre-battle lines are the type
            // 0 rows with id n. Nothing is added when none exist, when scriptEvent is 2, or when
            // it is 1 and gamedata.scripts marks the id as seen; && binds before ||, so the seen
            // test applies only to mode 1.
            Debug.Log($"戦闘前会話(表示設定：{view.scriptEvent})");

            var scriptList = new List<ScriptEventDataSet>();

            tags.Clear();

            scriptList.AddRange(UserDataSet.scriptEventDataSet.FindAll((a)=>a.id == n && a.type == 0));


            if (scriptList.Count == 0 || view.scriptEvent == 2 || view.scriptEvent == 1 && gamedata.scripts[scriptList[0].id])
            {
                return tags;
            }

            Debug.Log("SED.Count=" + scriptList.Count);
            for (int i = 0; i < scriptList.Count; i++)
            {
                tags.AddRange(TagScriptEvent(scriptList[i].side, scriptList[i].name, scriptList[i].image, scriptList[i].voice, scriptList[i].text, i == scriptList.Count - 1 ? true : false));
                // Every line is followed by a pause wait and a scriptEnd marker.
                tags.Add("waitunlock pause");
                tags.Add("scriptEnd");
            }
            Debug.Log("tags=" + tags.Count);

            return tags;
        }

        /// <summary>
        /// 戦闘後会話。
        /// </summary>
        public List<string> PostScriptEvent(int n,bool result)
        {
            // After-battle lines use type 1 on a win (result true) and type 2 otherwise, returned
            // in a new list with the same skip rules as PreScriptEvent.
            Debug.Log($"戦闘後会話(表示設定：{view.scriptEvent})");

            var scriptList = new List<ScriptEventDataSet>();
            var list = new List<string>();

            scriptList.AddRange(UserDataSet.scriptEventDataSet.FindAll((a) => a.id == n && a.type == (!result ? 2 : 1) ));

            Debug.Log($"SED.Count={scriptList.Count} view.scriptEvent={view.scriptEvent}");

            if (scriptList.Count == 0 || view.scriptEvent == 2 || view.scriptEvent == 1 && gamedata.scripts[scriptList[0].id])
            {
                return list;
            }

            for (int i = 0; i < scriptList.Count; i++)
            {
                list.AddRange(TagScriptEvent(scriptList[i].side, scriptList[i].name, scriptList[i].image, scriptList[i].voice, scriptList[i].text, i == scriptList.Count - 1 ? true : false));
                list.Add("waitunlock pause");
                list.Add("scriptEnd");
            }
            // Only a win marks the id as seen, so mode 1 still shows these lines after a loss.
            if (result)
            {
                gamedata.scripts[scriptList[0].id] = true;
            }

            return list;
        }

        /// <summary>
        /// 戦場更新
        /// </summary>
        public List<string> TagUpdate(int battledivisionNumber, UnitData unit, bool cutin)
        {
            var tag = new List<string>();

            var code = new StatusCode();

            tag.Add(code.Encode());

            return tag;
        }

        /// <summary>
        /// 勝敗判定
        /// </summary>
        /// <returns></returns>
        public int VersusResult()
        {
            // Decides only while result is 0 and stores the same value in ctrl.battleResult: -1
            // when the enemy side is dead, 1 when the player side is dead; if both are dead the
            // player check runs second and 1 wins. Otherwise the stored result is returned
            // unchanged.
            if (gamedata.battleData.result == 0)
            {
                if (calc.BTL_Enemy.DEATH)
                {
                    gamedata.battleData.result = (ctrl.battleResult = -1);
                }
                if (calc.BTL_Player.DEATH)
                {
                    gamedata.battleData.result = (ctrl.battleResult = 1);
                }
            }
            Debug.Log("勝敗判定：" + gamedata.battleData.result);
            return gamedata.battleData.result;
        }

        /// <summary>
        /// 戦闘結果タグを作る。TEST用
        /// </summary>
        public List<string> TestCreateResultTag()
        {
            // Test-only result tag with random values for eight fixed image numbers.
            Debug.Log("戦闘結果テストタグ作成");
            var tag = new ResultCode();
            var tags = new List<string>();

            var numlist = new List<int>() { 0, 2, 3, 4, 5, 6, 7, 8 };

            tag.image = string.Empty;
            tag.voice = string.Empty;

            var rsults = new List<ResultCode.ResultUnitDatas>();

            for (int i = 0; i < numlist.Count; i++)
            {
                var set = new ResultCode.ResultUnitDatas();

                var exp = UnityEngine.Random.Range(0, 999) + UnityEngine.Random.Range(0, 999);

                var profc = new List<int> { UnityEngine.Random.Range(0, 100), UnityEngine.Random.Range(0, 100) };

                var per = new List<float>();

                var xpnt = UnityEngine.Random.Range(0f, 0.99f);
                per.Add(xpnt);

                var ue = UnityEngine.Random.Range(1, 5);

                // per gets xpnt, then ue - 1 full bars, then a final fraction; with ue 1 the
                // fraction lies between xpnt and 0.999. Example: ue 3 gives xpnt, 1, 1, r. The
                // level-up flag is whether any 1 appears.
                for (int aa = 0; aa < ue; aa++)
                {
                    if (aa < ue - 1)
                        per.Add(1);
                    else
                        per.Add(UnityEngine.Random.Range(ue != 1 ? 0.001f : xpnt, 0.999f));
                }

                set.Set(i, numlist[i], 1, exp, profc, per, per.Contains(1));

                rsults.Add(set);
            }

            tag.units.AddRange(rsults);

            tag.gold = UnityEngine.Random.Range(0, 999) + UnityEngine.Random.Range(0, 999);
            tag.ether = UnityEngine.Random.Range(0, 999) + UnityEngine.Random.Range(0, 999);

            // The bound is redrawn on every loop test, so the item count varies between runs.
            for (int i = 0; i < UnityEngine.Random.Range(0, 11); i++)
            {
                var n = UnityEngine.Random.Range(0, 13);
                var n1 = UnityEngine.Random.Range(1, 43);
                var dInit = $"E{n:00}:E{n:00}-{n1:00}";

                // rank
                var rank = UnityEngine.Random.Range(1, 5);
                // num is n1 divided by 3 rounded up: 7 gives 3, 6 gives 2.
                var num = (n1 % 3 != 0) ? (n1 / 3 + 1) : (n1 / 3);
                var set = new ResultCode.ResultTreasureDatas(dInit, "ドロップアイテム" + i.ToString("00"), rank, num);
                tag.treasure.Add(set);
            }

            tags.Add(tag.Encode());

            return tags;
        }

        /// <summary>
        /// 戦闘結果タグを作る。
        /// </summary>
        public List<string> CreateResultTag()
        {
            // Builds the real result tag and commits rewards: experience, proficiency, gold,
            // resource and dropped items are added to the player's data here, so it must run once
            // per battle.
            Debug.Log("戦闘結果タグ作成");
            var tag = new ResultCode();
            var tags = new List<string>();

            UnitData cunit = null;

            // Draws random player slots 0 to 4 until it finds a living division whose first unit
            // index is not -1; the loop does not end if none exists.
            do
            {
                var d = calc.BTL_Player.division[UnityEngine.Random.Range(0, 5)];
                if (d.IsNull() || d.DEATH) continue;
                cunit = d.units[0];
                if (cunit.index == -1) cunit = null;
            }
            while(cunit.IsNull());

            Debug.Log("キャラ選択：" + cunit.unitDatas.name);

            tag.image = "resultch_" + cunit.unitDatas.image;

            var isDeath = false;
            foreach (var i in calc.BTL_Player.division)
            {
                if (!i.IsNull() && i.DEATH) { isDeath = true; }
            }
            // Winner voice: route 3 uses winner[3]; otherwise winner[0] or winner[1] when no
            // player division died and winner[2] when any did.
            var n = view.LDunitScriptDataSet.FindIndex((a) => a.name == cunit.unitDatas.name);
            if (gamedata.route == 3)
            {
                tag.voice = view.LDunitScriptDataSet[n].winner[3];
            }
            else
            {
                tag.voice = !isDeath ? view.LDunitScriptDataSet[n].winner[UnityEngine.Random.Range(0, 2)] : view.LDunitScriptDataSet[n].winner[2];
            }
            Debug.Log("ボイスファイル：" + tag.voice);

            // Fills calc.BTL_Player.work.com.drop, which the item loop below reads.
            FunctionDataSet.Instance.battleCalcF.CheckDropItem(calc.BTL_Player, calc.BTL_Enemy);
            Debug.Log("ドロップ：" + string.Join("/", calc.BTL_Player.work.com.drop.ConvertAll(a => a.name).ToArray()));
            Debug.Log("　　ＩＤ：" + string.Join("/", calc.BTL_Player.work.com.drop.ConvertAll(a => a.id).ToArray()));
            Debug.Log("　　個数：" + string.Join("/", calc.BTL_Player.work.com.drop.ConvertAll(a => a.number.ToString()).ToArray()));

            // Fills work.addExp per division index, read in the loop below.
            FunctionDataSet.Instance.battleCalcF.CalcBTLExp(calc.BTL_Player, calc.BTL_Enemy);

            // Proficiency is copied before CalcBTLProficiency, so profc holds the before and after
            // values; the list has 20 slots indexed by division.
            var proficiency = DataSetDef.SetInitialize<int>(20, 0);

            for (int i = 0; i < calc.BTL_Player.division.Count; i++)
            {
                if (calc.BTL_Player.division[i].IsNull()) continue;

                proficiency[i] = calc.BTL_Player.division[i].units[0].proficiency;
            }

            FunctionDataSet.Instance.battleCalcF.CalcBTLProficiency(calc.BTL_Player);

            FunctionDataSet.Instance.battleCalcF.CalcBTLGold(calc.BTL_Player, calc.BTL_Enemy);
            var resGold = gamedata.resource;
            // The gold gain is stored in the tag and added to resource entry 0 in one expression;
            // the resource gain likewise goes to entry 1.
            resGold[0] += (tag.gold = calc.BTL_Player.work.addGold);
            FunctionDataSet.Instance.battleCalcF.CalcBTLResource(calc.BTL_Player, calc.BTL_Enemy);
            var resEther = gamedata.resource;
            resEther[1] += (tag.ether = calc.BTL_Player.work.addResource[0]);
            FunctionDataSet.Instance.partyDataF.AddExpSoushin(calc.BTL_Player);

            var pds = new List<ResultCode.ResultUnitDatas>();

            for (int i = 0; i < calc.BTL_Player.division.Count; i++)
            {
                if (calc.BTL_Player.division[i].IsNull()) continue;

                var set = new ResultCode.ResultUnitDatas();

                Debug.Log($"取得経験値[{calc.BTL_Player.division[i].unique}]：{calc.BTL_Player.work.addExp[i]}");
                var exp = calc.BTL_Player.work.addExp[i];

                Debug.Log($"取得習熟度[{calc.BTL_Player.division[i].unique}({proficiency[i]})]：{calc.BTL_Player.division[i].units[0].proficiency}");
                var profc = new List<int>() { proficiency[i], calc.BTL_Player.division[i].units[0].proficiency };

                var per = new List<float>();

                // NowExpPer is divided by 1000 to give a fraction of the experience bar.
                var xpnt = calc.BTL_Player.division[i].units[0].levelData.NowExpPer() / 1000.0f;
                Debug.Log($"現在の経験率[{calc.BTL_Player.division[i].unique}]：{xpnt}");
                per.Add(xpnt);
                var old_lv = calc.BTL_Player.division[i].units[0].levelData.level;
                var xexp = calc.BTL_Player.division[i].units[0].levelData.exp + exp;
                var newlv = calc.BTL_Player.division[i].units[0].levelData.GetLevel(xexp);
                // lvup is taken from the level the new total reaches, computed before the
                // experience is added. per then holds the start fraction, one 1 per level gained
                // and the end fraction. Example: start 0.4, two levels, end 0.25 gives 0.4, 1, 1,
                // 0.25.
                var lvup = newlv - old_lv;
                calc.BTL_Player.division[i].units[0].levelData.exp += exp;
                var lplv = calc.BTL_Player.division[i].units[0].levelData.NowExpPer() / 1000.0f;

                Debug.Log($"　レベルアップ情報 => (newExp:{xexp})(oldlv:{old_lv} -> newlv {calc.BTL_Player.division[i].units[0].levelData.level})(lvup:{lvup})(lastpp:{lplv})");

                for (int aa = 0; aa < lvup + 1; aa++)
                {
                    if (aa < lvup)
                        per.Add(1);
                    else
                        per.Add(lplv);
                }

                Debug.Log("per=" + string.Join("/", per.ConvertAll(a => a.ToString()).ToArray()));

                // sortie.
                set.Set(i, int.Parse(calc.BTL_Player.division[i].units[0].unitDatas.image), old_lv, exp, profc, per, per.Contains(1));

                pds.Add(set);
            }

            tag.units.AddRange(pds);

            // アイテム獲得

            for (int i = 0; i < calc.BTL_Player.work.com.drop.Count; i++)
            {
                // Each drop is resolved through the item data by id; its name, rarity and image
                // feed the treasure entry.
                var item = UserDataSet.Save.itemData.GetItem(calc.BTL_Player.work.com.drop[i].id);
                var num = calc.BTL_Player.work.com.drop[i].number;
                var name = item.name;
                var rank = item.rare;
                Debug.Log("ランク：" + rank);
                var dInit = string.Format(item.datas.image);

                // Items with flags 1 are added through AddNumberDE, all others through AddNumber.
                if (item.datas.flags == 1) // 大切なアイテムはそのまま獲得
                {
                    FunctionDataSet.Instance.itemDataF.AddNumberDE(item.id, num);
                }
                else
                {
                    FunctionDataSet.Instance.itemDataF.AddNumber(item.id, num);
                }

                var set = new ResultCode.ResultTreasureDatas(dInit, name, num, rank);

                tag.treasure.Add(set);
            }

            // Called once after every drop has been added.
            UserDataSet.Save.itemData.SetIteValue();

            tags.Add(tag.Encode());

            return tags;
        }        
        /// <summary>
        /// 戦闘開始時に、ユニットの情報をタグ化する。いずれ各勢力のデータではなく、ここで行った事を各勢力に対して行うべき。
        /// </summary>
        public List<string> InitBattleUnit()
        {
            // Battle start order: battle-start active skills and init skills run, auto targets are
            // chosen, then the list is cleared again so it starts with the register tag, followed
            // by the unit "Create" tags, field tags and "makeStart".
            tags.Clear();

            FunctionDataSet.Instance.partyDataF.ActiveSkillBattleStart(calc.battleParty[0], calc.battleParty[1]);

            // 戦闘開始時スキル実行
            calc.ExecCalcBattleInitSkillCalcAll();

            // ←本来ここには来ない処理。
            calc.SelsectAutoTarget();

            tags.Clear();

            //戦闘前に必要なタグをリセットし生成
            SetTagRegister();

            SetTagUnits("Create");

            SetTagField();

            tags.Add("makeStart");

            // Each side's stock is copied into calc.specialStock after the tags are made.
            calc.specialStock[0] = calc.battleParty[0].stock;
            calc.specialStock[1] = calc.battleParty[1].stock;

            return tags;
        }

        /// <summary>
        /// Command slots per side, SIZE_MEMBER each, initialised to DataSetDef.UNINDEX.
        /// </summary>
        public class CommandList
        {
            /// <summary>
            /// プレイヤー保持のコマンドリスト。
            /// </summary>
            public List<int> player = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER, DataSetDef.UNINDEX);
            /// <summary>
            /// エネミー保持のコマンドリスト。
            /// </summary>
            public List<int> enemy = DataSetDef.SetInitialize<int>(DataSetDef.SIZE_MEMBER, DataSetDef.UNINDEX);
        }
    }
}
