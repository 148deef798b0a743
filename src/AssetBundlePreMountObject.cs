/*
 * Unity asset, created from an editor menu entry, holding a serialized string array.
 */
using UnityEngine;

/// <summary>
/// アセットバンドル読み込み一時設定情報
/// </summary>
[CreateAssetMenu(menuName = "Example/Create AssetBundlePreMountObject Instance")]
public class AssetBundlePreMountObject : ScriptableObject
{
	public string[] mount;
}
