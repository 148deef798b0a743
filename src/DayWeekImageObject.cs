/*
 * Editor-created asset holding two sprite arrays, day and week, with no logic.
 */
using UnityEngine;
using CoreSystem.Expander;
using UnityEngine.UI;
using UnitScene;

[CreateAssetMenuAttribute(menuName = "Example/Create DayWeekImageObject Instance")]
public class DayWeekImageObject : ScriptableObject
{
	public Sprite[] day;
	public Sprite[] week;
}
