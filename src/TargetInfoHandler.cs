/*
 * Fills an info panel from a DivisionData. The life bar takes HP and MAXHP. A non-enemy division
 * shows a land sprite chosen by its leader unit's land type, and an enemy has the land image
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DataSet;
using CoreSystem;
using CoreSystem.Expander;

public class TargetInfoHandler : CoreMonoBehaviour
{
    [SerializeField]
    [SetComponent("land")]
    Image _land;

    [SerializeField]
    [SetAsset("LandImageObjects")]
    LandImageObject _landImage;

    [SerializeField]
    [SetComponent("life")]
    ValueControl _lifebar;

    //---------------------------------------------------------------------------
    //	↓ライフサイクル
    //---------------------------------------------------------------------------
    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void SetLife(float now, float max)
    {
        // The current value and the maximum are written to the ValueControl as a pair.
        _lifebar.value1 = now;
        _lifebar.max1 = max;
    }

    public void SetData(DivisionData d)
    {
        SetLife(d.HP, d.MAXHP);
        if (d.ENEMY)
        {
            _land.enabled = false;
        }
        else
        {
            // GetLandType is used directly as an index into sprites, so it must be within that
            // array.
            _land.sprite = _landImage.sprites[d.GetLeaderUnit().GetLandType()];
            _land.enabled = true;
        }
    }
}
