/*
 * Shows one reward item's sprite and name. SetImage disables the Image when it is given no sprite
 * and enables it otherwise. SetName writes to a TextMeshProUGUI that must sit on this same
 * GameObject.
 */
namespace BattleSystem_DORREZO
{
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using CoreSystem;

public class ResultItemControl : MonoBehaviour 
    {
    #region FIELD
    public Image image;
    #endregion

    #region PROPERTY
    #endregion

    #region METHOD

    public void SetImage(Sprite p)
        {
        if (p.IsNull())
            {
            image.enabled = false;
            return;
            }

        image.sprite = p;
        image.enabled = true;
        }

    public void SetName(string n)
        {
        GetComponent<TextMeshProUGUI>().text = n;
        }

    // Use this for initialization
    void Start() 
        {
        }

    // Update is called once per frame
    void Update() 
        {
        }
    #endregion
    }
}
