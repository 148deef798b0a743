/*
 * Drives the message window: body text, speaker name, colours, the "next" mark, the window and
 * name plate sprites, and the face image. SetName remembers the last speaker so SetClear can
 * restore it after wiping the text. Sprites are picked by index from an AdvImageObject. Child
 * references are declared with relative paths through SetComponentAttribute.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CoreSystem;
using TMPro;

using Newtonsoft.Json;

namespace CoreSystem.AdvSystem
{
  public class WindowHandler : CoreMonoBehaviour
  {
    #region SerializeField
    //  登場キャラ名
    [SerializeField]
    [SetComponentAttribute("windowImage/NameSize/NameImage/Name")]
    private TextMeshProUGUI m_CanvasName;
    [SerializeField]
    [SetComponentAttribute("windowImage/NameSize")]
    private GameObject m_CanvasNameSize;
    [SerializeField]
    [SetComponentAttribute("windowImage/Text")]
    private TextMeshProUGUI m_CanvasText;
    [SerializeField]
    [SetComponentAttribute("windowImage/MarkImage")]
    private Image m_markImage;
    //  フェイス処理
    [SerializeField]
    [SetComponentAttribute("windowImage/FaceImageAuto")]
    private CanvasGroup _CanvasFaceImage;
    [SerializeField]
    [SetComponentAttribute("FaceCamera/FaceSprite")]
    private MoveHandler _FaceSprite;
    //  ウィンドウグラフィック用
    [SerializeField]
    [SetComponentAttribute("windowImage")]
    private Image m_CanvasWindowImage;
    [SerializeField]
    [SetComponentAttribute("windowImage/NameSize/NameImage")]
    private Image m_CanvasNameImage;
    [SerializeField]
    private AdvImageObject _AdvImageObject;
    #endregion SerializeField
    #region PrivateFields
    /// <summary>
    /// Holds the last name given to SetName so the name survives a SetClear.
    /// </summary>
    private string m_nameCache = string.Empty;
    #endregion PrivateFields

    #region Properties

    public TextMeshProUGUI CanvasName
    {
      get { return m_CanvasName; }
    }

    public TextMeshProUGUI CanvasText
    {
      get { return m_CanvasText; }
    }

    #endregion Properties
    #region Unity Functions
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion Unity Functions

    /// <summary>
    /// テキストクリア
    /// </summary>
    public void SetClear()
    {
      //  テキストクリア
      m_CanvasText.text = string.Empty;

      // Resets scale and rotation so that any transform changes made to the text while it was
      // shown do not carry into the next message.
      m_CanvasText.transform.localScale = Vector3.one;
      m_CanvasText.transform.localEulerAngles = Vector3.zero;

      //  名前をキャッシュから張り付け
      m_CanvasName.text = m_nameCache;
      // The name gets the same transform reset as the body text.
      m_CanvasName.transform.localScale = Vector3.one;
      m_CanvasName.transform.localEulerAngles = Vector3.zero;

      //  窓グラ表示
      m_CanvasWindowImage.enabled = true;

      //  データがある場合
      if(_AdvImageObject!=null)
      {
        //  窓グラの更新
        m_CanvasWindowImage.sprite = _AdvImageObject.windowImage[0];
      }
    }
    /// <summary>
    /// マーク表示
    /// </summary>
    /// <param name="b"></param>
    public void SetMark(bool b)
    {
      // Calls SetActive only when the state actually changes.
      if( m_markImage.gameObject.activeSelf != b )
      {
        m_markImage.gameObject.SetActive( b );
      }
    }

    public void SetTexts(ViewTextData obj, int idx)
    {
      if (obj != null)
      {
        // A null obj leaves the window unchanged. Otherwise text and name are set first, then size
        // and colours come from the same data.
        SetText(obj.name, obj.GetText(idx));
        m_CanvasText.fontSize = obj.textsize;
        m_CanvasText.color = obj.textcolor.ToColor();
        m_CanvasName.color = obj.namecolor.ToColor();
      }
    }

    /// <summary>
    /// テキスト設定
    /// </summary>
    /// <param name="nam"></param>
    /// <param name="txt"></param>
    public void SetText(string nam,string txt)
    {
      // Semicolons in script text become line breaks, so "A;B" shows as two lines. A null txt
      // throws.
      m_CanvasText.text = txt.Replace(";", "\n");
      SetName(nam);
    }

    /// <summary>
    /// 名前設定
    /// </summary>
    /// <param name="nam"></param>
    public void SetName(string nam)
    {
      m_nameCache = nam;
      // The name container is hidden for a null or empty name, so narration shows no plate.
      m_CanvasNameSize.SetActive(!string.IsNullOrEmpty(m_nameCache));
      m_CanvasName.text = m_nameCache;
    }

    /// <summary>
    /// 文字色
    /// </summary>
    /// <param name="c"></param>
    public void SetColor(Color c)
    {
      // Text and name always share one colour here, overriding the separate colours SetTexts
      // applies.
      m_CanvasText.color = c;
      m_CanvasName.color = c;
    }

    /// <summary>
    /// 窓グラ変更
    /// </summary>
    /// <param name="fn"></param>
    public void SetWindowImage(int fn)
    {
      // An fn at or past the end of windowImage leaves the current sprite in place. For example,
      // with 3 sprites, fn 3 changes nothing.
      if( _AdvImageObject.windowImage.Length > 0 && fn < _AdvImageObject.windowImage.Length )
      {
        m_CanvasWindowImage.sprite = _AdvImageObject.windowImage[fn];
      }
    }
    /// <summary>
    /// ネームプレート
    /// </summary>
    /// <param name="fn"></param>
    public void SetNamePlateImage(int fn)
    {
      // Uses the same bound rule as SetWindowImage, and also skips the change when no image data
      // is assigned.
      if (_AdvImageObject != null
        && _AdvImageObject.namePlate.Length > 0
        && fn < _AdvImageObject.namePlate.Length )
      {
        m_CanvasNameImage.sprite = _AdvImageObject.namePlate[fn];
      }
    }
    /// <summary>
    /// 窓グラ透過
    /// </summary>
    /// <param name="al"></param>
    public void SetWindowAlpha(float al)
    {
      // A white tint keeps the sprites' own colours; only alpha changes. The window and the name
      // plate always fade together.
      m_CanvasWindowImage.color =  new Color( 1,1,1,al );
      m_CanvasNameImage.color = new Color(1, 1, 1, al);
    }

    /// <summary>
    /// フェイスイメージの表示非表示
    /// </summary>
    /// <param name="en"></param>
    public void SetFaceImageEnable(bool en)
    {
      // Toggles the whole GameObject that holds the CanvasGroup rather than the group's alpha.
      _CanvasFaceImage.gameObject.SetActive(en);
    }

    /// <summary>
    /// Builds new image data that takes only the face images from vt. The x position is scaled by z
    /// on the new data's own transform, then z is set to 1 before the face sprite is updated.
    /// </summary>
    public void SetAutoFaceImage(ViewTextData vt)
    {
      ViewImageData i = new ViewImageData();
      i.image = vt.face.image;
      i.addimage = vt.face.addimage;
      i.transform.position.x *= i.transform.position.z;
      i.transform.position.z = 1;
      i.enable = true;
      _FaceSprite.updateSpriteData(i, true,false);
    }
  }
}
