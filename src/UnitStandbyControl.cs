/*
 * Empty MonoBehaviour: its Start and Update do nothing, so attaching it adds no behavior.
 */
using CoreSystem;
using DataSet;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static BattleSeenManager;

public class UnitStandbyControl : MonoBehaviour {

  void Start() {
    
  }

  void Update() {
    
  }
}
