using UnityEngine;

 
/// <summary>
/// Derives straight from MonoBehaviour, so ComponentsBase's accessors are not available here.
/// </summary>
public abstract class ViewFirstSetup : MonoBehaviour
{


	//---------------------------
	//　第１フェーズ 継承元 オーバーライド
	//---------------------------
}
