/*
 * Applies gray, sepia and negative toggles and a blur amount to a sprite through a per-renderer
 * MaterialPropertyBlock. This leaves the shared material untouched. Runs at Start and whenever
 * SetControlComponents is called on the inherited spriteRenderer.
 */
using UnityEngine;

namespace CoreSystem.AdvSystem
{
  /// <summary>
  /// スプライトエフェクト用コントローラ
  /// </summary>
  public class SpriteFxHandler : CoreMonoBehaviour
  {
    #region SerializeField
    [SerializeField]
    private bool _grayEnabled;
    [SerializeField]
    private bool _sepiaEnabled;
    [SerializeField]
    private bool _negaEnabled;
    [SerializeField]
    private float _blurEnabled;
    #endregion SerializeField
    #region Unity Functions
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
      SetEffects(spriteRenderer);
    }
    // Update is called once per frame
    void Update()
    {
    }
    #endregion Unity Functions

    public override void SetControlComponents()
    {
      //  エフェクトだけの場合
      SetEffects(spriteRenderer);
    }

    /// <summary>
    /// エフェクトのセット
    /// </summary>
    /// <param name="sp"></param>
    public void SetEffects( SpriteRenderer sp )
    {
      if( sp != null )
      {
        // Reading the existing block first keeps other properties already set on the renderer.
        // Bools are written as 1 or 0, and the blur float goes straight into _TexelSize. Changing
        // the serialized fields at runtime has no visible effect until SetEffects runs again.
        var mpb = new MaterialPropertyBlock();
        sp.GetPropertyBlock( mpb );
        mpb.SetFloat( "_GrayEnabled" , _grayEnabled?1:0 );
        mpb.SetFloat( "_SepiaEnabled" , _sepiaEnabled?1:0 );
        mpb.SetFloat( "_NegaEnabled" , _negaEnabled?1:0 );
        mpb.SetFloat( "_TexelSize" , _blurEnabled );
        sp.SetPropertyBlock( mpb );
      }
    }
  }
}
