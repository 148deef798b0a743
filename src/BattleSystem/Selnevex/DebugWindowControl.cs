/*
 * Shows or hides the assigned test panel object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
    public class DebugWindowControl : MonoBehaviour
    {
        public GameObject tps;

        public void SwitchTestPanel(bool b)
        {
            tps.SetActive(b);
        }
    }
}
