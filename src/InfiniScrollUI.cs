/*
 * Scrolls an Image endlessly in one of four directions. Each frame it moves the image's anchored
 * position, then snaps it back to the starting position once it has travelled more than one image
 * size along that axis. When spriteCount is above 1, Start adds a single child copy of the sprite,
 * one image size behind the direction of travel, so the copy fills the gap the moving image
 * leaves. Start must run before Update, because it caches the image, the start position and the
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfiniScrollUI : MonoBehaviour
{
    public enum InfiniScroll_ENUM
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    }
    public Image main;    //!< 背景画像

    public float speed = 10f; //!< 背景の流れるスピード
    // 流す背景の数(1以上の好きな枚数 2~3がおすすめ)
    public int spriteCount = 2;

    Vector2 start;       //!< 背景が流れ始める位置
    Vector2 size;        //!< スクロールする背景画像のサイズ
    public InfiniScroll_ENUM arrow; //!< 背景がスクロールする向き

    GameObject buff;

    // Use this for initialization
    void Start()
    {
        // This replaces any Image assigned in the Inspector with the one on this object.
        main = GetComponent<Image>();

        // スクロールし始める位置を取得
        start = main.rectTransform.anchoredPosition;
        // スクロールする背景画像のサイズを取得
        size = main.rectTransform.sizeDelta;
        if(spriteCount >1)
        {
            buff = new GameObject("buff");
            buff.transform.parent = transform;
            // Layer 5 is Unity's built-in UI layer.
            buff.layer = 5;
            RectTransform rect = buff.AddComponent<RectTransform>();
            rect.sizeDelta = size;

            switch (arrow)
            {
                case InfiniScroll_ENUM.UP:
                    // The copy sits one image height below, on the side the image moves away from
                    // when scrolling up; the other cases mirror this.
                    rect.anchoredPosition = new Vector2(0, -size.y);
                    break;
                case InfiniScroll_ENUM.DOWN:
                    rect.anchoredPosition = new Vector2(0, size.y);
                    break;
                case InfiniScroll_ENUM.LEFT:
                    rect.anchoredPosition = new Vector2(size.x, 0);
                    break;
                case InfiniScroll_ENUM.RIGHT:
                    rect.anchoredPosition = new Vector2(-size.x, 0);
                    break;
            }
            Image img = buff.AddComponent<Image>();
            img.sprite = main.sprite;
            img.color = main.color;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // スクロールする背景画像の位置を取得
        Vector2 pos = main.rectTransform.anchoredPosition;

        switch (arrow)
        {
            case InfiniScroll_ENUM.UP:
                pos.y += speed * Time.deltaTime;
                break;
            case InfiniScroll_ENUM.DOWN:
                pos.y -= speed * Time.deltaTime;
                break;
            case InfiniScroll_ENUM.LEFT:
                pos.x -= speed * Time.deltaTime;
                break;
            case InfiniScroll_ENUM.RIGHT:
                pos.x += speed * Time.deltaTime;
                break;
        }

        switch (arrow)
        {
            case InfiniScroll_ENUM.UP:
            case InfiniScroll_ENUM.DOWN: // 南向きのスクロールの場合
                                         // スクロールし始めの位置からの距離を計算し、
                                         // スクロールする画像の縦のサイズより大きくなっていたら位置をスクロールし始めの位置に戻す

                if (Mathf.Abs(pos.y - start.y) > size.y)
                {
                    pos = start;
                }
                break;
            case InfiniScroll_ENUM.LEFT:
            case InfiniScroll_ENUM.RIGHT: // 西向きのスクロールの場合
                                          // スクロールし始めの位置からの距離を計算し、
                                          // スクロールする画像の横のサイズより大きくなっていたら位置をスクロールし始めの位置に戻す
                if (Mathf.Abs(pos.x - start.x) > size.x)
                {
                    pos = start;
                }
                break;
        }

        // 計算した位置をスクロールする背面画像の位置に設定
        main.rectTransform.anchoredPosition = pos;
    }
}
