using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// テクスチャの拡大縮小 (ピクセルを作り直す)
	/// </summary>
	public static class TextureScale
	{
		/// <summary>
		/// バイリニア補間で指定サイズに変換する
		/// </summary>
		/// <param name="tex">対象 (中身が置き換わる)</param>
		/// <param name="newWidth">幅</param>
		/// <param name="newHeight">高さ</param>
		public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
		{
			int w = tex.width;
			int h = tex.height;
			Color[] src = tex.GetPixels();
			Color[] dst = new Color[newWidth * newHeight];

			// If the source has zero size, dst keeps default colors (0,0,0,0) and only the resize
			// happens.
			if (w > 0 && h > 0)
			{
				// 端の画素どうしが対応するように比率を取る
				float ratioX = newWidth > 1 ? (float)(w - 1) / (newWidth - 1) : 0f;
				// Example: going from 4 to 7 pixels gives a ratio of 3/6 = 0.5, so x = 6 samples
				// source 3, the last pixel. A target size of 1 samples only the first row or
				// column.
				float ratioY = newHeight > 1 ? (float)(h - 1) / (newHeight - 1) : 0f;

				for (int y = 0; y < newHeight; y++)
				{
					float fy = y * ratioY;
					int y0 = Mathf.Min((int)fy, h - 1);
					// At the last row or column the neighbour is clamped to itself, so indexing
					// never leaves src.
					int y1 = Mathf.Min(y0 + 1, h - 1);
					float ty = fy - y0;

					for (int x = 0; x < newWidth; x++)
					{
						float fx = x * ratioX;
						int x0 = Mathf.Min((int)fx, w - 1);
						int x1 = Mathf.Min(x0 + 1, w - 1);
						float tx = fx - x0;

						Color top = Color.LerpUnclamped(src[y0 * w + x0], src[y0 * w + x1], tx);
						Color bottom = Color.LerpUnclamped(src[y1 * w + x0], src[y1 * w + x1], tx);
						dst[y * newWidth + x] = Color.LerpUnclamped(top, bottom, ty);
					}
				}
			}

			// Resize comes first because dst is sized for the new dimensions.
			tex.Resize(newWidth, newHeight);
			tex.SetPixels(dst);
			tex.Apply();
		}
	}
}
