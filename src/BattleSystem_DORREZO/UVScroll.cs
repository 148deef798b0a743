/*
 * Scrolls a RawImage's texture horizontally while playing, by moving its uvRect offset every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem_DORREZO {
  public class UVScroll : MonoBehaviour {

    bool isPlay;

    private float sx=0;
    private float sy=0;

    public void Play(int divi) {
      GetComponent<RawImage>().uvRect = new Rect(0f, 0f, 1f, 1f);
      // A divi of 3 or more scrolls at +1.5 texture widths per second, and below 3 at -1.5; sy
      // stays 0.
      sx = divi>=3 ? 1.5f : -1.5f;
      isPlay = true;
    }

    public void Stop() {
      isPlay = false;
    }

    void Update() {
      if (isPlay) {
        // Repeat wraps the offset into [0, 1), so at time 1.0 with sx -1.5 the offset is 0.5.
        // After Stop, the last offset stays.
        var x = Mathf.Repeat(Time.time * sx, 1);
        var y = Mathf.Repeat(Time.time * sy, 1);
        var offset = new Rect(x, y, 1, 1);
        GetComponent<RawImage>().uvRect = offset;
      }
    }
  }
}
