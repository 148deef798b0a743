/*
 * Makes an egg that cracks open and spawns a spider. SpawnSpider marks the egg broken only once
 * and fires the Animator's "break" trigger. Break swaps in the broken mesh, places the new spider
 * and starts it on its egg-hatch entrance. TrackPlayer can trigger the hatch at random while the
 * player is nearby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderEgg : MonoBehaviour {

    public int spiderID;
    public GameObject spiderToSpawn;
    public Mesh brokenEgg;
    public Material borkenEggMtl;
    public ParticleSystem gooSplash;
    public Transform spiderSpawnPos;
    public Transform spiderSpawnLookAt;
    private bool isBroken;
    private Transform player;

    public bool IsBroken { get { return isBroken; } }

    void Awake() {
        Player fpsc = FindObjectOfType<Player>();
        if (fpsc) player = FindObjectOfType<Player>().transform;
        // player stays null if no Player exists. TrackPlayer then never hatches the egg, and
        // DistToPlayer must not be called.
        if (!player) {
            Debug.Log("Player Not Found!");
        }
    }

    void Start() {
    }

    public void ApplyDamage(Vector3 hitPoint) {
        gooSplash.transform.position = hitPoint;
        gooSplash.Play();
    }

    public void SpawnSpider() {
        // isBroken makes repeated calls harmless, so the break trigger fires only once.
        if (!isBroken) {
            isBroken = true;
            GetComponent<Animator>().SetTrigger("break");
        }
    }

    public void Break() {
        gooSplash.Play();
        GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh = brokenEgg;
        GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial = borkenEggMtl;
        // The spider copies the egg's scale and faces spiderSpawnLookAt. For a spider with
        // RPGSpiderControl, spiderID is cast to SpiderID to choose its variant.
        GameObject spider = Instantiate(spiderToSpawn, spiderSpawnPos.position, Quaternion.identity);
        spider.transform.position = spiderSpawnPos.position;
        spider.transform.LookAt(spiderSpawnLookAt.position);
        spider.transform.localScale = transform.localScale;
        if (spider.GetComponent<RPGSpiderControl>()) spider.GetComponent<RPGSpiderControl>().EggHatchSpawnInit((SpiderID)spiderID);
        else if (spider.GetComponent<RPGSpider>()) spider.GetComponent<RPGSpider>().EggHatchSpawnInit();
    }

    IEnumerator TrackPlayer() {
        while (!isBroken) {
            if (player) {
                if (DistToPlayer() < 10f) {
                    // Once a second while the player is within 10 units, the egg hatches with a
                    // chance of roughly 10 to 20 percent.
                    if (Random.value < Random.Range(0.1f, 0.2f)) {
                        Collider[] cols = GetComponents<Collider>();
                        for (int i = 0; i < cols.Length; i++) {
                            // Trigger colliders are removed before hatching so they stop reacting
                            // to the player.
                            if (cols[i].isTrigger) Destroy(cols[i]);
                        }
                        SpawnSpider();
                        break;
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public float DistToPlayer() {
        return Vector3.Distance(this.transform.position, player.position);
    }
}
