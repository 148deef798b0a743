/*
 * Screens each raw LDMissionDataSet CSV line before it is decoded. The line is split on commas,
 * and column 0 is tested for a "#" marker. When the marker is missing or the column is empty, an
 * error message is built from the id, ident and name columns. The collected messages are logged
 * only when more than one exists. Otherwise the fields are joined back with commas and returned.
 * An empty or null line skips all checks and is returned as it came in.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DataSet
{
    //ＩＤなんかをチェックする用
    [CsvPreDecoderEvent("LDMissionDataSet")]
    public class MissionDataSetPreProcess : CsvPrePostProcessBass
    {
        /// <summary>
        /// Format string filled with columns 1, 2 and 3 of the split line, in that order.
        /// </summary>
        private string errStr = "<color=red>エラー　_id = {0}    _ident = {1}    _name = {2}</color>";

        /// <summary>
        /// Field positions within a split mission line, counted after the marker column 0. Resource
        /// rewards take six slots (24 to 29) and special rewards take the next six (30 to 35).
        /// </summary>
        private const int CONST_ID = 1;
        private const int CONST_IDENT = 2;
        private const int CONST_NAME = 3;
        private const int CONST_CHAPTER = 4;
        private const int CONST_TITLE = 5;
        private const int CONST_TYPE = 6;
        private const int CONST_CATEGORY = 7;
        private const int CONST_DIFFICULTY = 8;
        private const int CONST_DISPLAY = 9;
        private const int CONST_MAPDATA = 10;
        private const int CONST_CONNECT = 11;
        private const int CONST_COMMENT = 12;
        private const int CONST_LIMIT = 13;
        private const int CONST_ADVANCELIMIT = 14;
        private const int CONST_CHARACTER_0 = 15;
        private const int CONST_CHARACTER_1 = 16;
        private const int CONST_MOVED = 17;
        private const int CONST_COSTTURN = 18;
        private const int CONST_IMAGE = 19;
        private const int CONST_PROVISION = 20;
        private const int CONST_GOAL = 21;
        private const int CONST_ATTACKS = 22;
        private const int CONST_BATTLEREWARD = 23;
        private const int CONST_REWARD_RESOURCE_0 = 24;
        private const int CONST_REWARD_RESOURCE_1 = 25;
        private const int CONST_REWARD_RESOURCE_2 = 26;
        private const int CONST_REWARD_RESOURCE_3 = 27;
        private const int CONST_REWARD_RESOURCE_4 = 28;
        private const int CONST_REWARD_RESOURCE_5 = 29;
        private const int CONST_REWARD_SPECIAL_0 = 30;
        private const int CONST_REWARD_SPECIAL_1 = 31;
        private const int CONST_REWARD_SPECIAL_2 = 32;
        private const int CONST_REWARD_SPECIAL_3 = 33;
        private const int CONST_REWARD_SPECIAL_4 = 34;
        private const int CONST_REWARD_SPECIAL_5 = 35; 
        private const int CONST_CONDITIONS = 36;
        private const int CONST_WINCONDITIONS = 37;
        private const int CONST_LOSECONDITIONS = 38;
        private const int CONST_SPCONDITIONS = 39;
        private const int CONST_CHALLENGE = 40;
        private const int CONST_PRESCENARIO = 41;
        private const int CONST_OPENSCENARIO = 42;
        private const int CONST_MISSIONFACE = 43;
        private const int CONST_SITUATION = 44;


        /* コンストラクタ */
        public MissionDataSetPreProcess()
        {

        }
        /* 生のＣＳＶデータが最初に必ず処理される。引数は１行分のｃｓｖデータ。引数が空（string.empty）だと、終わったことを示す */
        public override System.Object OnProcess(System.Object obj)
        {
            string decstr = obj as string;      //このＣＳＶの１行データ
            List<string> lststr = new List<string>();
            List<string> errlst = new List<string>();

            string retstr = decstr;
            if (!String.IsNullOrEmpty(decstr))
            {
                lststr.AddRange(decstr.Split(','));
                // An empty column 0, or one without "#", counts as an error row. Building its
                // message reads columns 1 to 3, so such a line needs at least four fields.
                if (String.IsNullOrEmpty(lststr[0]) || lststr[0].IndexOf("#") == -1)
                {
                    errlst.Add(String.Format(errStr, lststr[CONST_ID], lststr[CONST_IDENT], lststr[CONST_NAME]));
                }

                if (errlst.Count > 1)
                {
                    foreach (string er in errlst)
                    {
                        Debug.Log(er);
                    }
                }
                else
                {
                    // Only the commas used for the split are restored, so the returned text
                    // matches the input line.
                    retstr = String.Join(",", lststr.ToArray());
                }
            }

            return retstr;
        }
    }
}
