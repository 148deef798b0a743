/*
 * Keeps a bar's fill amount at health over max clamped to 0..1, hides the bar when it reaches
 * empty, and copies the main camera's rotation each late update.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health bar shown over a spider. The fill image shows health / max.
/// </summary>
public class HealthBar : MonoBehaviour {

    public Image fill;
    [Tooltip("If set, the bar turns to face the main camera.")]
    public bool faceCamera = true;

    private float value = 1f;

    void Awake() {
        if (!fill) fill = GetComponentInChildren<Image>();
    }

    void LateUpdate() {
        Camera cam = Camera.main;
        if (faceCamera && cam) transform.rotation = cam.transform.rotation;
    }

    public void UpdateHealthBar(float health, float max) {
        // A max of zero or below yields 0, which also hides the bar. Example: 30 of 120 gives
        // 0.25.
        value = max > 0f ? Mathf.Clamp01(health / max) : 0f;
        if (fill) fill.fillAmount = value;
        if (value <= 0f) gameObject.SetActive(false);
    }

    public void Reset() {
        gameObject.SetActive(true);
        UpdateHealthBar(1f, 1f);
    }
}
