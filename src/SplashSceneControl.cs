/*
 * On Start it shows the Resources sprite named by imageFile and plays soundFile as a system sound,
 * each only when its static name is set. It then waits duration seconds and calls
 * RootManager.GoNode, so the statics must be set before the scene starts.
 */
using System.Collections;
using CoreSystem.SoundManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スプラッシュシーン: 画像を表示し、音を鳴らして、時間が来たら次のノードへ
/// </summary>
public class SplashSceneControl : MonoBehaviour
{
	public static string imageFile = string.Empty;
	public static float duration = 3f;
	public static string soundFile = string.Empty;

	[SerializeField]
	private Image _image;

	IEnumerator Start()
	{
		if (_image != null && !string.IsNullOrEmpty(imageFile))
		{
			_image.sprite = Resources.Load<Sprite>(imageFile);
		}
		if (!string.IsNullOrEmpty(soundFile))
		{
			SoundManager5.Instance.PlaySystem(soundFile);
		}
		yield return new WaitForSeconds(duration);
		CoreSystem.RootManager.RootManager.GoNode();
	}
}
