/*
 * Keeps one flag per Unity Toggle and reports each change as its own event, whose id joins the
 * object name and the toggle index. The OnChanged_n wrappers take the new state for a fixed index.
 * OnChanged stores the state, sets the toggle, and then raises _OnChanged with 1 or 0. Help text
 * is always the inline message.
 */
using Core.Manager;
using CoreSystem;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using CoreSystem.Expander;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// オプション　トグルセレクター
/// </summary>
public class ToggleSelector : MonoBehaviour
{
    /// <summary>
    /// One flag per toggle; both arrays must be long enough for any index that is passed in.
    /// </summary>
    public bool[] select;
    [SerializeField]
    private Toggle[] _toggleButton;

    [SerializeField]
    private TextMeshProUGUI _HelpText;

    [SerializeField]
    private string _HelpMess;

    [SerializeField]
    private ButtonSelectorEvent _OnChanged;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnHelpSelect(ButtonEventData ev)
    {
        // Unity's object test skips this when no text object is assigned or it has been destroyed.
        if (_HelpText)
        {
            _HelpText.text = _HelpMess;
        }
    }

    public void OnChanged(int n, bool b)
    {
        SetSelect(n, b);
        SetChanged(n);
    }

    /// <summary>
    /// Fixed-index wrappers for bool-only callbacks; together they cover indices 0 to 9.
    /// </summary>
    public void OnChanged_0(bool b)
    {
        OnChanged(0, b);
    }
    public void OnChanged_1(bool b)
    {
        OnChanged(1, b);
    }
    public void OnChanged_2(bool b)
    {
        OnChanged(2, b);
    }
    public void OnChanged_3(bool b)
    {
        OnChanged(3, b);
    }
    public void OnChanged_4(bool b)
    {
        OnChanged(4, b);
    }
    public void OnChanged_5(bool b)
    {
        OnChanged(5, b);
    }
    public void OnChanged_6(bool b)
    {
        OnChanged(6, b);
    }
    public void OnChanged_7(bool b)
    {
        OnChanged(7, b);
    }
    public void OnChanged_8(bool b)
    {
        OnChanged(8, b);
    }
    public void OnChanged_9(bool b)
    {
        OnChanged(9, b);
    }
    public bool GetSelect(int n)
    {
        return select[n];
    }

    public void SetChanged(int n)
    {
        // For an object named Sound and n = 4, the id is Sound_4 and the value is 1 when on and 0
        // when off.
        string id = gameObject.name + "_" + n;
        float param = select[n] ? 1 : 0;
        _OnChanged.Invoke(id, param);
    }


    public void SetSelect(int n, bool b)
    {
        select[n] = b;
        // Setting isOn raises the Toggle's onValueChanged when the value changes, so any handler
        // attached to it runs as well.
        _toggleButton[n].isOn = select[n];
    }
}
