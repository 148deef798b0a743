/*
 * Extends AdvEventUserBase with this game's event hooks: adding to the law, chaos and per-heroine
 * love parameters, checking route and recollection mode, enabling or hiding choice buttons for
 * particular scene files, changing difficulty, and recording clears. The methods share inherited
 * state: the save data in _userData, the flag tables _Flg and _sFlg, the current scene in _cuts
 * and the on-screen stage in _stage. Some methods write the static UserDataSet.Save instead of
 * _userData. The check methods return 0 when their condition holds and -1 otherwise, and the other
 * int methods return -1 on every path.
 */
using System.Collections.Generic;
using UnityEngine;
using CoreSystem.SoundManager;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// ADVのシステムコード
    /// </summary>
    public class AdvEventUser : AdvEventUserBase
    {
        #region//初期化メソッド
        /// <summary>
        /// フラグの初期化メソッド
        /// </summary>
        /// <param name="Flg">共通フラグ</param>
        /// <param name="dat">ユーザーデータ</param>
        public override void InitializationSystemFlags(DataFlagSet Flg, SystemDataSet dat)
        {

        }

        /// <summary>
        /// フラグの初期化メソッド
        /// </summary>
        /// <param name="Flg">共通フラグ</param>
        /// <param name="dat">ユーザーデータ</param>
        public override void InitializationUserFlags(DataFlagSet Flg, UserDataSet dat)
        {

        }
        #endregion


        //全ての初期化が終わってからある処理のため
        public override void ParameterSetter(Dictionary<string, object> pam)
        {
            //画面に反映させるときに使う
            pam.Add("route", _userData.gameData.route);

            //ベースのセッターをの動作を実行する
            base.ParameterSetter(pam);

        }

        //全ての初期化が終わってからある処理のため
        /// <summary>
        /// 今セーブのデータをフラグやパラメーターに入れておく
        /// 基本的に初期化のデけ使う
        /// フラグが必要になるときがバックログなどを使うときに利用する
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public override void ParameterGetter(string name, object value)
        {
            // The cast needs a boxed int; any other boxed type throws InvalidCastException. Both
            // keys are still passed on to the base getter after they are handled here.
            if (name == "route")
            {
                // Restores the route number that ParameterSetter stored under "route".
                _userData.gameData.route = (int)value;
            }

            //セーブデータを読んだら最初に行う
            if (name == "selectRoute")
            {
                //セーブデータを反映していく
                //ここでルート分岐を指定する
                _Flg["selectRoute"] = (string)value;

            }

            //ベースのセッターをの動作を実行する
            base.ParameterGetter(name, value);

        }



        public int AddPar(string param, int value)
        {
            // A null param skips every branch, and the method returns -1 without changing
            // anything.
            if (param != null)
            {
                // Folds every "love_" key into one case. For example, "love_abc" takes the love
                // branch, while "law" and "chaos" match as they are.
                switch (param.StartsWith("love_") ? "love" : param)
                {
                    case "law":
                        {
                            // This writes the static save instead of _userData, but the log line
                            // below reads _userData.
                            var regul = UserDataSet.Save.gameData;
                            regul.law += value;
                            UnityEngine.Debug.Log(param + " = " + _userData.gameData.law);
                        }
                        break;

                    case "chaos":
                        {
                            var regul = UserDataSet.Save.gameData;
                            regul.chaos += value;
                        }
                        break;

                    // Looks up the heroine whose advId equals the key with "love_" removed, so
                    // "love_abc" matches advId "abc". Love goes up by exactly one whatever value
                    // is passed; no match changes nothing.
                    case "love":
                        {
                            //なつき度を見て返却
                            //advIDの頭に文字めいつけてある
                            var heroineData = UserDataSet.Save.heroineData.Find(a => a.SetStatusData(0).advId == param.Replace("love_", string.Empty));
                            if (heroineData != null)
                            {
                                heroineData.love++;
                            }
                        }
                        break;
                    default:
                        {
                        }
                        break;
                }
            }

            // Always -1, so a caller can't learn the new value from the return.
            return -1;
        }


        public int AddParam(string param, int value, bool seSwitch)
        {
            // se stays empty unless a branch assigns it, so a love key with no matching heroine
            // still reaches the sound call with an empty name when seSwitch is true.
            string se = string.Empty;
            float time = 0f;
            if (param != null)
            {
                switch (param)
                {
                    case "law":
                        {
                            var regul = UserDataSet.Save.gameData;
                            regul.law += value;
                            se = "effectaudio/ads99_paramup_law";
                            time = 0;
                            UnityEngine.Debug.Log(param + " = " + _userData.gameData.law);
                        }
                        break;

                    case "chaos":
                        {
                            var regul = UserDataSet.Save.gameData;
                            regul.chaos += value;
                            se = "effectaudio/ads99_paramup_chaos";
                            UnityEngine.Debug.Log(param + " = " + _userData.gameData.chaos);
                            time = 0;
                        }
                        break;

                    default:
                        {
                            // Unlike AddPar, every other non-empty key lands here, not only
                            // "love_" keys. The search uses _userData.heroineData, not
                            // UserDataSet.Save.
                            if (param.Length >= 1)
                            {
                                //なつき度を見て返却
                                //advIDの頭に文字めいつけてある
                                var heroineData = _userData.heroineData.Find(a => a.SetStatusData(0).advId == param.Replace("love_", string.Empty));
                                if (heroineData != null)
                                {
                                    se = "effectaudio/ads99_paramup_love";
                                    heroineData.love++;
                                }
                            }
                        }
                        break;
                }

                //かなり面倒な処理のためしな時する
                if (seSwitch)
                {
                    // The sound plays only after the parameter has changed. It happens only for
                    // non-null param, and only when the caller asks for it.
                    SoundManager5.Instance.PlaySystem(string.Empty, se, time);
                }
            }



            return -1;
        }

        //回想モードのときにセレクトを無くす
        public int IsRMode(string none)
        {
            // Returns 0 only while recollection mode is on.
            if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode)
            {
                return 0;
            }

            return -1;
        }

        public int IsRoute(string route)
        {

            // Maps route names to route numbers: "law" is 1 and "chaos" is 2. Any other name, or a
            // mismatched route, gives -1.
            switch (route)
            {
                case "law":
                    {
                        if (_userData.gameData.route == 1)
                        {
                            return 0;
                        }
                    }
                    break;

                case "chaos":
                    {
                        if (_userData.gameData.route == 2)
                        {
                            return 0;
                        }
                    }
                    break;
            }


            return -1;
        }

        //既読の確認
        public bool checkSceneLog(string t)
        {
            // Delegates the read-scene check to the shared default node event class, passing the
            // scene id through unchanged.
            return RootManager.DefaultNodeEventClass.checkSceneLog(t);
        }

        //回想モードのときにセレクトを無くす
        public int ConfigAdvSelect(string param)
        {
            // In recollection mode no choices are changed at all.
            if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode)
            {
                return -1;
            }

            //選択関数を作る
            switch (_cuts.fileName.Replace(".xml", string.Empty))
            {
                //何かしらの条件でセレクトを消すシーン
                case "s0908":
                    {
                        //難易度の変更
                        if (_userData.gameData.route == 1 || (_userData.gameData.route == 2 && !checkSceneLog("za0601h") && !checkSceneLog("zb0601h") && !checkSceneLog("zc0601h")))
                        {
                            // Hides choice 0 on route 1, and on route 2 while none of the three
                            // 0601h scenes has been read.
                            OpenAdvSelecter(false, 0, string.Empty);
                        }
                        else if(_userData.gameData.route == 2)
                        {
                            // On route 2 after a 0601h scene has been read, choice 1 is hidden
                            // only once a 0701h scene has also been read. Otherwise both choices
                            // stay as they are.
                            if (checkSceneLog("za0701h") || checkSceneLog("zb0701h") || checkSceneLog("zc0701h"))
                            {
                                OpenAdvSelecter(false, 1, string.Empty);
                            }
                        }
                    }
                    break;

                case "osystem":
                    {
                        //チャールートの難易度追加処理
                        int i = 0;
                        // i tracks each button's position, so the button at the current difficulty
                        // index is the one shown.
                        foreach (var item in _stage.select)
                        {
                            // Example: with difficulty 1, select[1] is enabled and its text goes
                            // into the window as the current difficulty.
                            if (i == _userData.gameData.difficulty)
                            {
                                item.enable = true;
                                _stage.window.text = "現在の難易度は" + item.text + "です。";
                            }
                            else
                            {
                                // Buttons 3 and 4 are hidden unless one of them is the current
                                // difficulty. Buttons 0 to 2 that aren't current keep their
                                // existing state.
                                if (i == 3)
                                {
                                    item.enable = false;
                                }

                                if (i == 4)
                                {
                                    item.enable = false;
                                }
                            }

                            i++;
                        }
                    }
                    break;
                default:
                    {

                    }
                    break;
            }



            return -1;
        }


        /// <summary>
        /// 選択肢をOnOffする
        /// </summary>
        /// <param name="flg">オンフォフ</param>
        /// <param name="target">セレクトの配列</param>
        /// <param name="text">テキストの変更</param>
        public void OpenAdvSelecter(bool flg, int target, string text)
        {
            // The choice array is touched only while choices are shown; target must be a valid
            // index into _stage.select.
            if (_stage.select_enable)
            {
                _stage.select[target].enable = flg;

                //非表示したときに顔差分も非表示に
                if (!flg)
                {
                    _stage.window.faceimage_enable = false;
                }
            }

            // The speaker name is cleared on every call, even when the choices aren't shown.
            _stage.window.name = string.Empty;
            // An empty text keeps the current window text, so callers pass string.Empty to change
            // only the buttons.
            if (0 < text.Length)
            {
                _stage.window.text = text;
            }
        }

        /// <summary>
        /// 特定の条件でセレクトを表示
        /// どこの中でも判定可能にする
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public int UniqueCondition(string param)
        {
            // The scene is picked by file name without the .xml extension, so "s9999.xml" matches
            // "s9999".
            switch (_cuts.fileName.Replace(".xml", string.Empty))
            {
                //ノーマルモードでのみ起動
                case "s9999":
                    // s9999 passes only in game mode 1.
                    if (UserDataSet.Save.gameData.gameMode == 1)
                    {
                        return 0;
                    }
                    break;

                    //条件を満たしていなかったら難易度を変更できないようにする
                case "s0002":
                    // s0002 passes only before the first clear is counted by SetClearData.
                    if (_userData.gameData.clear == 0)
                    {
                        return 0;
                    }
                    break;

                case "ocontinue":
                    {
                        if (_userData.gameData.route == 4)
                        {
                            // ocontinue passes on route 4 only while neither item p7041 nor p7028
                            // is open.
                            if (!FunctionDataSet.Instance.itemDataF.CheckOpen("p7041") && !FunctionDataSet.Instance.itemDataF.CheckOpen("p7028"))
                            {
                                return 0;
                            }
                        }
                    }
                    break;

                //難易度 1ならバーサーク開放
                case "osystem":
                    // osystem tests by param: "0" needs difficulty 3 or above, and "1" needs game
                    // mode 1. Any other param falls through to -1.
                    if (param == "0" && _userData.gameData.difficulty >= 3)
                    {
                        return 0;
                    }
                    //BSに入るためにわざとめねた処理を使っている
                    if (param == "1" && _userData.gameData.gameMode == 1)
                    {
                        return 0;
                    }

                    break;
            }

            return -1;
        }


        /// <summary>
        /// 通常ルートの難易度を変更できるフラグ
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int setDifficulty(int level)
        {
            // Setting the same level again leaves difficulty2 untouched.
            if (_userData.gameData.difficulty != level)
            {
                _userData.gameData.difficulty = level;

                //狂化状態をリセットしておく
                //これまでの流れがクリアされても真ルートに引き継ぐことはないので
                _userData.gameData.difficulty2 = 0;
            }

            return -1;
        }

        /// <summary>
        /// クリアリストの登録
        /// 1章通常クリア
        /// </summary>
        /// <param name="none"></param>
        /// <returns></returns>
        public int SetClearData(string none)
        {
            // Routes 1 and 2 each set a save-side flag and a matching system-side flag. Other
            // routes set no flag, but the clear count below still goes up.
            switch (_userData.gameData.route)
            {
                //ルート確認をして入れ込む
                case 1:
                    //クリアフラグを立てる
                    _Flg["clearLaw"] = true;
                    // Written with the indexer, so the key is created if it's missing.
                    _sFlg["sysClearLaw"] = true;
                    break;

                case 2:
                    _Flg["clearChaos"] = true;
                    _sFlg["sysClearChaos"] = true;
                    break;
            }

            //クリアの回数を追加しておく
            _userData.gameData.clear++;
            return -1;
        }


        /// <summary>
        /// エンドリストの登録
        /// 章別エンド回収
        /// </summary>
        /// <param name="none"></param>
        /// <returns></returns>
        public int SetClearDiff(string none)
        {
            // Only routes 1 to 3 update the maximums; any other route returns at once.
            switch (_userData.gameData.route)
            {
                //ルート確認をして入れ込む
                case 1:     
                case 2:
                case 3:
                    break;

                default:
                    {
                        return -1;
                    }
            }

            //現在のクリア済み章
            //クリフラグの書き換えがおこり
            //仮に低ルートをクリアして高ルートがクリアされた場合
            //高ルートのデータへと書き換えられる
            if (_Flg.ContainsKey("clearMaxDiff") && (int)_Flg["clearMaxDiff"] < _userData.gameData.difficulty)
            {
                // Only raises the stored maximum and never creates it. For example, a stored 2
                // with difficulty 3 becomes 3, while with difficulty 1 it stays 2. A missing key
                // stays missing.
                _Flg["clearMaxDiff"] = _userData.gameData.difficulty;
            }

            if (_Flg.ContainsKey("clearMaxBerserk") && (int)_Flg["clearMaxBerserk"] < _userData.gameData.difficulty2)
            {
                _Flg["clearMaxBerserk"] = _userData.gameData.difficulty2;
            }


            // The same raise-only rule applies to the system table. The stored values must be
            // boxed ints, or the cast throws.
            if (_sFlg.ContainsKey("sysClearMaxDiff") && (int)_sFlg["sysClearMaxDiff"] < _userData.gameData.difficulty)
            {
                _sFlg["sysClearMaxDiff"] = _userData.gameData.difficulty;
            }

            if (_sFlg.ContainsKey("sysClearMaxBerserk") && (int)_sFlg["sysClearMaxBerserk"] < _userData.gameData.difficulty2)
            {
                _sFlg["sysClearMaxBerserk"] = _userData.gameData.difficulty2;
            }

            return -1;
        }




    }
}
