/*
 * Keeps the camera turned toward a target chosen by index from a fixed list of scene object names,
 * turning only horizontally.
 */
using UnityEngine;

/// <summary>
/// モデルを追尾するカメラ
/// </summary>
public class FollowCamera : MonoBehaviour 
{
    // フォーカスオブジェクト
    public Transform target;
    // ターゲット名リスト
    private string[] targetName = {
		"",
		"bg3d",
		"bg_Sprite0",
		"bg_Sprite1",
		"bg_Sprite2",
		"bg_Sprite3",
		"bg_Sprite4",
		"bg_Sprite5",
		"bg_Sprite6",
		"bg_Sprite7",
		"Sprite0",
		"Sprite1",
		"Sprite2",
		"Sprite3",
		"Sprite4",
		"Sprite5",
		"Sprite6",
		"Sprite7",
		"Sprite8",
		"Sprite9"
		};

    /// <summary>
    /// スタート処理
    /// </summary>
    private void Start () 
    {
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update ()
    {
        // ターゲットの位置の高さをカメラの高さに合わせる
        if(target!=null)
        {
            Vector3 tmp = target.transform.position;
            // Using the camera's own height for the look point keeps the camera level, so only its
            // yaw changes.
            tmp.y = transform.position.y;
            transform.LookAt(tmp);
        }
    }

    /// <summary>
    /// ターゲットの設定
    /// </summary>
    public void setTarget(int n)
    {
        if (n != 0)
        {
            // n indexes targetName, so valid values are 1 to 19. The named object must exist, or
            // GetComponent is called on null and throws NullReferenceException.
            target = GameObject.Find(targetName[n]).GetComponent<Transform>();
        }
        else
        {
            // なしにする
            target = null;
        }
    }
}
