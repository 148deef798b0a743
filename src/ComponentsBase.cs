/*
 * Abstract MonoBehaviour base that gives components shortcuts to the CoreModalControl singleton,
 * the saved user, system and option data sets, and lookups of sibling or scene components. Every
 * property reads its source on each access except selectedEventReciever, which is cached.
 */
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class ComponentsBase : CoreMonoBehaviour
{
	private SelectedEventReciever _selectedEventReciever;


	public CoreModalControl modalControl
	{
		get { return CoreModalControl.Instance; }
	}

	protected UserDataSet _userData
	{
		get { return UserDataSet.Save; }
	}
	protected SystemDataSet _systemData
	{
		get { return SystemDataSet.Save; }
	}
	protected OptionDataSet _optoinData
	{
		get { return OptionSaveSet.Save; }
	}
	public SelectedEventReciever selectedEventReciever
	{
		get
		{
			// The first non-null result is cached. If the component is missing, the field stays
			// null and GetComponent is tried again on each access.
			_selectedEventReciever = _selectedEventReciever ?? this.GetComponent<SelectedEventReciever> ();
			return _selectedEventReciever;
		}
	}
	/// <summary>
	/// Pass "this" to target this object's own ButtonExpander. Any other n is searched for with
	/// GetComponentFind. Nothing changes when no ButtonExpander is found.
	/// </summary>
	public void SetButtonIndex(string n , int ix)
	{
		// thisだとゲームオブジェクトので指定
		if (n == "this") {
			ButtonExpander buttonExpander = this.GetComponent<ButtonExpander> ();
			if (buttonExpander != null)
				buttonExpander.buttonIndex = ix;
		} else {
			ButtonExpander buttonExpander = this.GetComponentFind<ButtonExpander>(n);
			if (buttonExpander != null)
				buttonExpander.buttonIndex = ix;
		}
	}

    protected FrontView _FrontView
    {
        get
        {
            FrontView __FrontView = null;
            // The FrontView is found by scene path on every access and is not cached. It returns
            // null when the object or the component is missing.
            GameObject g = GameObject.Find("CoreSystem/FrontCanvas");
            if (g != null)
                __FrontView = g.GetComponent<FrontView>();
            return __FrontView;
        }
    }
}
