using UnityEngine.Events;

/// <summary>
/// オプション部品の変更イベント (部品名, 値)
/// </summary>
[System.Serializable]
public class ButtonSelectorEvent : UnityEvent<string, float>
{
}
