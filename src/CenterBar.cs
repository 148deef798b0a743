/*
 * Shrinks an Image horizontally from full width to zero over a set time: Start(float) records the
 * window, and Update turns elapsed time into a remaining fraction each frame and writes it to the
 * x scale through Set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CenterBar : MonoBehaviour
{
    public Image image;

    float starttime, endtime;
    bool wait = false;

    void Start()
    {
        image.fillAmount = 1.0f;
        image.rectTransform.localScale = Vector3.one;
    }

    void Update()
    {
        if (wait)
        {
            float span = endtime - starttime;
            // A zero or negative span gives 0 at once; otherwise, for example, a 2 s span with 0.5
            // s elapsed gives 0.75.
            float percent = span > 0.0f ? 1.0f - ((Time.time - starttime) / span) : 0.0f;

            Set(percent);

            if (percent <= 0.0f)
                wait = false;
        }
    }

    public void Start(float time)
    {
        starttime = Time.time;
        endtime = starttime + time;
        wait = true;
    }

    public void Set(float p)
    {
        Vector3 v = image.rectTransform.localScale;
        v.x = p;
        image.rectTransform.localScale = v;
    }
}
