/*
 * Expands the short script commands into engine XML tags. args[0] holds the split fields of one
 * command, with the command name in tab[0]; args[1] is the list the generated tags are appended
 * to. Each known command adds its tags and returns true, and an unknown command returns false and
 * adds nothing. Character commands map the position codes L, R and C to sprite slots 0, 1 and 2,
 * and parse any other code as a slot number. Slots below 9 get a SpriteClear first, and slots 10
 * and above are written with enable="false". Missing fields throw IndexOutOfRangeException, and a
 * non-numeric slot code throws FormatException.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using CoreSystem.AdvSystem;
using CoreSystem.SoundManager;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// Xml前処理のユーザークラス
    /// </summary>
    [XmlPreDecoderEventAttribute]
    public class XmlPreProcessUser : XmlPrePostProcessBass
    {
        /// <summary>
        /// XmlのAudioタグの前処理
        /// </summary>
        /// <param name="args">タグの内容と処理を追加するリスト</param>
        /// <returns></returns>
        public override bool OnProcess(params object[] args)
        {
            // Each command reads fixed positions in tab, so the array needs as many fields as the
            // highest index that command uses.
            var tab = (string[])args[0];
            // Tags are only appended; anything already in the list is kept before them.
            var list = (List<string>)args[1];

            //sceneを切り替え
            if (tab[0] == "BG")
            {
                // A full background change clears all sprites first, then loads the image from
                // backimage/ with tab[2] as its horizontal scale.
                list.Add("<SpriteClearALL/>");
                list.Add(string.Format("<BgSprite_0 file=\"backimage/{0}\" pos=\"0x0x1000\" rot=\"0x0x0\" scale=\"{1}x1x0\" color=\"1x1x1x1\"/>", tab[1], tab[2]));
                return true;
            }

            //背景差分
            if (tab[0] == "BGX")
            {
                // BGX overlays a second background layer, with position, rotation, scale and color
                // taken verbatim from tab[2] to tab[5].
                list.Add(string.Format("<BgSprite_1 file=\"backimage/{0}\" pos=\"{1}\" rot=\"{2}\" scale=\"{3}\" color=\"{4}\"/>", tab[1], tab[2], tab[3], tab[4], tab[5]));
                return true;
            }

            //背景を変える
            if (tab[0] == "BGA")
            {
                // BGA adds no folder, so tab[1] must already carry its path.
                list.Add(string.Format("<BgSprite_0 file=\"{0}\" pos=\"0x0x1000\" rot=\"0x0x0\" scale=\"{1}x1x0\" color=\"1x1x1x1\"/>", tab[1], tab[2]));
                return true;
            }

            //揺れ効果などに使う
            if (tab[0] == "EFX")
            {
                // EFX uses layer 1 and EFX2 uses layer 2, so two effects can be shown at once.
                // tab[6] is written as the abs attribute.
                list.Add(string.Format("<BgSprite_1 file=\"effectimage/{0}\" pos=\"{1}\" rot=\"{2}\" scale=\"{3}\" color=\"{4}\" abs=\"{5}\"/>", tab[1], tab[2], tab[3], tab[4], tab[5], tab[6]));
                return true;
            }

            //エフェクト用に一個余らせて書いてる
            if(tab[0] == "EFX2")
            {
                list.Add(string.Format("<BgSprite_2 file=\"effectimage/{0}\" pos=\"{1}\" rot=\"{2}\" scale=\"{3}\" color=\"{4}\" abs=\"{5}\"/>", tab[1], tab[2], tab[3], tab[4], tab[5], tab[6]));
                return true;
            }

            //色調変更
            if (tab[0] == "ColorClear")
            {
                list.Add("<SpriteClearALL/>");
                // tab[1] supplies only the RGB part, such as "1x0x0", and alpha 1 is appended.
                list.Add(string.Format("<BgSprite_0 file=\"effectimage/efx_00\" pos=\"0x0x0\" rot=\"0x0x0\" scale=\"1x1x1\" color=\"{0}x1\"/>", tab[1]));
                return true;
            }

            //白仕切りを予め読み込んでおく
            if (tab[0] == "Partition")
            {
                // Puts two black bars on layers 3 and 4 at y = +664 and y = -664, with abs 1 and
                // 6.
                list.Add("<BgSprite_3 file=\"effectimage/efx_00\" pos=\"0x664x0\" rot=\"0x0x0\" scale=\"1x1x1\" color=\"0x0x0x1\" abs=\"1\"/>");
                list.Add("<BgSprite_4 file=\"effectimage/efx_00\" pos=\"0x-664x0\" rot=\"0x0x0\" scale=\"1x1x1\" color=\"0x0x0x1\" abs=\"6\"/>");
                return true;
            }

            //白仕切りを予め読み込んでおく
            if (tab[0] == "Partition2")
            {
                // Same layout as Partition, but the bars are white.
                list.Add("<BgSprite_3 file=\"effectimage/efx_00\" pos=\"0x664x0\" rot=\"0x0x0\" scale=\"1x1x1\" color=\"1x1x1x1\" abs=\"1\"/>");
                list.Add("<BgSprite_4 file=\"effectimage/efx_00\" pos=\"0x-664x0\" rot=\"0x0x0\" scale=\"1x1x1\" color=\"1x1x1x1\" abs=\"6\"/>");
                return true;
            }

            //sceneを切り替え
            if (tab[0] == "CG")
            {
                // Like BG, but the image comes from mainimage/ and is placed on layer 5.
                list.Add("<SpriteClearALL/>");
                list.Add(string.Format("<BgSprite_5 file=\"mainimage/{0}\" pos=\"0x0x1000\" rot=\"0x0x0\" scale=\"{1}x1x0\" color=\"1x1x1x1\"/>", tab[1], tab[2]));
                return true;
            }


            if (tab[0] == "Char")
            {
                // Char fields: tab[1] is the name, tab[2] the position or slot, tab[3] the body
                // file, tab[4] the face, tab[5] the scale, tab[6] the alpha and tab[7] an optional
                // slide-in time, so at least eight fields are needed.
                int num = 0;
                switch (tab[2])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        // A numeric code such as "12" addresses slot 12 directly, and such slots
                        // get no pos or abs attribute.
                        num = int.Parse(tab[2]);
                        break;
                }

                if (num < 9)
                {
                    //一人一人にちゃんとFreeがあるか確認しておく
                    list.Add(string.Format("<SpriteClear_{0}/>", num));
                }

                string loadFile = string.Empty;
                // The literal "null" means no file, and the same holds for the name in tab[1].
                if (tab[3] != "null")
                {
                    loadFile = tab[3];
                }

                string faceFile = string.Empty;
                // Both "noface" and "null" leave the face (add0) empty.
                if (tab[4] != "noface" && tab[4] != "null")
                {
                    faceFile = tab[4];
                }

                //head + 名前の区別をしておく
                string write = (tab[1] != "null") ? tab[1] : string.Empty;
                string header = string.Format("<Sprite_{0} ", num);
                header += string.Format("name=\"{0}\" file=\"{1}\" add0=\"{2}\" ", write, loadFile, faceFile);

                //この辺は消すと後で遊べなくなるので残しておく
                //変化型
                switch (tab[2])
                {
                    case "L":
                        // Resting x positions are -400 for L, 400 for R and 0 for C.
                        header += string.Format("pos=\"{0}x{1}x{2}\" ", -400, 0, 0);
                        break;
                    case "R":
                        header += string.Format("pos=\"{0}x{1}x{2}\" ", 400, 0, 0);
                        break;
                    case "C":
                        header += string.Format("pos=\"{0}x{1}x{2}\" ", 0, 0, 0);
                        break;
                }

                // An empty scale or alpha defaults to "1". The default is written back into the
                // caller's tab array.
                if (string.IsNullOrEmpty(tab[5]))
                {
                    tab[5] = "1";
                }

                if (string.IsNullOrEmpty(tab[6]))
                {
                    tab[6] = "1";
                }
                header += string.Format("rot=\"{0}x{1}x{2}\" scale=\"{3}x1x1\" color=\"1x1x1x{4}\" ", 0, 0, 0, tab[5], tab[6]);


                //開いていないとき
                //この辺は消すと後で遊べなくなるので残しておく
                switch (tab[2])
                {
                    case "L":
                        // The abs value depends on the position: L is 3, R is 2 and C is 1.
                        header += "abs=\"3\" ";
                        break;
                    case "R":
                        header += "abs=\"2\" ";
                        break;
                    case "C":
                        header += "abs=\"1\" ";
                        break;
                }

                // Slots 10 and above are written disabled, so they carry data without showing.
                if (num >= 10)
                {
                    header += "enable=\"false\" />";
                }
                else
                {
                    header += "/>";
                }

                list.Add(header);

                //画像ロードとの衝突を防ぐ
                if (string.IsNullOrEmpty(tab[7]))
                {
                    // Without a slide time, only visible slots get a 0.3 transition; slots 10 and
                    // above get none.
                    if (num < 10)
                    {
                        //リロードで苺プ耿ｺさせなければtime = 0.3で問題なし
                        list.Add("<Trans time=\"0.3\"/>");
                    }
                }
                else
                {
                    string footer = string.Empty;

                    //開いていないとき
                    switch (tab[2])
                    {
                        case "L":
                            // The slide pairs the resting state with a transparent state 150 px
                            // further out: L at -550, R at 550 and C at 150. A numeric slot leaves
                            // footer empty.
                            footer = "pos=\"-550x0x0\" color=\"1x1x1x0\" ";
                            break;
                        case "R":
                            footer = "pos=\"550x0x0\" color=\"1x1x1x0\" ";
                            break;
                        case "C":
                            footer = "pos=\"150x0x0\" color=\"1x1x1x0\" ";
                            break;
                    }

                    //開放時間によって変更
                    header += string.Format("<SpriteM_{0} int=\"easeOutQuart\" {1} rot=\"0x0x0\" scale=\"{2}x1x1\" time=\"{3}\" delay=\"0\" loop=\"0\"/>", num, footer, tab[5], tab[7]);
                    list.Add(header);

                    //待ち時間
                    list.Add(string.Format("<PreWait time=\"{0}\"/>", tab[7]));
                }
                return true;

            }


            //顔差分対策
            if (tab[0] == "Face")
            {
                // Face fields: tab[1] is the name, tab[2] the position or slot and tab[3] the
                // face. Only name and add0 are rewritten, so the body image and transform stay.
                string faceFile = tab[3];
                int num = 0;
                switch (tab[2])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        num = int.Parse(tab[2]);
                        break;
                }
                string header = string.Format("<Sprite_{0} ", num);
                header += string.Format("name=\"{0}\" add0=\"{1}\" ", tab[1], faceFile);

                if (num >= 10)
                {
                    header += "enable=\"false\" />";
                }
                else
                {
                    header += "/>";
                }

                list.Add(header);
                return true;
            }

            //削除
            if (tab[0] == "CharClear")
            {
                // CharClear reads the position from tab[1], not tab[2], and empties and disables
                // that slot.
                int num = 0;
                switch (tab[1])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        num = int.Parse(tab[1]);
                        break;
                }

                string header = string.Format("<Sprite_{0} ", num);
                header += "name=\"\" file=\"\" add0=\"\" enable=\"false\" />";

                list.Add(header);
                return true;
            }

            //シルエット(未使用)
            //いきなり消さずに影を落とす
            if (tab[0] == "Shade")
            {
                // Shade only tints the sprite to 0.7 grey and keeps its alpha at 1.
                int num = 0;
                switch (tab[1])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        num = int.Parse(tab[1]);
                        break;
                }

                string header = string.Format("<Sprite_{0} ", num);
                header += "color=\"0.7x0.7x0.7x1\" />";

                list.Add(header);
                return true;
            }

            //シルエット(未使用)
            //立ち絵を揺らす
            if (tab[0] == "Shake")
            {
                int num = 0;
                switch (tab[1])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        num = int.Parse(tab[1]);
                        break;
                }

                // tab[2] is passed as the shake pos and tab[3] as the time.
                string footer = string.Format("<SpriteM_{0} int=\"shake\" pos=\"{1}\" rot=\"0x0x0\" scale=\"1x1x1\" time=\"{2}\" delay=\"0\" loop=\"0\"/>", num, tab[2], tab[3]);
                list.Add(footer);
                return true;
            }

            //移動
            if (tab[0] == "Move")
            {
                int num = 0;

                // Move fields: tab[1] is "in" or "out", tab[2] the position, tab[3] the scale and
                // tab[4] the time.
                switch (tab[2])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        num = int.Parse(tab[2]);
                        break;
                }

                string posIn = string.Empty;
                string posOut = string.Empty;

                //移動前のパターン
                //移動中は透明色から始まる
                if (tab[1] == "in")
                {
                    // For "in", the Sprite tag gets the visible resting state (L at -400, alpha 1)
                    // and the tween gets the transparent offset (-550, alpha 0). For "out", the
                    // two are swapped.
                    switch (tab[2])
                    {
                        case "L":
                            posIn = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x0\" ", -550, 0, 0);
                            posOut = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x1\" ", -400, 0, 0);
                            break;
                        case "R":
                            posIn = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x0\" ", 550, 0, 0);
                            posOut = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x1\" ", 400, 0, 0);
                            break;
                        case "C":
                            posIn = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x0\" ", 150, 0, 0);
                            posOut = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x1\" ", 0, 0, 0);
                            break;
                    }
                }
                else if (tab[1] == "out")
                {
                    switch (tab[2])
                    {
                        case "L":
                            posIn = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x1\" ", -400, 0, 0);
                            posOut = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x0\" ", -550, 0, 0);
                            break;
                        case "R":
                            posIn = string.Format("pos=\"{0}x{1}x{2}\" color =\"1x1x1x1\" ", 400, 0, 0);
                            posOut = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x0\" ", 550, 0, 0);
                            break;
                        case "C":
                            posIn = string.Format("pos=\"{0}x{1}x{2}\" color =\"1x1x1x1\" ", 0, 0, 0);
                            posOut = string.Format("pos=\"{0}x{1}x{2}\" color=\"1x1x1x0\" ", 150, 0, 0);
                            break;
                    }
                }

                // A direction other than "in" or "out", or a numeric slot, leaves both strings
                // empty, so the tags carry no pos or color.
                string header = string.Format("<Sprite_{0} {1}/>", num, posOut);
                header += string.Format("<SpriteM_{0} int=\"easeOutQuart\" {1} rot=\"0x0x0\" scale=\"{2}x1x1\" time=\"{3}\" delay=\"0\" loop=\"0\"/>", num, posIn, tab[3], tab[4]);
                list.Add(header);

                return true;
            }


            if (tab[0] == "CharFree")
            {
                // CharFree is like Char, but tab[5] to tab[7] give pos, scale and alpha verbatim,
                // with no defaults and no slide option.
                int num = 0;
                switch (tab[2])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        num = int.Parse(tab[2]);
                        break;
                }

                if (num < 9)
                {
                    //リロードで残したくない場合
                    list.Add(string.Format("<SpriteClear_{0}/>", num));
                }

                string loadFile = string.Empty;
                if (tab[3] != "null")
                {
                    loadFile = tab[3];
                }

                string faceFile = string.Empty;
                if (tab[4] != "noface" && tab[4] != "null")
                {
                    faceFile = tab[4];
                }

                //head + 名前の区別をしておく
                string write = (tab[1] != "null") ? tab[1] : string.Empty;
                string header = string.Format("<Sprite_{0} ", num);
                header += string.Format("name=\"{0}\" file=\"{1}\" add0=\"{2}\" ", write, loadFile, faceFile);

                //位置とか回転の後ろにけしておく
                header += string.Format("pos=\"{0}\" rot=\"0x0x0\" scale=\"{1}x1x1\" color=\"1x1x1x{2}\" ", tab[5], tab[6], tab[7]);

                //開いていないとき
                switch (tab[2])
                {
                    case "L":
                        header += "abs=\"3\" ";
                        break;
                    case "R":
                        header += "abs=\"2\" ";
                        break;
                    case "C":
                        header += "abs=\"1\" ";
                        break;
                }

                if (num >= 10)
                {
                    header += "enable=\"false\" />";
                }
                else
                {
                    header += "/>";
                }

                list.Add(header);

                // Every visible slot gets the 0.3 transition.
                if (num < 10)
                {
                    //リロードで残したくない場合
                    list.Add("<Trans time=\"0.3\"/>");
                }
                return true;

            }

            if (tab[0] == "MoveFree")
            {
                int num = 0;

                // MoveFree fields: tab[1] is the slot, then easing, pos, scale, alpha and time in
                // tab[2] to tab[6].
                switch (tab[1])
                {
                    case "L":
                        num = 0;
                        break;
                    case "R":
                        num = 1;
                        break;
                    case "C":
                        num = 2;
                        break;
                    default:
                        num = int.Parse(tab[1]);
                        break;
                }

                string footer = string.Format("<SpriteM_{0} int=\"{1}\" pos=\"{2}\" rot=\"0x0x0\" scale=\"{3}x1x1\" color=\"1x1x1x{4}\" time=\"{5}\" delay=\"0\" loop=\"0\"/>", num, tab[2], tab[3], tab[4], tab[5], tab[6]);
                list.Add(footer);


                return true;
            }
            // Reached only when tab[0] matches no command.
            return false;
        }
    }
}
