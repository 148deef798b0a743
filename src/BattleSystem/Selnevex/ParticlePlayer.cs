/*
 * Turns a battle action's side and index numbers into attacker and defender GameObjects, then
 * spawns and plays particle effect prefabs between them through each copy's ParticleSetter. Every
 * attack coroutine (Direction, Aura, Laser, Emission, Bomb, Slash, Shot) first calls SetAttack to
 * rebuild the shared attacker and defender fields. It then instantiates one inactive copy per
 * defender into view.attackFx, and afterwards activates and plays those entries one by one with a
 * realtime delay. Hit spawns a single damage effect on defender[ac.hit], so it relies on the
 * defender list left by an earlier SetAttack, or extended by SetHit while ctrl.isPlayDot is set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
	public class ParticlePlayer : MonoBehaviour
	{
		/// <summary>
		/// Supplies the shared attackFx and damageFx lists that the coroutines append spawned
		/// effects to and then play from.
		/// </summary>
		[SerializeField] BattleView view = default;
		/// <summary>
		/// Only isPlayDot is read here, in Hit, to decide whether SetHit adds a target before the
		/// hit effect spawns.
		/// </summary>
		[SerializeField] BattleControl ctrl = default;
		[SerializeField] UiHandler ui = default;
        /// <summary>
        /// Handed to ParticleSetter by Bomb (PlayBomb) and by player-side hits in Hit (SetCamera).
        /// </summary>
        [SerializeField] GameObject camera = default;
        /// <summary>
        /// One object stands for the whole player side, both as attacker and as every player-side
        /// defender.
        /// </summary>
        [SerializeField] GameObject playerBeacon = default;
        /// <summary>
        /// Indexed directly by enemy number; in overall mode the combined target numbers 5 and up
        /// map here at number minus 5.
        /// </summary>
        [SerializeField] List<GameObject> enemyObjectList = default;
        public List<Sprite> attributeIcons = default;
        public List<Sprite> panelTypeIcons = default;
        public List<Sprite> plateImages = default;
        public List<GameObject> specialMoveFx = default;
		[SerializeField] EnemyStatusGroupControl enemyStatusCtrl = default;
        /// <summary>
        /// Indexed by ac.local in Hit and passed to SetObjectPosison only when the hit lands on the
        /// player side (ac.side not 1).
        /// </summary>
        [SerializeField] List<GameObject> defPlayershake = new List<GameObject>();
        [SerializeField] List<GameObject> playerDamagePrefabs = default;
        [SerializeField] List<GameObject> enemyDamagePrefabs = default;
        [SerializeField] List<GameObject> panelCanvas = default;
        List<GameObject> defPlayerUnit = new List<GameObject>();
		/// <summary>
		/// Rebuilt by SetAttack and SetSimpleAttack, appended to by SetHit; the play loops and Hit
		/// index it in step with view.attackFx and ac.hit.
		/// </summary>
		List<GameObject> defender = new List<GameObject>();
        List<string> fxNames;
        public List<bool> isHit = new List<bool>();

        List<GameObject> fx;
        bool isFxPlaying;
        /// <summary>
        /// Set by SetAttack or SetHit and reused by Hit, so Hit uses whichever attacker the last of
        /// those calls chose.
        /// </summary>
        GameObject attacker;
        public int isPlayParticle = 0;

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// A value of 0 gives the player list; any other value, e.g. 1 or 2, gives the enemy list.
        /// </summary>
        public List<GameObject> GetDamagePrefabList(int s)
        {
            return s == 0 ? playerDamagePrefabs : enemyDamagePrefabs;
        }

        /// <summary>
        /// Empties the targets but leaves attacker unchanged, so a later SetHit starts appending to
        /// an empty list.
        /// </summary>
        public void SetSimpleAttack()
        {
            defender = new List<GameObject>();
        }

        /// <summary>
        /// For example side 1, att 2 makes enemyObjectList[2] the attacker; with side 0 the att
        /// value is ignored and playerBeacon attacks.
        /// </summary>
        public void SetAttack(int side,int rel, int att, List<int> def, bool overall = false)
        {
            Debug.Log("■■■ 攻撃設定[Side:" + (side == 0 ? "自軍" : "敵軍") + "." + att + "番]"
                + "[相対" + (rel == 0 ? "自軍" : "敵軍") + "." + string.Join("/", def.ConvertAll(a => a.ToString()).ToArray()) + "番]"
                + " ■■■");
            // ×■相対的な攻撃者と防御者を設定する■× //
            attacker = side == 0 ? playerBeacon : enemyObjectList[att];
            // A fresh list drops targets from any earlier action, so after this call
            // defender.Count equals def.Count.
            defender = new List<GameObject>();
            for (int x = 0; x < def.Count; x++)
            {
                // Overall mode ignores rel and reads each number from one combined range: def [2,
                // 6] gives playerBeacon, then enemyObjectList[1].
                if(overall)
                {
                    if (def[x] > 4)
                    {
                        Debug.Log("　敵軍！！");
                        defender.Add(enemyObjectList[def[x] - 5]);
                    }
                    else
                    {
                        defender.Add(playerBeacon);
                        Debug.Log("　自軍！！");
                    }
                }
                else
                {
                    // Outside overall mode rel picks the side for every entry; with rel 0, def [0,
                    // 1, 2] yields three references to playerBeacon, one per target.
                    if (rel == 0)
                    {
                        defender.Add(playerBeacon);
                        Debug.Log("　自軍！！");
                    }
                    else
                    {
                        defender.Add(enemyObjectList[def[x]]);
                        Debug.Log("　敵軍！！");
                    }
                }
                
            }
            Debug.Log("　攻撃オブジェクト：" + attacker.name);
            Debug.Log("　防御オブジェクト：" + string.Join("/", defender.ConvertAll(a => a.ToString()).ToArray()));
        }

        /// <summary>
        /// Unlike SetAttack, the attacker is chosen by rel and the defender by side, and the target
        /// is appended without clearing, so each call makes defender one longer.
        /// </summary>
        void SetHit(int side,int rel,int att,int def)
        {
			Debug.Log("■■■ ヒット設定[Side:" + (side == 0 ? "自軍" : "敵軍") + "." + def + "番]"              
                + "[相対" + (rel == 0 ? "自軍" : "敵軍") + "." + att + "番]"
                + " ■■■");
            // ×■相対的な攻撃者と防御者を設定する■× //
            attacker = rel == 0 ? playerBeacon : enemyObjectList[att];
            if (side == 0)
            {
                defender.Add(playerBeacon);
            }
            else
            {
                defender.Add(enemyObjectList[def]);
            }
        }

        /// <summary>
        /// Spawns one copy per defender at the attacker's guideBeacons[1], or offset from it for
        /// the wall orbit, then plays the copies in order.
        /// </summary>
        public IEnumerator Direction(ActionCode ac,GameObject fx)
        {
            Debug.Log(
                  "軌道：" + fx.name
                + " A:" + ac.local
                + " D:" + string.Join("/", ac.target.ConvertAll(a => a.ToString()).ToArray())
            );

            SetAttack(ac.side,ac.relative, ac.local, ac.target, ac.overall);

            for (int x = 0; x < defender.Count; x++)
            {
                Vector3 pos;
                // Wall orbit: pos is beacon[1] + forward * dist + right * wallOffset, where dist
                // flips sign for the enemy side, e.g. wallDistance 3 gives +3 for side 0 and -3
                // for side 1.
                if(fx.GetComponent<ParticleSetter>().orbit == ParticleSetter.Orbit.wall)
                {
                    var ps = fx.GetComponent<ParticleSetter>();
                    float offset = ps.wallOffset - (int)(ps.count / 2.0f);

                    float dist = ac.side == 0 ? ps.wallDistance : -ps.wallDistance;
                    pos = attacker.GetComponent<UnitMotionControl>().guideBeacons[1].transform.position + attacker.transform.forward * dist + attacker.transform.right * ps.wallOffset;
                }
                else
                {
                    pos = attacker.GetComponent<UnitMotionControl>().guideBeacons[1].transform.position;
                }
                // Parenting to the attacker keeps the effect moving with the attacker's transform.
                var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, attacker.transform);
                // Only player-side attacks adjust sorting, using the target unit's no.
                if (ac.side == 0)
                {
                    EffectData.SetSortingOrder(defender[x].GetComponent<UnitMotionControl>().no, obj);
                }
                // Copies stay hidden until the play loop below activates them one at a time.
                obj.SetActive(false);
                view.attackFx.Add(obj);
                Debug.Log("[" + ac.target[x] + "]FXオブジェクト追加(A)：　attackFx数=" + view.attackFx.Count);
            }

            // Pairs the x-th entry of view.attackFx with defender[x] and starts its direction
            // playback.
            for (int x = 0; x < view.attackFx.Count; x++)
            {
                view.attackFx[x].SetActive(true);
                ParticleSetter ps = view.attackFx[x].GetComponent<ParticleSetter>();
                ps.SetObjectPosison(attacker,defender[x]);
                ps.PlayDirection(this);

                // For the front orbit the coroutine ends right after the first entry plays, so any
                // later entries are never activated here.
                if (ps.orbit == ParticleSetter.Orbit.front) { yield break; }
                // Realtime waiting keeps the spacing between effects independent of
                // Time.timeScale.
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// Places each copy at the defender's beacon chosen by auraPos, though it is still parented
        /// to the attacker.
        /// </summary>
        public IEnumerator Aura(ActionCode ac, GameObject fx)
        {
            Debug.Log(
                  "オーラ：" + fx.name
                + " A:" + ac.local
                + " D:" + string.Join("/", ac.target.ConvertAll(a => a.ToString()).ToArray())
            );

            SetAttack(ac.side,ac.relative, ac.local, ac.target, ac.overall);

            for (int x = 0; x < defender.Count; x++)
            {
                var spot = defender[x].GetComponent<UnitMotionControl>().guideBeacons[(int)fx.GetComponent<ParticleSetter>().auraPos];
                Vector3 pos = spot.transform.position;
                var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, attacker.transform);
                obj.SetActive(false);
                ParticleSetter ps = obj.GetComponent<ParticleSetter>();
                if (ac.side == 0)
                {
                    // The prefab's sortOrder flag picks between the two EffectData sorting calls
                    // for player-side auras.
                    if(ps.sortOrder)
                    {
                        EffectData.SetSortingOrder(defender[x].GetComponent<UnitMotionControl>().no, obj);
                    }
                    else
                    {
                        EffectData.SetSortingOrderMinus(defender[x].GetComponent<UnitMotionControl>().no, obj);
                    }
                }
                view.attackFx.Add(obj);
                Debug.Log("[" + ac.target[x] + "]FXオブジェクト追加(A)：　attackFx数=" + view.attackFx.Count);
            }

            for (int x = 0; x < view.attackFx.Count; x++)
            {
                view.attackFx[x].SetActive(true);
                ParticleSetter ps = view.attackFx[x].GetComponent<ParticleSetter>();
                Debug.Log("FX再生[Def-No." + x + "]：" + view.attackFx[x].name);
                ps.SetObjectPosison(attacker, defender[x]);
                ps.PlayAura(this);
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// Every copy starts at the attacker's shotPos beacon; only the target passed to
        /// SetObjectPosison differs per copy.
        /// </summary>
        public IEnumerator Laser(ActionCode ac,GameObject fx)
        {
            Debug.Log(
                  "レーザー：" + fx.name
                + " A:" + ac.local
                + " D:" + string.Join("/", ac.target.ConvertAll(a => a.ToString()).ToArray())
            );
            SetAttack(ac.side,ac.relative, ac.local, ac.target, ac.overall);

            for (int x = 0; x < defender.Count; x++)
            {
                var spot = attacker.GetComponent<UnitMotionControl>().guideBeacons[(int)fx.GetComponent<ParticleSetter>().shotPos];
                Vector3 pos = spot.transform.position;
                var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, attacker.transform);
                if (ac.side == 0)
                {
                    // Sorting for every copy uses defender[0]'s no, not each copy's own target.
                    EffectData.SetSortingOrder(defender[0].GetComponent<UnitMotionControl>().no, obj);
                }
                obj.SetActive(false);
                view.attackFx.Add(obj);
                Debug.Log("[" + ac.target[x] + "]FXオブジェクト追加(A)：　attackFx数=" + view.attackFx.Count);
            }

            for (int x = 0; x < view.attackFx.Count; x++)
            {
                Debug.Log("FX再生[Def-No." + x + "]：" + view.attackFx[x].name);
                view.attackFx[x].SetActive(true);
                ParticleSetter ps = view.attackFx[x].GetComponent<ParticleSetter>();
                // attSide is true only for player-side attacks (side 0).
                ps.attSide = ac.side == 0;
                ps.SetObjectPosison(attacker, defender[x]);
                // PlayLaser also receives the total target count along with the per-copy target.
                ps.PlayLaser(defender.Count, this);
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// Same spawn and play pattern as Laser, starting from the shotPos beacon; the side flag is
        /// passed to PlayEmission as well as set on attSide.
        /// </summary>
        public IEnumerator Emission(ActionCode ac, GameObject fx)
        {
            Debug.Log(
                  "放射：" + fx.name
                + " A:" + ac.local
                + " D:" + string.Join("/", ac.target.ConvertAll(a => a.ToString()).ToArray())
            );

            SetAttack(ac.side,ac.relative, ac.local, ac.target, ac.overall);

            for (int x = 0; x < defender.Count; x++)
            {
                var spot = attacker.GetComponent<UnitMotionControl>().guideBeacons[(int)fx.GetComponent<ParticleSetter>().shotPos];
                Vector3 pos = spot.transform.position;
                var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, attacker.transform);
                if (ac.side == 0)
                {
                    EffectData.SetSortingOrder(defender[0].GetComponent<UnitMotionControl>().no, obj);
                }
                obj.SetActive(false);
                view.attackFx.Add(obj);
                Debug.Log("[" + ac.target[x] + "]FXオブジェクト追加(A)：　attackFx数=" + view.attackFx.Count);
            }

            for (int x = 0; x < view.attackFx.Count; x++)
            {
                Debug.Log("FX再生[Def-No." + x + "]：" + view.attackFx[x].name);
                view.attackFx[x].SetActive(true);
                ParticleSetter ps = view.attackFx[x].GetComponent<ParticleSetter>();
                ps.attSide = ac.side == 0;
                ps.SetObjectPosison(attacker, defender[x]);
                ps.PlayEmission(defender.Count, ac.side == 0, this);
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// Copies spawn at the attacker's meteorPos beacon, and the camera goes to PlayBomb.
        /// </summary>
        public IEnumerator Bomb(ActionCode ac, GameObject fx)
        {
            Debug.Log(
                  "爆撃：" + fx.name
                + " A:" + ac.local
                + " D:" + string.Join("/", ac.target.ConvertAll(a => a.ToString()).ToArray())
            );

            SetAttack(ac.side,ac.relative, ac.local, ac.target, ac.overall);

            for (int x = 0; x < defender.Count; x++)
            {
                var spot = attacker.GetComponent<UnitMotionControl>().guideBeacons[(int)fx.GetComponent<ParticleSetter>().meteorPos];
                Vector3 pos = spot.transform.position;
                var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, attacker.transform);
                if (ac.side == 0)
                {
                    EffectData.SetSortingOrder(defender[0].GetComponent<UnitMotionControl>().no, obj);
                }
                obj.SetActive(false);
                view.attackFx.Add(obj);
                Debug.Log("[" + ac.target[x] + "]FXオブジェクト追加(A)：　attackFx数=" + view.attackFx.Count);
            }

            for (int x = 0; x < view.attackFx.Count; x++)
            {
                Debug.Log("FX再生[Def-No." + x + "]：" + view.attackFx[x].name);
                view.attackFx[x].SetActive(true);
                ParticleSetter ps = view.attackFx[x].GetComponent<ParticleSetter>();
                ps.attSide = ac.side == 0;
                ps.SetObjectPosison(attacker, defender[x]);
                ps.PlayBomb(camera, this);
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// Copies spawn at the attacker beacon named by the prefab's beacon field and play through
        /// PlaySlash.
        /// </summary>
        public IEnumerator Slash(ActionCode ac, GameObject fx)
        {
            Debug.Log(
                  "スラッシュ：" + fx.name
                + " A:" + ac.local
                + " D:" + string.Join("/", ac.target.ConvertAll(a => a.ToString()).ToArray())
            );

            SetAttack(ac.side,ac.relative, ac.local, ac.target, ac.overall);

            for (int x = 0; x < defender.Count; x++)
            {
                var spot = attacker.GetComponent<UnitMotionControl>().guideBeacons[(int)fx.GetComponent<ParticleSetter>().beacon];
                Vector3 pos = spot.transform.position;
                var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, attacker.transform);
                if (ac.side == 0)
                {
                    EffectData.SetSortingOrder(defender[0].GetComponent<UnitMotionControl>().no, obj);
                }
                obj.SetActive(false);
                view.attackFx.Add(obj);
                Debug.Log("[" + ac.target[x] + "]FXオブジェクト追加(A)：　attackFx数=" + view.attackFx.Count);
            }

            for (int x = 0; x < view.attackFx.Count; x++)
            {
                Debug.Log("FX再生[Def-No." + x + "]：" + view.attackFx[x].name);
                view.attackFx[x].SetActive(true);
                ParticleSetter ps = view.attackFx[x].GetComponent<ParticleSetter>();
                ps.attSide = ac.side == 0;
                ps.SetObjectPosison(attacker, defender[x]);
                ps.PlaySlash(this);
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// Sorting differs by side: player attacks use each target's no, enemy attacks use the
        /// attacker's no.
        /// </summary>
        public IEnumerator Shot(ActionCode ac, GameObject fx)
        {
            Debug.Log(
                  "弾道：" + fx.name
                + " A:" + ac.local
                + " D:" + string.Join("/", ac.target.ConvertAll(a => a.ToString()).ToArray())
            );

            SetAttack(ac.side,ac.relative, ac.local, ac.target, ac.overall);

            for (int x = 0; x < defender.Count; x++)
            {
                var spot = attacker.GetComponent<UnitMotionControl>().guideBeacons[(int)fx.GetComponent<ParticleSetter>().shotPos];
                Vector3 pos = spot.transform.position;
                var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, attacker.transform);
                obj.SetActive(false);
                if (ac.side == 0)
                {
                    EffectData.SetSortingOrder(defender[x].GetComponent<UnitMotionControl>().no, obj);
                }
                else
                {
                    EffectData.SetSortingOrder(attacker.GetComponent<UnitMotionControl>().no, obj);
                }
                view.attackFx.Add(obj);
                Debug.Log("[" + ac.target[x] + "]FXオブジェクト追加(A)：　attackFx数=" + view.attackFx.Count);
            }

            for (int x = 0; x < view.attackFx.Count; x++)
            {
                view.attackFx[x].SetActive(true);
                ParticleSetter ps = view.attackFx[x].GetComponent<ParticleSetter>();
                Debug.Log("FX再生[Def-No." + x + "]：" + view.attackFx[x].name);
                ps.SetObjectPosison(attacker, defender[x]);
                ps.PlayShot(this);
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// Spawns one damage effect on defender[ac.hit], so ac.hit must be a valid index into the
        /// list left by the last SetAttack, SetSimpleAttack or SetHit.
        /// </summary>
        public IEnumerator Hit(ActionCode ac, GameObject fx)
        {
            Debug.Log(
                "ヒット再生[D.count:" + defender.Count + "]：" + fx.name
                + " local:" + ac.local
                + " side:" + ac.side
                + " hit:" + ac.hit
            );
            // During continuous damage the target is appended here with ac.local as the defender
            // number and ac.target[0] as the attacker number.
            if (ctrl.isPlayDot)
            {
                Debug.Log("継続用ヒット設定開始");
                SetHit(ac.side,ac.relative, ac.target[0], ac.local);
            }
            Debug.Log("defender=" + string.Join("/", defender.ConvertAll(a => a.name).ToArray()));
            Debug.Log("ac.hit=" + ac.hit);
            var spot = defender[ac.hit].GetComponent<UnitMotionControl>().guideBeacons[(int)fx.GetComponent<ParticleSetter>().beacon];
            Vector3 pos = spot.transform.position;
            // Parented to the hit unit so the effect follows it, unlike attack effects, which are
            // parented to the attacker.
            var obj = UnityEngine.Object.Instantiate(fx, pos, fx.transform.rotation, defender[ac.hit].transform);

            ParticleSetter ps = obj.GetComponent<ParticleSetter>();

            // Damage effects go to damageFx, kept apart from view.attackFx.
            view.damageFx.Add(obj);
            Debug.Log("FXオブジェクト追加(D)：" + view.damageFx.Count);
            Debug.Log("defender(" + defender.Count + ")：" + string.Join("/", defender.ConvertAll(a => a.name).ToArray()));
            UnitMotionControl mc = defender[ac.hit].GetComponent<UnitMotionControl>();
            Debug.Log("モーションコントローラ番号：" + mc.no);
            // Hits with side 1 take the target unit's sorting order and get no shake object or
            // camera.
            if (ac.side == 1)
            {
                EffectData.SetSortingOrder(mc.no, obj);
            }
            if (ac.side == 1)
            {
                ps.SetObjectPosison(attacker, defender[ac.hit]);
            }
            else
            {
                Debug.Log("attacker=" + attacker);
                Debug.Log("defender[" + ac.hit + "]=" + defender[ac.hit]);
                // Other sides pass the shake object chosen by ac.local and the camera, so ac.local
                // must index defPlayershake.
                ps.SetObjectPosison(attacker, defender[ac.hit], defPlayershake[ac.local]);
                ps.SetCamera(camera);
            }
            // This local shadows the public isHit field, which stays unchanged.
            bool isHit = true;
            // Short-circuit order matters: main ["a"] gives false without parsing, ["a","0"] gives
            // false, ["a","3"] gives true, and a non-numeric second entry makes int.Parse throw.
            if (ac.main.Count < 2 || int.Parse(ac.main[1]) < 1)
            {
                isHit = false;
            }
            ps.PlayHits(this, isHit);
            // The coroutine ends in the same frame it starts playback; it does not wait for the
            // effect to finish.
            yield break;
        }
    }
}
