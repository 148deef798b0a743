/*
 * Drives one battle visual effect on its GameObject. A caller first stores the attacker, the
 * defender and an optional UI shaker with SetObjectPosison, then calls the Play method for the
 * effect kind; that method moves, stretches, shakes or spawns objects using DOTween and
 * coroutines. Each Play method that takes a ParticlePlayer raises its isPlayParticle counter at
 * the start and lowers it when its own work is done, and several of them also set isHit when the
 * effect counts as landed. Chained effects come from CreateSubParticle, which instantiates the
 * configured sub-prefabs for a given timing and starts their removal through StartSubParticle and
 * FadeType. Sound goes through one shared static AudioSource, and the lights in setLight are
 * tweened by Lightings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using BattleSystem_DORREZO;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// Fields are grouped under headings by effect kind, but the groups overlap: PlayShot, for
    /// instance, also uses easing from the bomb group.
    /// </summary>
    public class ParticleSetter : MonoBehaviour
    {
        public string named = string.Empty;
        /// <summary>
        /// Effect kind. DirectionSpawn reads it on spawned copies to decide whether a Misc-kind
        /// obstacle starts its own removal.
        /// </summary>
        public enum Lavel
        {
            Shot,
            Direction,
            Laser,
            Slash,
            Bomb,
            Hits,
            Aura,
            Misc,
            Emission,
        }
        public Lavel lavel = Lavel.Misc;
        /// <summary>
        /// Display labels indexed by Lavel. Entry order matches the enum's nine members, so casting
        /// a Lavel to int selects its label.
        /// </summary>
        public static List<string> lavelText = new List<string>
        {
            "ショット",
            "軌道",
            "レーザー",
            "スラッシュ",
            "爆撃",
            "ヒット",
            "オーラ",
            "その他",
            "放射",
        };
        //発動方式
        public string tagType;
        public bool onlyOne = true;
        //サウンド
        public AudioClip clip;
        public string sound;
        public float soundDelay = 0.0f;
        /// <summary>
        /// Copied to the shared AudioSource on each PlaySound, so a looping clip keeps playing
        /// until another PlaySound or StopSound.
        /// </summary>
        public bool soundLoop = false;

        //射撃・斬撃までの遅延(マギアキャストに入り射撃発生までの時間)
        public float castDelay = 0.1f;
        //命中時間
        public float attackDelay = 0.1f;
        //消滅までの遅延時間
        public float endDelay = 0.1f;
        //連鎖パーティクル指定
        public List<SubParticle> subParticles = new List<SubParticle>();

        /// <summary>
        /// Set by CreateSubParticle from its destroy argument. The destroy coroutines pass true and
        /// then wait on this flag before removing the object.
        /// </summary>
        [HideInInspector]
        public bool isDestroy = false;

        /// <summary>
        /// Seconds used by LifetimeDestroy, by the fade coroutines before they start, by RainFall
        /// as its time limit and by Lightings as the base tween duration.
        /// </summary>
        public float lifetime = 0.0f;

        //移動系設定

        //移動
        public float moveSpeed = 5.0f;
        /// <summary>
        /// Per-axis half-range of the random offset added to the target beacon in PlayShot and
        /// PlaySlash; x of 0.5 gives an offset in [-0.5, 0.5]. moveSpeed above is passed as the
        /// DOMove duration in seconds, not as a speed.
        /// </summary>
        public Vector3 moveNoise = Vector3.zero;
        /// <summary>
        /// A nonzero value enables turning. PlayShot repeats it as an endless incremental world
        /// rotation, PlayAura as an endless local-axis add, and PlaySlash applies one random turn
        /// within ± each component.
        /// </summary>
        public Vector3 rotate = Vector3.zero;
        public float roteTime = 0.5f;
        /// <summary>
        /// Enum value cast to int to index the defender's guideBeacons in PlayShot, PlaySlash and
        /// PlayBomb.
        /// </summary>
        public Beacon beacon;
        public Beacon shotPos;
        /// <summary>
        /// Prefab that PlayDirection spawns along its path. When it is null, DirectionSpawn does
        /// nothing, though the step counter still advances.
        /// </summary>
        public GameObject obstacle;
        /// <summary>
        /// When false, spawned obstacles keep the prefab's own rotation instead of this object's
        /// rotation.
        /// </summary>
        public bool fixRotation = false;
        public bool normal = false;

        /// <summary>
        /// Only Forward and wall change the spawn direction in the immediate loop; DirectionUpdate
        /// sends every other value through its default branch.
        /// </summary>
        public enum Orbit
        {
            Liner,
            Forward,
            wall,
            front,
            map,
        }
        public Orbit orbit = Orbit.Forward;

        /// <summary>
        /// count is the number of spawn steps and frequency scales the step distance. timeSpawn
        /// chooses between spawning everything at once (zero or below) and one spawn every
        /// timeSpawn seconds.
        /// </summary>
        public int count = 10;
        public int frequency = 1;
        public float timeSpawn = 0.01f;
        public bool useObjectForward = true;
        public Vector3 direction = Vector3.forward;
        public Vector3 directionNoise = Vector3.zero;
        public enum DirectionType
        {
            Right,
            Left,
        }
        public DirectionType directionType = DirectionType.Right;
        /// <summary>
        /// The immediate wall spawn loop overwrites this with minus half of count, so count 10
        /// gives -5.
        /// </summary>
        public float wallOffset = -10.0f;
        public float wallDistance = 2.0f;

        //レーザー
        public float inLaserSpeed = 0.1f;
        public float outLaserSpeed = 0.1f;
        /// <summary>
        /// Seconds the laser or emission stays at full width. PlayLaser divides it by three for a
        /// multi-laser, so 1.0 becomes about 0.33; the division changes the field itself.
        /// </summary>
        public float irradiationTime = 1.0f;
        /// <summary>
        /// Added to the y of the aim vector before LookRotation in emission, tilting the emitter
        /// upward by a distance rather than by degrees.
        /// </summary>
        public float irradiationAngle = 2.0f;
        public Beacon laserFire;
        public Beacon laserLanding;
        /// <summary>
        /// Full LineRenderer width that LaserControl grows to.
        /// </summary>
        public float maxWidth = 1.0f;

        //発動位置などの設定
        public Beacon meteorPos = Beacon.Meteor;
        public Beacon auraPos;

        //スラッシュ
        public Vector3 randomRotation = Vector3.zero;

        //爆撃
        public Ease easing = Ease.InExpo;
        public float meteorForce = 300.0f;

        //ヒット・オーラ系の設定

        //ヒット
        public float vibration = 0.25f;
        /// <summary>
        /// Shake parameters passed to DOShakePosition and DOShakeAnchorPos: vibration is the
        /// strength, vibrato the oscillation count and entropy the randomness.
        /// </summary>
        public int vibrato = 25;
        public float entropy = 90.0f;
        public bool sortOrder = true;

        //オーラ
        public float magnitude = 4.0f;
        /// <summary>
        /// Shake length in seconds for PlayHits.
        /// </summary>
        public float duration = 0.5f;
        public bool fadeOut = true;

        //拡張用汎用
        public MiscType fadeType = MiscType.Misc;
        //拡張用予備
        public enum MiscType
        {
            /// <summary>
            /// Misc removes the object through LifetimeDestroy, Obstacle sinks and shrinks it,
            /// Scaling only shrinks it, and FadeOut fades material alpha. FadeType maps each value
            /// to its coroutine.
            /// </summary>
            Misc,
            Obstacle,
            Scaling,
            FadeOut,
        }
        /// <summary>
        /// Copied into every ParticleSystem's loop flag by SetParticleLoops.
        /// </summary>
        public bool motion = false;

        /// <summary>
        /// Delay before a hit shake starts.
        /// </summary>
        public float shakeDelay = 0.0f;
        public enum ShakeDirection
        {
            Quake,
            Vertical,
            Horizontal,
        }
        /// <summary>
        /// Quake shakes all axes, while Vertical and Horizontal restrict the strength to y or x.
        /// </summary>
        public ShakeDirection shakeType = ShakeDirection.Quake;

        public enum HitType
        {
            Normal,
            RainFall,
        }
        /// <summary>
        /// RainFall makes PlayHits also start the RainFall spawn loop.
        /// </summary>
        public HitType hitType = HitType.Normal;

        public GameObject rainfall = null;
        /// <summary>
        /// Keeps RainFall looping; it is cleared when the count or time limit is reached.
        /// </summary>
        private bool isFall = false;
        /// <summary>
        /// Spawn threshold. A drop spawns when rate is below a roll in 0..99, so rate 25 spawns on
        /// 74 of 100 rolls, and a higher rate means fewer drops.
        /// </summary>
        public int rate = 25;
        public float wait = 0.25f;
        /// <summary>
        /// RainFall stops once its spawn count exceeds this, so max 20 allows up to 21 drops.
        /// </summary>
        public int max = 20;
        /// <summary>
        /// Half-width of the square on the XZ plane where drops appear, centred on this position
        /// plus areaOffset.
        /// </summary>
        public float areaSize = 10;
        public Vector3 areaOffset = Vector3.up;

        /// <summary>
        /// Seconds for the sink, shrink and alpha fades.
        /// </summary>
        public float miscFadeTime = 0.5f;

        //他オブジェクトへ影響を与える設定

        //ライティング

        public float lightPower = 1f;
        /// <summary>
        /// Targets for Lightings: amplification tweens toward maxIntensity, attenuation toward
        /// minIntensity, and flicker loops between the two.
        /// </summary>
        public float maxIntensity = 5.0f;
        public float minIntensity = 1.75f;
        public float lightLoopTime = 0.2f;
        /// <summary>
        /// Swaps which end a flicker starts from. With false it starts at maxIntensity and falls to
        /// minIntensity.
        /// </summary>
        public bool loopping = false;
        public List<LightingSetter> setLight = new List<LightingSetter>();

        /// <summary>
        /// Start time stamp. RainFall compares Time.time against it plus lifetime.
        /// </summary>
        private float timeTemp = 0f;
        /// <summary>
        /// Index of the next spawn step. PlayDirection resets it and DirectionUpdate continues from
        /// it.
        /// </summary>
        private int counter = 0;

        private LineRenderer line = null;
        /// <summary>
        /// Becomes true once LaserControl reaches maxWidth and false again when the width has
        /// shrunk to zero; EndLaser waits on it.
        /// </summary>
        private bool isLaserWidth = false;
        /// <summary>
        /// Keeps LaserUpdate copying the endpoints into the LineRenderer every frame.
        /// </summary>
        private bool isLaser = false;
        /// <summary>
        /// Set when more than one laser or emission plays together. It switches the target beacon
        /// and adds the sideways sweep.
        /// </summary>
        private bool multiLaser = false;
        /// <summary>
        /// Element 0 is the attacker's start beacon and element 1 the defender's end beacon. Play
        /// methods append to the list and then read both entries by index.
        /// </summary>
        private List<Transform> laserPositon = new List<Transform>();

        /// <summary>
        /// Set only by SetCamera. ShakeCamera needs it, so collision shakes and UI quake shakes
        /// require an earlier SetCamera call.
        /// </summary>
        private Camera cameraObj = null;
        private ParticlePlayer particlePlayer;

        private GameObject defender = null;
        private GameObject attacker = null;
        /// <summary>
        /// Optional UI element. When it is set, PlayHits shakes its anchored position instead of
        /// the defender.
        /// </summary>
        private GameObject shaker = null;

        /// <summary>
        /// Raised by several Play paths when the effect counts as landed, each at its own moment.
        /// </summary>
        [HideInInspector]
        public bool isHit = false;
        /// <summary>
        /// Chooses the sign of the multi-laser sweep. Laser and emission use opposite signs for the
        /// same side.
        /// </summary>
        [HideInInspector]
        public bool attSide = false;

        void Awake()
        {

        }
        // Use this for initialization
        private void Start()
        {

        }
        // Update is called once per frame
        private void Update()
        {

        }
        /// <summary>
        /// Used by slash and aura, which have no travel time, to raise isHit endDelay seconds after
        /// they start.
        /// </summary>
        private IEnumerator IsHit()
        {
            yield return new WaitForSeconds(endDelay);
            isHit = true;

            yield break;
        }
        /// <summary>
        /// Entry point for effects spawned by another setter; it only schedules removal according
        /// to fadeType.
        /// </summary>
        private void StartSubParticle()
        {
            FadeType();
        }
        /// <summary>
        /// Must be called before any Play method, because those read attacker.name and the
        /// defender's UnitMotionControl. This overload leaves shaker as it was.
        /// </summary>
        public void SetObjectPosison(GameObject att, GameObject def)
        {
            attacker = att;
            defender = def;
        }
        /// <summary>
        /// Passing shake routes PlayHits shaking to that RectTransform and to the camera.
        /// </summary>
        public void SetObjectPosison(GameObject att, GameObject def, GameObject shake)
        {
            attacker = att;
            defender = def;
            shaker = shake;
        }
        //時間経過で削除(基本)
        private IEnumerator DurationDestroy()
        {
            // Waits endDelay in unscaled time, then emits Destroy sub-effects with destroy true so
            // that isDestroy is set before the wait below reads it. Finally it kills this
            // transform's tweens before destroying the object.
            Debug.Log("DurationDestroy(" + gameObject.name + ")");

            yield return new WaitForSecondsRealtime(endDelay);
            CreateSubParticle(SubEffects.Destroy, transform.position, transform.rotation, true);

            yield return new WaitForSecondsSkipFunc(-1, () => !isDestroy);


            gameObject.transform.DOKill();
            Destroy(gameObject);
            yield break;
        }
        private IEnumerator LifetimeDestroy()
        {
            // Same sequence as DurationDestroy, but it waits lifetime plus endDelay; values of 1.0
            // and 0.1 give 1.1 unscaled seconds.
            Debug.Log("LifetimeDestroy(" + gameObject.name + ")");

            yield return new WaitForSecondsRealtime(lifetime + endDelay);
            CreateSubParticle(SubEffects.Destroy, transform.position, transform.rotation, true);
            yield return new WaitForSecondsSkipFunc(-1, () => !isDestroy);

            gameObject.transform.DOKill();
            Destroy(gameObject);
            yield break;
        }
        /// <summary>
        /// Completes every active DOTween tween in the game, not only the ones on this object.
        /// </summary>
        public void DOTweenCompleteAll()
        {
            DOTween.CompleteAll();
        }
        //ショット
        public void PlayShot(ParticlePlayer pp)
        {
            // The counter raised here is lowered only in the move's OnComplete, so the
            // ParticlePlayer sees the shot as playing until it arrives.
            pp.isPlayParticle++;

            PlaySound();
            Lightings();

            Debug.Log("PlayShot() ATT:" + attacker.name + " DEF:" + defender);
            // The target is the defender beacon selected by beacon, shifted by a random offset
            // within ±moveNoise on each axis.
            Vector3 newPos = defender.GetComponent<UnitMotionControl>().guideBeacons[(int)beacon].position + new Vector3(
                UnityEngine.Random.Range(-moveNoise.x, moveNoise.x),
                UnityEngine.Random.Range(-moveNoise.y, moveNoise.y),
                UnityEngine.Random.Range(-moveNoise.z, moveNoise.z));
            // Faces the target before moving, so the projectile points along its path.
            transform.rotation = Quaternion.LookRotation(newPos - transform.position);
            if (rotate != Vector3.zero)
            {
                transform.DORotate(rotate, roteTime, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
            }
            // moveSpeed is the tween duration: 5.0 means five seconds to arrive, whatever the
            // distance.
            transform.DOMove(newPos, moveSpeed).SetEase(easing).OnStart(() =>
            {
                // Firing effects face away from the target, because LookRotation is given the
                // position minus the target.
                CreateSubParticle(SubEffects.firing, transform.position, Quaternion.LookRotation(transform.position - newPos), false);
            }).OnComplete(() =>
            {
                // On arrival: landing effects, scheduled removal, the hit flag, then the counter
                // release.
                CreateSubParticle(SubEffects.landing, transform.position, transform.rotation, false);
                StartCoroutine(DurationDestroy());

                isHit = true;
                pp.isPlayParticle--;
            });
        }
        //軌道
        public void PlayDirection(ParticlePlayer pp)
        {
            // Stored because DirectionUpdate lowers the counter later from a coroutine.
            particlePlayer = pp;

            particlePlayer.isPlayParticle++;

            PlaySound();
            Lightings();


            Debug.Log("PlayDirection() ATT:" + attacker.name + " DEF:" + defender);
            counter = 0;
            // This local direction hides the field of the same name, so the inspector direction is
            // not read in this method.
            Vector3 direction = Vector3.forward;
            timeTemp = Time.time;
            // A zero or negative timeSpawn spawns everything in this frame. Otherwise
            // DirectionUpdate spawns over time, and this method returns with the counter still
            // raised.
            if (timeSpawn <= 0f)
            {
                // Runs count - 1 times, so count 10 spawns nine steps with counter 0 to 8, while
                // DirectionUpdate spawns count steps.
                for (int i = 0; i < count - 1; i++)//注意すべきポイント1/2
                {
                    if (useObjectForward)
                    {
                        direction = transform.forward;
                    }
                    if (orbit == Orbit.Forward)
                    {
                        // Unit vector toward the defender's beacon 1, so the steps march toward
                        // the defender from either side.
                        direction = (defender.GetComponent<UnitMotionControl>().guideBeacons[1].transform.position - transform.position).normalized;//軌道を0,0,0ではなく敵味方関係なく進めるように対応
                    }
                    else if (orbit == Orbit.wall)
                    {
                        // wallOffset becomes minus half of count, truncated: count 10 gives -5 and
                        // count 7 gives -3.
                        wallOffset = -(int)(count / 2f);
                        // Here direction is a world position rather than a unit vector, and it is
                        // multiplied by the step below like the other cases.
                        direction = transform.position + transform.forward * wallDistance + transform.right * wallOffset;
                        if (directionType == DirectionType.Right)
                        {
                            // Each pass assigns forward from the current right (or left) vector,
                            // so the object turns a further quarter turn about its up axis on
                            // every step.
                            transform.forward = transform.right;
                        }
                        else
                        {
                            transform.forward = -transform.right;
                        }
                    }
                    // Offset relative to this object: forward plus counter steps of direction
                    // scaled by frequency. Counter 3 with frequency 1 gives forward + 3 ×
                    // direction.
                    DirectionSpawn(transform.forward + direction * frequency * counter);
                    counter++;
                }
                // Removal and counter release follow directly after the immediate loop.
                StartCoroutine(LifetimeDestroy());
                particlePlayer.isPlayParticle--;
            }
            else
            {
                StartCoroutine(DirectionUpdate());
            }
        }

        /// <summary>
        /// Spawns one step every timeSpawn unscaled seconds until counter reaches count. It re-aims
        /// on every step, so the Forward orbit follows a moving defender.
        /// </summary>
        private IEnumerator DirectionUpdate()
        {
            Vector3 direction = Vector3.forward;
            if (timeSpawn > 0)
            {
                while (counter < count)
                {
                    switch (orbit)
                    {
                        case Orbit.Forward:
                            direction = (defender.GetComponent<UnitMotionControl>().guideBeacons[1].transform.position - transform.position).normalized;
                            break;
                        case Orbit.wall:
                            // Reads directionType through GetComponent on this GameObject; wall
                            // steps go sideways along right or left.
                            direction = GetComponent<ParticleSetter>().directionType == DirectionType.Right ? transform.right : -transform.right;
                            break;
                        default:
                            if (useObjectForward)
                            {
                                // Forward plus a small sideways noise: each right component times
                                // a random value in ±directionNoise, scaled by 0.01, so noise 10
                                // yields at most 0.1 per axis.
                                direction = transform.forward + new Vector3(
                                    transform.right.x * UnityEngine.Random.Range(-directionNoise.x, directionNoise.x),
                                    transform.right.y * UnityEngine.Random.Range(-directionNoise.y, directionNoise.y),
                                    transform.right.z * UnityEngine.Random.Range(-directionNoise.z, directionNoise.z)) * 0.01f;
                            }
                            break;
                    }
                    DirectionSpawn(transform.forward + direction * frequency * counter);
                    counter++;
                    // An unscaled wait, so the spawn pace ignores Time.timeScale.
                    yield return new WaitForSecondsRealtime(timeSpawn);
                    timeTemp = Time.time;
                }

                isHit = true;//スポーンが終わったらオブジェクト削除判定
            }
            // Reached also when timeSpawn is not positive, although PlayDirection only starts this
            // coroutine in the other case.
            StartCoroutine(LifetimeDestroy());
            particlePlayer.isPlayParticle--;

            yield break;
        }

        /// <summary>
        /// Turns a relative offset into a world position and instantiates obstacle there. Spawned
        /// setters of kind Misc then start their own removal.
        /// </summary>
        private void DirectionSpawn(Vector3 position)
        {
            if (obstacle != null)
            {
                position += this.transform.position;
                var rotate1 = base.transform.rotation;
                if (!fixRotation)
                {
                    rotate1 = obstacle.transform.rotation;
                }

                GameObject pareticle = Instantiate(obstacle, position, rotate1);
                if (normal)
                {
                    // normal aligns the copy's forward with this object's forward after the
                    // rotation was chosen.
                    pareticle.transform.forward = transform.forward;
                }
                if (pareticle.GetComponent<ParticleSetter>() && pareticle.GetComponent<ParticleSetter>().lavel == Lavel.Misc)
                {
                    pareticle.GetComponent<ParticleSetter>().StartSubParticle();
                }
            }
        }
        //レーザー
        public void PlayLaser(int c, ParticlePlayer pp)
        {
            // Stored for EndLaser, which releases the counter after the beam ends.
            particlePlayer = pp;
            particlePlayer.isPlayParticle++;

            PlaySound();
            Lightings();
            // A multi-laser shortens the sweep by dividing irradiationTime on the field itself.
            if (c > 1)
            {
                multiLaser = true;
                irradiationTime /= 3;
            }

            List<GameObject> subparticles = new List<GameObject>();
            List<GameObject> endobject = new List<GameObject>();

            Debug.Log("PlayLaser() ATT:" + attacker.name + " DEF:" + defender);
            // LaserControl's loops end early when this object has no LineRenderer.
            line = GetComponent<LineRenderer>();
            laserPositon.Add(attacker.GetComponent<UnitMotionControl>().guideBeacons[6]);
            if (multiLaser)
            {
                // A multi-laser aims at defender beacon 12 instead of 6. That beacon's transform
                // is moved later and restored in EndLaser.
                laserPositon.Add(defender.GetComponent<UnitMotionControl>().guideBeacons[12]);
            }
            else
            {
                laserPositon.Add(defender.GetComponent<UnitMotionControl>().guideBeacons[6]);
            }

            // Firing effects are turned to face along the beam from start to end.
            Quaternion weak = Quaternion.LookRotation(laserPositon[1].position - laserPositon[0].position + Vector3.zero);
            // CreateSubParticle returns null when no sub-particles are configured, so an empty
            // list is used in its place.
            subparticles.AddRange(CreateSubParticle(SubEffects.firing, laserPositon[0].position, weak, false) ?? new List<GameObject>());
            endobject.AddRange(CreateSubParticle(SubEffects.landing, laserPositon[1].position, transform.rotation, false) ?? new List<GameObject>());
            if (multiLaser)
            {
                foreach (GameObject child in endobject)
                {
                    EffectData.SetSortingOrderMinus(4, child);
                }
            }

            // The width ramp-up and the main sequence run in parallel; EndLaser waits for the ramp
            // through isLaserWidth.
            StartCoroutine(LaserControl(true));
            StartCoroutine(EndLaser(c, laserPositon, subparticles, endobject));
        }

        /// <summary>
        /// With b true the beam width grows from zero to maxWidth over about inLaserSpeed seconds;
        /// with false it shrinks over about outLaserSpeed seconds. Each frame adds maxWidth / speed
        /// × deltaTime, so maxWidth 1 and inLaserSpeed 0.1 at 60 fps add about 0.167 per frame and
        /// reach full width on the sixth frame.
        /// </summary>
        private IEnumerator LaserControl(bool b)
        {
            if (b)
            {
                isLaser = true;
                float currentWidth = 0f;

                while (currentWidth < maxWidth && line != null)
                {
                    currentWidth += maxWidth / inLaserSpeed * Time.deltaTime;
                    // Clamps the last step so the width never passes maxWidth, and marks full
                    // width for EndLaser.
                    if (currentWidth >= maxWidth)
                    {
                        currentWidth = maxWidth;
                        isLaserWidth = true;
                    }
                    line.startWidth = currentWidth;
                    line.endWidth = currentWidth;
                    yield return null;
                }
            }
            else
            {
                float currentWidth = maxWidth;

                while (currentWidth > 0.0f && line != null)
                {
                    currentWidth -= maxWidth / outLaserSpeed * Time.deltaTime;
                    // At zero the flag drops back, and the loop ends after this frame.
                    if (currentWidth <= 0f)
                    {
                        currentWidth = 0f;
                        isLaserWidth = false;
                    }
                    line.startWidth = currentWidth;
                    line.endWidth = currentWidth;
                    yield return null;
                }
            }
            yield break;
        }

        private IEnumerator EndLaser(int c, List<Transform> pos, List<GameObject> f, List<GameObject> l)
        {
            // Remembers the end beacon's position, because the multi-laser sweep moves that
            // transform and it belongs to the defender.
            Vector3 old = pos[1].position;
            // Endpoint tracking starts before the wait, so the beam follows both beacons while it
            // grows.
            StartCoroutine(LaserUpdate(pos));
            yield return new WaitForSecondsSkipFunc(-1, () => !isLaserWidth);

            if (multiLaser)
            {
                // Sweep distance along world X: -12 when attSide is true, +12 otherwise.
                int x = -12;
                if (!attSide)
                {
                    x = 12;
                }
                foreach (GameObject child in l)
                {
                    // Landing effects and the end beacon slide by the same amount over
                    // irradiationTime, so the beam end and its effects move together.
                    child.transform.DOMoveX(child.transform.position.x + x, irradiationTime).SetEase(Ease.Linear);
                }
                foreach (GameObject child in f)
                {
                    Vector3 q = child.transform.rotation.eulerAngles;
                    // Firing effects end with their yaw negated, turning them to mirror the sweep.
                    child.transform.DORotate(new Vector3(q.x, -q.y, q.z), irradiationTime, RotateMode.Fast).SetEase(Ease.Linear);
                }
                pos[1].DOMoveX(pos[1].transform.position.x + x, irradiationTime).SetEase(Ease.Linear);
            }

            yield return new WaitForSecondsRealtime(irradiationTime);

            // Yielding the started coroutine waits for the shrink to finish before the attack
            // delay begins.
            yield return StartCoroutine(LaserControl(false));
            yield return new WaitForSecondsRealtime(attackDelay);

            // The hit is raised only after the beam has shrunk and attackDelay has passed.
            isHit = true;

            // Stops LaserUpdate on its next frame.
            isLaser = false;
            foreach (GameObject child in f)
            {
                if (child)
                {
                    Destroy(child);
                }
            }
            foreach (GameObject child in l)
            {
                if (child)
                {
                    Destroy(child);
                }
            }

            if (multiLaser)
            {
                // Puts the defender's beacon back where it was before the sweep.
                pos[1].position = old;
            }
            // The object is destroyed endDelay seconds later, while the counter is released right
            // away.
            Destroy(gameObject, endDelay);
            particlePlayer.isPlayParticle--;

            yield break;
        }

        /// <summary>
        /// Copies both transforms into the two LineRenderer points every frame while isLaser is
        /// true, so the beam follows moving units.
        /// </summary>
        private IEnumerator LaserUpdate(List<Transform> pos)
        {
            while (isLaser)
            {
                line.SetPosition(0, pos[0].position);
                line.SetPosition(1, pos[1].position);
                yield return null;
            }
            yield break;
        }
        //放射
        public void PlayEmission(int c, bool p, ParticlePlayer pp)
        {
            // Emission uses the same beacon setup as the laser but rotates this object instead of
            // drawing a LineRenderer. irradiationTime is not divided here.
            particlePlayer = pp;

            particlePlayer.isPlayParticle++;

            PlaySound();
            Lightings();
            if (c > 1)
            {
                multiLaser = true;
            }

            List<GameObject> subparticles = new List<GameObject>();
            List<GameObject> endobject = new List<GameObject>();

            Debug.Log("PlayEmission() ATT:" + attacker.name + " DEF:" + defender);
            laserPositon.Add(attacker.GetComponent<UnitMotionControl>().guideBeacons[6]);
            if (multiLaser)
            {
                laserPositon.Add(defender.GetComponent<UnitMotionControl>().guideBeacons[12]);
            }
            else
            {
                laserPositon.Add(defender.GetComponent<UnitMotionControl>().guideBeacons[6]);
            }

            if (subParticles.Count > 0)//空だった時の対応
            {
                Quaternion weak = Quaternion.LookRotation(laserPositon[1].position - laserPositon[0].position + Vector3.zero);
                subparticles.AddRange(CreateSubParticle(SubEffects.firing, laserPositon[0].position, weak, false));
                endobject.AddRange(CreateSubParticle(SubEffects.landing, laserPositon[1].position, transform.rotation, false));
                if (multiLaser)
                {
                    foreach (GameObject child in endobject)
                    {
                        EffectData.SetSortingOrderMinus(4, child);
                    }
                }
            }
            // Aims from the start beacon to the end beacon with irradiationAngle added to y,
            // tilting the aim upward.
            transform.rotation = Quaternion.LookRotation(laserPositon[1].position - laserPositon[0].position + new Vector3(0, irradiationAngle, 0));

            StartCoroutine(EndEmission(p, subparticles, endobject));
        }

        /// <summary>
        /// For several emitters, p selects how this one sweeps: true mirrors its yaw, false turns
        /// it toward the scene object named AllLaserEnd, which must exist for Find to return it.
        /// </summary>
        private IEnumerator EndEmission(bool p, List<GameObject> f, List<GameObject> l)
        {
            if (multiLaser)
            {
                if (p)//片方は回転方向逆、もう片方は等倍回転
                {
                    var q = transform.rotation;
                    Vector3 angle = q.eulerAngles;
                    transform.DORotate(new Vector3(angle.x, -angle.y, angle.z), irradiationTime, RotateMode.Fast).SetEase(Ease.Linear);
                }
                else
                {
                    Vector3 position = GameObject.Find("AllLaserEnd").transform.position;
                    Quaternion weak = Quaternion.LookRotation(position - laserPositon[0].position + new Vector3(0, irradiationAngle, 0));
                    Vector3 angle = weak.eulerAngles;
                    transform.DORotate(angle, irradiationTime, RotateMode.Fast).SetEase(Ease.Linear);
                }

                // Opposite sign to EndLaser: +12 when attSide is true, -12 otherwise.
                int x = 12;
                if (!attSide)
                {
                    x = -12;
                }
                foreach (GameObject child in l)
                {
                    child.transform.DOMoveX(child.transform.position.x + x, irradiationTime).SetEase(Ease.Linear);
                }
                foreach (GameObject child in f)
                {
                    Vector3 q = child.transform.rotation.eulerAngles;
                    child.transform.DORotate(new Vector3(q.x, -q.y, q.z), irradiationTime, RotateMode.Fast).SetEase(Ease.Linear);
                }
            }

            // Unlike the laser there is no width ramp and no attackDelay; the hit comes right
            // after irradiationTime.
            yield return new WaitForSecondsRealtime(irradiationTime);

            isHit = true;
            foreach (GameObject child in f)
            {
                if (child)
                {
                    Destroy(child);
                }
            }
            foreach (GameObject child in l)
            {
                if (child)
                {
                    Destroy(child);
                }
            }
            Destroy(gameObject, endDelay);

            particlePlayer.isPlayParticle--;


            yield break;
        }
        //スラッシュ
        public void PlaySlash(ParticlePlayer pp)
        {
            // A slash has no travel, so the counter is raised and lowered within this call.
            pp.isPlayParticle++;

            PlaySound();
            Lightings();

            Debug.Log("PlaySlash() ATT:" + attacker.name + " DEF:" + defender);
            // Placed directly at the defender beacon plus noise instead of moving there.
            transform.position = defender.GetComponent<UnitMotionControl>().guideBeacons[(int)beacon].position + new Vector3(
                UnityEngine.Random.Range(-moveNoise.x, moveNoise.x),
                UnityEngine.Random.Range(-moveNoise.y, moveNoise.y),
                UnityEngine.Random.Range(-moveNoise.z, moveNoise.z));
            if (rotate != Vector3.zero)
            {
                // One random turn within ±rotate per axis, relative to the current rotation.
                transform.Rotate(new Vector3(UnityEngine.Random.Range(-rotate.x, rotate.x), UnityEngine.Random.Range(-rotate.y, rotate.y), UnityEngine.Random.Range(-rotate.z, rotate.z)));
            }

            // isHit follows endDelay seconds later through IsHit.
            StartCoroutine(IsHit());
            CreateSubParticle(SubEffects.firing, transform.position, transform.rotation, false);
            FadeType();
            pp.isPlayParticle--;

        }
        //ヒット
        public void PlayHits(ParticlePlayer pp, bool sw)
        {
            // The counter is lowered at the end of this call, while shake tweens and rain continue
            // afterwards.
            pp.isPlayParticle++;

            PlaySound();
            Lightings();

            Debug.Log("PlayHits() ATT:" + attacker.name + " DEF:" + defender + " Shaker:" + shaker + " sw:" + sw);
            if (sw)
            {
                // With no shaker, the defender's world transform is shaken.
                if (shaker.IsNull())
                {
                    // DOComplete snaps any running tween to its end first, so pos is a resting
                    // position rather than a mid-shake one, and OnComplete restores it.
                    defender.transform.DOComplete();
                    Vector3 pos = defender.transform.position;
                    switch (shakeType)
                    {
                        case ShakeDirection.Quake:
                            defender.transform.DOShakePosition(duration, vibration, vibrato, entropy, false, fadeOut).SetDelay(shakeDelay).OnComplete(
                                () => ResetPositon(pos));
                            break;
                        case ShakeDirection.Vertical:
                            defender.transform.DOShakePosition(duration, new Vector3(0, vibration, 0), vibrato, entropy, false, fadeOut).SetDelay(shakeDelay).OnComplete(
                                () => ResetPositon(pos));
                            break;
                        case ShakeDirection.Horizontal:
                            defender.transform.DOShakePosition(duration, new Vector3(vibration, 0, 0), vibrato, entropy, false, fadeOut).SetDelay(shakeDelay).OnComplete(
                                () => ResetPositon(pos));
                            break;
                    }
                }
                else
                {
                    // UI path: DOComplete first for the same reason, then the anchored position is
                    // shaken.
                    shaker.GetComponent<RectTransform>().DOComplete();
                    Vector3 pos = shaker.GetComponent<RectTransform>().position;
                    switch (shakeType)
                    {
                        case ShakeDirection.Quake:
                            // Strength is scaled by 100 for the anchored position, so vibration
                            // 0.25 gives 25. Quake also shakes the camera at half strength, which
                            // needs cameraObj from SetCamera.
                            shaker.GetComponent<RectTransform>().DOShakeAnchorPos(duration, vibration * 100f, vibrato, entropy, false, fadeOut).SetDelay(shakeDelay).OnComplete(
                                () => ResetPositonShake(pos));
                            ShakeCamera(duration, vibration / 2.0f);
                            break;
                        case ShakeDirection.Vertical:
                            shaker.GetComponent<RectTransform>().DOShakeAnchorPos(duration, (Vector2)(new Vector3(0, vibration, 0) * 100f), vibrato, entropy, false, fadeOut).SetDelay(shakeDelay).OnComplete(
                                () => ResetPositonShake(pos));
                            break;
                        case ShakeDirection.Horizontal:
                            shaker.GetComponent<RectTransform>().DOShakeAnchorPos(duration, (Vector2)(new Vector3(vibration, 0, 0) * 100f), vibrato, entropy, false, fadeOut).SetDelay(shakeDelay).OnComplete(
                                () => ResetPositonShake(pos));
                            break;
                    }
                }
            }
            // RainFall runs on this object and stops itself at its count or time limit.
            if (hitType == HitType.RainFall)
            {
                isFall = true;
                StartCoroutine(RainFall());
            }

            CreateSubParticle(SubEffects.firing, transform.position, transform.rotation, false);
            FadeType();
            pp.isPlayParticle--;

        }

        private void ResetPositon(Vector3 p)
        {
            defender.transform.position = p;
        }
        private void ResetPositonShake(Vector3 p)
        {
            shaker.GetComponent<RectTransform>().position = p;
        }

        /// <summary>
        /// Variant without a ParticlePlayer: it has no counter to release, always uses a full-axis
        /// shake and does not complete earlier tweens first.
        /// </summary>
        public void PlayHits(bool sw)
        {
            PlaySound();
            Lightings();

            Vector3 pos = defender.transform.position;

            Debug.Log("PlayHits() ATT:" + attacker.name + " DEF:" + defender);
            if (sw)
            {
                defender.transform.DOShakePosition(duration, vibration, vibrato, entropy, false, fadeOut).SetDelay(shakeDelay).OnComplete(
                    () => ResetPositon(pos));
            }
            if (hitType == HitType.RainFall)
            {
                isFall = true;
                StartCoroutine(RainFall());
            }

            CreateSubParticle(SubEffects.firing, transform.position, transform.rotation, false);
            FadeType();
        }
        //爆撃
        public void PlayBomb(GameObject c, ParticlePlayer pp)
        {
            // The camera is stored for later shakes from this setter, and the counter is released
            // in the move's OnComplete.
            pp.isPlayParticle++;

            PlaySound();
            Lightings();

            SetCamera(c);

            Debug.Log("PlayBomb(moveSpeed:" + moveSpeed + ") ATT:" + attacker.name + " DEF:" + defender);
            // Random tilt within ±randomRotation per axis before the fall.
            transform.Rotate(new Vector3(UnityEngine.Random.Range(-randomRotation.x, randomRotation.x), UnityEngine.Random.Range(-randomRotation.y, randomRotation.y), UnityEngine.Random.Range(-randomRotation.z, randomRotation.z)));
            // The move lasts moveSpeed seconds along the easing curve; the default InExpo starts
            // slow and speeds up.
            transform.DOMove(defender.GetComponent<UnitMotionControl>().guideBeacons[(int)beacon].position, moveSpeed).SetEase(easing).OnStart(() =>
            {
                CreateSubParticle(SubEffects.firing, transform.position, transform.rotation, false);
            }).OnComplete(() =>
            {
                CreateSubParticle(SubEffects.landing, transform.position, transform.rotation, false);
                // Unlike PlayShot, removal waits lifetime plus endDelay.
                StartCoroutine(LifetimeDestroy());
                isHit = true;
                pp.isPlayParticle--;
            });
        }
        //オーラ
        public void PlayAura(ParticlePlayer pp)
        {
            // The aura stays in place. Its counter is released within this call, and removal
            // follows fadeType.
            pp.isPlayParticle++;

            PlaySound();
            Lightings();

            Debug.Log("PlayAura() ATT:" + attacker.name + " DEF:" + defender);
            CreateSubParticle(SubEffects.firing, transform.position, transform.rotation, false);
            if (rotate != Vector3.zero)
            {
                // LocalAxisAdd with incremental loops adds rotate again every roteTime seconds,
                // giving an endless spin.
                transform.DORotate(rotate, roteTime, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
            }
            FadeType();
            StartCoroutine(IsHit());
            pp.isPlayParticle--;

        }
        //雨降り途中
        private IEnumerator RainFall()
        {
            // Does nothing without a rainfall prefab. Each pass rolls once, may spawn one drop at
            // a random point in the area, waits wait unscaled seconds, then checks the limits.
            if (rainfall)
            {
                timeTemp = Time.time;
                // This local count hides the field count; it counts only the drops of this run.
                int count = 0;
                while (isFall)
                {
                    if (rate < UnityEngine.Random.Range(0, 100))
                    {
                        Vector3 instPos = transform.position + new Vector3(UnityEngine.Random.Range(-areaSize, areaSize), 0, UnityEngine.Random.Range(-areaSize, areaSize)) + areaOffset;
                        GameObject particle = Instantiate(rainfall, instPos, rainfall.transform.rotation);
                        EffectData.SetSortingOrder(0, particle);
                        if (particle.GetComponent<ParticleSetter>())
                        {
                            // Drops that have their own setter start their own removal.
                            particle.GetComponent<ParticleSetter>().StartSubParticle();
                        }
                        count++;
                    }
                    yield return new WaitForSecondsRealtime(wait);
                    // Time.time is scaled game time while the wait is unscaled, so the lifetime
                    // limit follows timeScale.
                    if (count > max || Time.time > timeTemp + lifetime)
                    {
                        isFall = false;
                    }
                }
            }
            yield break;
        }
        //降り終わり(地面に吸い込まれる)
        private IEnumerator FadeToGround()
        {
            // After lifetime, the object sinks one unit below its position while shrinking to
            // zero. The shrink starts timeSpawn later, and when it ends it spawns landing effects
            // and starts DurationDestroy.
            Debug.Log("FadeToGround(" + lifetime + ")");
            yield return new WaitForSecondsRealtime(lifetime);
            transform.DOMoveY(-1, miscFadeTime).SetRelative();
            transform.DOScale(0, miscFadeTime).SetDelay(timeSpawn).OnComplete(() =>
            {
                CreateSubParticle(SubEffects.landing, transform.position, transform.rotation, false);
                StartCoroutine(DurationDestroy());
            });
            yield break;
        }
        //降り終わり(アイテム)
        private IEnumerator FadeToScaling()
        {
            // Same as FadeToGround, but without the sinking.
            Debug.Log("FadeToScaling(" + lifetime + ")");
            yield return new WaitForSecondsRealtime(lifetime);
            transform.DOScale(0, miscFadeTime).SetDelay(timeSpawn).OnComplete(() =>
            {
                CreateSubParticle(SubEffects.landing, transform.position, transform.rotation, false);
                StartCoroutine(DurationDestroy());
            });
            yield break;
        }
        //降り終わり(アイテム)
        private IEnumerator FadeOut()
        {
            // After lifetime, fades the alpha of every ParticleSystem renderer on this object and
            // its children, preferring _TintColor over _Color.
            Debug.Log("FadeOut(" + lifetime + ")");
            yield return new WaitForSecondsRealtime(lifetime);

            var childs = GetAllChildren.GetAll(gameObject);
            childs.Add(gameObject);


            int wait = 0;
            foreach (var child in childs)
            {
                var particle = child.GetComponent<ParticleSystem>();
                if (particle)
                {
                    // Renderer.material gives each renderer its own material instance, so the fade
                    // does not change the shared material asset.
                    var material = particle.transform.GetComponent<Renderer>().material;
                    if (material.HasProperty("_TintColor"))
                    {
                        // wait counts the running fades, and each completion callback lowers it.
                        wait += 1;
                        void callBack() { wait -= 1; }
                        material.DOFade(0.0f, "_TintColor", miscFadeTime).SetEase(Ease.Linear).OnComplete(callBack);

                    }
                    else if (material.HasProperty("_Color"))
                    {
                        wait += 1;
                        void callBack() { wait -= 1; }
                        material.DOFade(0.0f, miscFadeTime).SetEase(Ease.Linear).OnComplete(callBack);

                    }
                }
            }
            // The condition reads wait, which reaches zero once every started fade has finished;
            // with no fadeable material it is zero from the start.
            yield return new WaitForSecondsSkipFunc(-1, () => (wait > 0));

            Debug.Log("フェード終了");
            // Destroy sub-effects here use destroy false; DurationDestroy then emits them again
            // with true after endDelay.
            CreateSubParticle(SubEffects.Destroy, transform.position, transform.rotation, false);
            StartCoroutine(DurationDestroy());

            yield break;
        }

        public void CreateSpawn()
        {
            // Passing identity lets each prefab's own rotation be used.
            var v = CreateSubParticle(SubEffects.Spawn, transform.position, Quaternion.identity);
        }

        private void OnCollisionHitSpawn()
        {
            // Runs on every trigger or collision enter with any collider, spawning Collision
            // effects and shaking the camera for half a second, which needs SetCamera first.
            var v = CreateSubParticle(SubEffects.Collision, transform.position, Quaternion.identity);
            ShakeCamera(0.5f, vibration);
        }

        void OnTriggerEnter(Collider other)
        {
            this.OnCollisionHitSpawn();
        }

        void OnCollisionEnter(Collision collision)
        {
            this.OnCollisionHitSpawn();
        }
        public void SetCamera(GameObject c)
        {
            cameraObj = c.GetComponent<Camera>();
        }
        private void ShakeCamera(float dur, float vib)
        {
            // The shake uses vibrato 25 and randomness 50 with fade-out, then sets the camera's
            // local position to zero.
            cameraObj.DOShakePosition(dur, vib, 25, 50, true).OnComplete(() =>
            {
                cameraObj.transform.localPosition = Vector3.zero;
            });
        }

        /// <summary>
        /// Starts the removal coroutine that matches fadeType. Slash, both hit variants, aura and
        /// StartSubParticle call it.
        /// </summary>
        public void FadeType()
        {
            switch (fadeType)
            {
                case MiscType.Misc:
                    StartCoroutine(LifetimeDestroy());
                    break;
                case MiscType.Obstacle:
                    StartCoroutine(FadeToGround());
                    break;
                case MiscType.Scaling:
                    StartCoroutine(FadeToScaling());
                    break;
                case MiscType.FadeOut:
                    StartCoroutine(FadeOut());
                    break;
            }
        }

        public enum LightingType
        {
            amplification,
            attenuation,
            flicker,
        }
        /// <summary>
        /// Tweens each configured light, skipping null entries. rate multiplies the duration, so
        /// lifetime 2 and rate 0.5 give a one-second ramp.
        /// </summary>
        public void Lightings()
        {
            foreach (var subLight in setLight)
            {
                if (subLight.IsNull()) continue;
                switch (subLight.type)
                {
                    case LightingType.amplification:
                        subLight.light.DOIntensity(maxIntensity, lifetime * subLight.rate).SetEase(Ease.Linear);
                        break;
                    case LightingType.attenuation:
                        subLight.light.DOIntensity(minIntensity, lifetime * subLight.rate).SetEase(Ease.Linear);
                        break;
                    case LightingType.flicker:
                        // loopping swaps the two ends. The light is set to the first end, then
                        // yoyos forever to the other and back, each leg lasting lightLoopTime ×
                        // rate.
                        var max = loopping ? minIntensity : maxIntensity;
                        var min = loopping ? maxIntensity : minIntensity;
                        subLight.light.intensity = max;
                        subLight.light.DOIntensity(min, lightLoopTime * subLight.rate).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                        break;
                }
            }
        }

        //中に新しくParticleを挿入
        public enum SubEffects
        {
            /// <summary>
            /// Timing tag matched against each SubParticle's type.
            /// </summary>
            Spawn,
            Destroy,
            Collision,


            firing, //Shot//Hits，Bomb
            landing, //ShotEnd //Bomb末端
        }

        /// <summary>
        /// Instantiates every configured SubParticle whose type equals timing at pos and rote,
        /// preferring the prefab reference over a name loaded from Resources under Particle/. It
        /// returns null when no sub-particles are configured or when an entry has neither a prefab
        /// nor a name; otherwise it returns the spawned objects, possibly an empty list.
        /// </summary>
        public List<GameObject> CreateSubParticle(SubEffects timing, Vector3 pos, Quaternion rote, bool destroy = false)
        {
            if (subParticles.Count == 0)
            {
                // isDestroy is set on this early path as well, so callers see the same flag either
                // way.
                isDestroy = destroy;
                return null;
            }
            List<GameObject> objectList = new List<GameObject>();

            foreach (var subParticle in subParticles)
            {
                if (subParticle.IsNull()) continue;
                if (timing != subParticle.type) continue;
                // With identity rotation the prefab's own rotation is used. rote is overwritten,
                // so later matches in the same call reuse that rotation instead of identity.
                if (rote == Quaternion.identity && subParticle.@object)
                {
                    rote = subParticle.@object.transform.rotation;
                }
                GameObject obj;
                if (subParticle.@object)
                {
                    obj = Instantiate(subParticle.@object, pos, rote);
                    EffectData.SetSortingOrder(0, obj);
                    if (obj)
                    {
                        Debug.Log("(Object)SubPrticle生成:".Green() + subParticle.@object.name);
                    }
                    else
                    {
                        Debug.Log("(Object)SubPrticle失敗:".Red() + subParticle.@object.name);
                    }
                }
                else if (!subParticle.particle.IsEmpty())
                {
                    obj = Instantiate(Resources.Load<GameObject>("Particle/" + subParticle.particle), pos, rote);
                    EffectData.SetSortingOrder(0, obj);
                    if (obj)
                    {
                        Debug.Log("(String)SubPrticle生成:".Green() + subParticle.particle);
                    }
                    else
                    {
                        Debug.Log("(String)SubPrticle失敗:".Red() + subParticle.particle);
                    }
                }
                else
                {
                    Debug.LogError("!!! SubPrticle生成不能 - PrefabもしくはFileが設定されていません。!!!");
                    // Returns before isDestroy is updated and skips the remaining entries; objects
                    // already spawned in this call stay in the scene but are not returned.
                    return null;
                }
                if (obj)
                {
                    if (obj.GetComponent<ParticleSetter>())
                    {
                        // Spawned setters start their removal according to their fadeType.
                        obj.GetComponent<ParticleSetter>().StartSubParticle();
                    }
                    objectList.Add(obj);
                }
            }
            isDestroy = destroy;
            return objectList;
        }

        /// <summary>
        /// Copies motion into the loop flag of the ParticleSystem on this object and on every child
        /// returned by GetAllChildren.
        /// </summary>
        public void SetParticleLoops()
        {
            if (gameObject.GetComponent<ParticleSystem>())
            {
                var main = GetComponent<ParticleSystem>().main;
                main.loop = motion;
            }
            var childs = GetAllChildren.GetAll(this.gameObject);
            foreach (var child in childs)
            {
                if (child.GetComponent<ParticleSystem>())
                {
                    var main = child.GetComponent<ParticleSystem>().main;
                    main.loop = motion;
                }
            }
        }

        /// <summary>
        /// Static, so every ParticleSetter shares one SoundPlayer object and one AudioSource.
        /// </summary>
        private static GameObject audioObj = null;
        private static AudioSource audioSource = null;

        /// <summary>
        /// Does nothing without a clip. Otherwise it finds or creates the SoundPlayer object, adds
        /// an AudioSource if one is missing, stops whatever is playing and plays clip, so only one
        /// effect sound plays at a time.
        /// </summary>
        public void PlaySound()//サウンド制御
        {

            if (!clip.IsNull())
            {
                audioObj = GameObject.Find("SoundPlayer");
                if (audioObj == null)
                {
                    audioObj = new GameObject("SoundPlayer");
                    // Hidden from the hierarchy and not saved with the scene.
                    audioObj.hideFlags = HideFlags.HideAndDontSave;
                }
                audioSource = audioObj.GetComponent<AudioSource>();
                if (audioSource == null)
                {
                    audioSource = audioObj.AddComponent<AudioSource>();

                }

                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }

                audioSource.clip = clip;
                audioSource.loop = soundLoop;
                audioSource.Play();

            }

        }

        /// <summary>
        /// Stops the shared source, so it can cut off a sound started by another ParticleSetter.
        /// </summary>
        public void StopSound()
        {
            if (audioSource.IsNull())
            {
                return;
            }

            if (audioSource.isPlaying)
            {
                Debug.Log("再生停止");
                audioSource.Stop();
            }

        }

        /// <summary>
        /// Ties the sound to the effect's lifetime: destroying this object stops the shared clip.
        /// </summary>
        private void OnDestroy()
        {
            StopSound();
        }
    }
}
