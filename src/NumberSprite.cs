/*
 * Shows a group icon and a two-digit number by picking sprites from serialized lookup arrays.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class NumberSprite : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _groupobject;
    [SerializeField]
    private Sprite[] _groupsprite;
    [SerializeField]
    private SpriteRenderer[] _object;
    [SerializeField]
    private Sprite[] _sprite;
    private int _number;
    private int _group;

    public void SetGroup(int n)
    {
        this._group = n;
        this._groupobject.sprite = this._groupsprite[this._group];
    }

    /// <summary>
    /// Splits n into four decimal digits, ones first, and shows only the ones and tens; 1234 gives
    /// dig [4,3,2,1] and displays 3 and 4. _sprite needs ten entries because each digit is used as
    /// an index.
    /// </summary>
    public void SetNumber(int n)
    {
        this._number = n;
        int[] dig = new int[4];
        int nn = this._number;
        for (int i = 0; i < 4; i++)
        {
            dig[i] = nn % 10;
            nn /= 10;
        }
        this._object[0].sprite = this._sprite[dig[0]];
        this._object[1].sprite = this._sprite[dig[1]];
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public int group
    {
        set
        {
            this.SetGroup(value);
        }
        get
        {
            return this._group;
        }
    }

    public int number
    {
        set
        {
            this.SetNumber(value);
        }
        get
        {
            return this._number;
        }
    }
}
