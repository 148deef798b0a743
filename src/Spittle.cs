/*
 * Does nothing until Fly is called; after that, each frame moves it along an arc from where it was
 * to the target. On arrival, or on touching a Player-tagged collider, it damages the Player-tagged
 * object if that object is within hitRadius, and it is destroyed in either case.
 */
using UnityEngine;

/// <summary>
/// Goo spat by a spider. It flies to the given point in an arc and hurts the player it lands on.
/// </summary>
public class Spittle : MonoBehaviour {

    public float speed = 12f;
    public float arcHeight = 1.5f;
    [Tooltip("Distance from the landing point within which the player is hit.")]
    public float hitRadius = 1.5f;
    public float lifeTime = 5f;

    private Vector3 startPos;
    private Vector3 targetPos;
    private float flightTime;
    private float time;
    private bool isFlying;

    public void Fly(Vector3 target) {
        startPos = transform.position;
        targetPos = target;
        // The flight lasts distance divided by speed, floored at 0.01 s so that a zero distance
        // cannot divide by zero; 6 units at speed 12 gives 0.5 s.
        flightTime = Mathf.Max(0.01f, Vector3.Distance(startPos, targetPos) / speed);
        time = 0f;
        isFlying = true;
        Destroy(gameObject, lifeTime);
    }

    void Update() {
        if (!isFlying) return;
        time += Time.deltaTime;
        float t = Mathf.Clamp01(time / flightTime);
        Vector3 pos = Vector3.Lerp(startPos, targetPos, t);
        // The sine term is zero at both ends and peaks at the midpoint, so t = 0.5 lifts the
        // spittle by the full arcHeight.
        pos.y += Mathf.Sin(t * Mathf.PI) * arcHeight;
        transform.position = pos;
        if (t >= 1f) Land();
    }

    void OnTriggerEnter(Collider other) {
        if (isFlying && other.CompareTag("Player")) Land();
    }

    void Land() {
        isFlying = false;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player && Vector3.Distance(player.transform.position, transform.position) <= hitRadius) {
            player.SendMessage("ApplyDamage", SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject);
    }
}
