using UnityEngine;

/// <summary>
/// The player the spiders hunt (tagged "Player"). Spider attacks, drills and spittle call ApplyDamage on it.
/// </summary>
public class Player : MonoBehaviour {

    public int health = 100;
    public int damagePerHit = 10;

    public void ApplyDamage() {
        // Hits after health reaches 0 are ignored, and the clamp stops it going negative: 5 health
        // after a 10 hit becomes 0.
        if (health <= 0) return;
        health = Mathf.Max(0, health - damagePerHit);
    }
}
