/*
 * Holds the battle backdrop and music. CreateStage renames the given sprite and shows it on
 * Scenery, MusicPlay hands a clip to the shared BGM player, and StageMove slides Scenery
 * vertically.
 */
using CoreSystem.GeneralEvent;
using CoreSystem.SoundManager;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using static DataSetDef;

namespace BattleSystem_DORREZO {
  public class StageData : MonoBehaviour {

    public GameObject Scenery;
    public bool isMove;

    public void CreateStage(Sprite sp, string fn) {
      sp.name = fn;
      Debug.Log("背景ファイル:" + sp.name);
      Scenery.GetComponent<SpriteRenderer>().sprite = sp;
    }

    public void MusicPlay(AudioClip ac) {
      Debug.Log("音楽ファイル:" + ac.name );
      SoundManager5.Instance.PlayBgm(ac);
    }


    /// <summary>
    /// The mode "out" moves Scenery to world y 120, and any other mode moves it back to 0, each
    /// over 0.75 s; isMove is only cleared here, on completion, and is never set.
    /// </summary>
    public void StageMove(string mode) {
      if (mode == "out") {
        Scenery.transform.DOMoveY(120,0.75f).OnComplete(()=> {
          isMove = false;
        });
      } else {
        Scenery.transform.DOMoveY(0, 0.75f).OnComplete(() => {
          isMove = false;
        });
      }
    }
  }
}
