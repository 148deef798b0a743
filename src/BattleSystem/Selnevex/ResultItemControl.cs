/*
 * Fills one row of the result item list. Initialize hands the treasure data to Set on a private
 * instance and shows the given sprite and name. It picks a rank badge by index and hides the rank
 * or count widgets when they don't apply.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using DG;
using DG.Tweening;
namespace BattleSystem.Selnevex
{
    public class ResultItemControl : MonoBehaviour
    {
        [SerializeField]
        private Image icon;
        [SerializeField]
        private TextMeshProUGUI named;
        [SerializeField]
        private TextMeshProUGUI count;
        [SerializeField]
        private Image rank;
        [SerializeField]
        private List<Sprite> rankImage;
        private BattleResultControl resultCtrl;
        private ResultCode.ResultTreasureDatas drop = new ResultCode.ResultTreasureDatas();

        private void Start()
        {
        }

        public void Initialize(BattleResultControl rc, ResultCode.ResultTreasureDatas dp, Sprite sp)
        {
            resultCtrl = rc;
            drop.Set(dp);
            icon.sprite = sp;
            ((TMP_Text)named).text = drop.name;
            // A negative rank hides the badge; any other rank indexes rankImage, so it must be
            // below that list's length.
            if (drop.rank > -1)
                rank.sprite = rankImage[drop.rank];
            else
                ((Behaviour)rank).enabled = false;
            // A count of 1 or less hides the count text, so single items show no "x1".
            if (drop.count > 1)
                ((TMP_Text)count).text = "x" + (object)drop.count;
            else
                ((Behaviour)count).enabled = false;
        }
    }
}
