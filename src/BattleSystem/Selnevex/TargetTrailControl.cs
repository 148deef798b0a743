/*
 * Spawns short-lived trail objects that show which unit each battle division targets. Target lists
 * hold a division slot, with -1 meaning no target. GetPartys maps a slot to its position among
 * occupied slots, and that position picks the Transform from players or enemys. Player trails use
 * prefab 0 and enemy trails use prefab 1. View(true) is used for opposing-side targets and
 * View(false) for same-side targets.
 */
using UnityEngine;
using System.Collections.Generic;
using CoreSystem;
using DataSet;

namespace BattleSystem.Selnevex
{
    public class TargetTrailControl : MonoBehaviour
    {
        [SerializeField]
        private BattleCalc calc;
        [SerializeField]
        private List<Transform> players;
        [SerializeField]
        private List<Transform> enemys;
        [SerializeField] private List<GameObject> targerTrailPrefab;

        private List<int> playerpartyIndexList;
        private List<int> enemypartyIndexList;

        private void Start()
        {

        }

        private void Update()
        {

        }


        /// <summary>
        /// Rebuilds both lists on each call so they reflect divisions present right now. Only slots
        /// 0 to 4 are checked.
        /// </summary>
        private void GetPartys()
        {
           
            playerpartyIndexList = new List<int>();
            enemypartyIndexList = new List<int>();
            for (int i = 0; i < 5; ++i)
            {
                if (calc.battleParty[0].division[i].IsNull()) continue;
                //　生きている
                playerpartyIndexList.Add(i);

            }

            for (int i = 0; i < 5; ++i)
            {
                //  敵
                if (calc.battleParty[1].division[i].IsNull()) continue;
                //　生きている
                enemypartyIndexList.Add(i);
            }

        }

        public void CreateTrailPlayer(int i)
        {
            GetPartys();

            if (calc.p2eTargetList[i] != -1)
            {


                // With divisions at slots 0, 2 and 3 the list is [0,2,3], so slot 2 maps to 1 and
                // uses players[1]. A slot that is not in the list gives -1.
                var p = playerpartyIndexList.FindIndex(a => a == i);
                
                var e = enemypartyIndexList.FindIndex(a => a == calc.p2eTargetList[i]);
                
                var obj = Instantiate(targerTrailPrefab[0], players[p].position, Quaternion.identity, this.transform);

                
                obj.GetComponent<TargetTrailPrefab>().SetData(players[p], enemys[e]);
                obj.GetComponent<TargetTrailPrefab>().View(true);
            }

            // Same-side target: the trail runs from this player to an ally using the curved path.
            if (calc.p2pTargetList[i] != -1)
            {

                var p1 = playerpartyIndexList.FindIndex(a => a == i);
                var p2 = playerpartyIndexList.FindIndex(a => a == calc.p2pTargetList[i]);
                var obj = Instantiate(targerTrailPrefab[0], players[p1].position, Quaternion.identity, this.transform);

                obj.GetComponent<TargetTrailPrefab>().SetData(players[p1], players[p2]);
                obj.GetComponent<TargetTrailPrefab>().View(false);
            }
            
        }

        /// <summary>
        /// Mirrors CreateTrailPlayer for enemies, using prefab 1, with e2p trails straight and e2e
        /// trails curved.
        /// </summary>
        public void CreateTrailEnemy(int i)
        {
            GetPartys();

            if (calc.e2pTargetList[i] != -1)
            {

                GameObject obj = new GameObject("trail2Player");

                var e = enemypartyIndexList.FindIndex(a => a == i);
                
                var p = playerpartyIndexList.FindIndex(a => a == calc.e2pTargetList[i]);
                obj = Instantiate(targerTrailPrefab[1], enemys[e].position, Quaternion.identity, this.transform);

                
                obj.GetComponent<TargetTrailPrefab>().SetData(enemys[e], players[p]);
                obj.GetComponent<TargetTrailPrefab>().View(true);
            }
            if (calc.e2eTargetList[i] != -1)
            {

                GameObject obj = new GameObject("trail2Enemy");
                var e1 = enemypartyIndexList.FindIndex(a => a == i);
                var e2 = enemypartyIndexList.FindIndex(a => a == calc.e2eTargetList[i]);
                obj = Instantiate(targerTrailPrefab[1], enemys[e1].position, Quaternion.identity, this.transform);

                
                obj.GetComponent<TargetTrailPrefab>().SetData(enemys[e1], enemys[e2]);
                obj.GetComponent<TargetTrailPrefab>().View(false);
            }
        }

    }
}
