using System.Collections;

/// <summary>
/// 情報カットインの表示 (InformationCutinControl が Resources/InformationCutin/ のビューに渡す)
/// </summary>
public interface IInformationCutin
{
	/// <summary>
	/// キューのテキスト ("文,秒,画像,音" などビューごとの並び) を表示して、閉じるまで待つ
	/// </summary>
	IEnumerator OnOpenMotion(string txt);
}
