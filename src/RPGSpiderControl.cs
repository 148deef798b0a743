/*
 * Controls one spider on a NavMesh and switches it between several spawn entrances, player
 * commands, damage, death and respawn. Start picks an entrance coroutine from spawnType, such as
 * swooping, walking down a wall or hatching from an egg. While an entrance runs, the agent is
 * disabled and specialAction lets root motion set the transform directly. Animation events such as
 * PostSwoop, PostWalkDown, OnPostEggHatch and PostDigOut re-enable the agent and colliders. Each
 * Update turns mouse and key input into destinations, damage and animator triggers, then sets the
 * blend parameters from the agent's desired velocity. Root motion is fed back into the agent in
 * OnAnimatorMove. ApplyDamage tracks health, and a spider that dies normally waits for R before
 * Reset restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

// ParticleSystems and SpiderSpawnType are declared once, in RPGSpider.cs (that copy holds every member both spiders use).

[System.Serializable]
public class RPGSpiderControl : MonoBehaviour {

    public SpiderSpawnType spawnType;
    [Tooltip("Select the layer that you want the spider to check when swooping down")]
    public LayerMask swoopingLM;
    public Animator target;
    public GameObject spittle;
    public HealthBar healthBar;
    [Tooltip("If set to true, attacks from a additive layer are used. Enable if you want to blend attacks and locomotion.")]
    public bool additiveAttack;

    // Misc Vars
    private SpiderID id;
    private NavMeshAgent agent;
    private Animator anim;
    private AnimatorStateInfo stateInfo;
    private Transform spitPos;
    private Transform surfOreintCheckPos;
    private Transform rayCastPos;
    private Vector3 digPos;
    private Vector3 targetPos;
    private bool isDead;
    private bool isHidden;
    /// <summary>
    /// While true, OnAnimatorMove writes the animator's root position and rotation straight to the
    /// transform instead of driving the agent.
    /// </summary>
    private bool specialAction;
    // Swap out / Breaking Stuff
    public List<Image> spiderID = new List<Image>();
    /// <summary>
    /// meshes, explodedMeshes and mats are indexed by the same variant index used in SpiderSwap, so
    /// each needs an entry for every SpiderID.
    /// </summary>
    public List<Mesh> meshes = new List<Mesh>();
    public List<Mesh> explodedMeshes = new List<Mesh>();
    public List<Material> mats = new List<Material>();
    public List<Joint> joints = new List<Joint>();
    public ParticleSystems particles = new ParticleSystems();
    // Special Spawn Variables
    public float swoopingStartHigh = 15f; // Adjust this value to match the distance from the start position to the water.
    public float swoopDownDist = 2.7f; // The distance from the ground that is required to stop the swooping.
    public float walkDownJumpHeight = 3.2f; // This is the height that the walk down wall animation needs to jump to the ground.
    // Core Spider Stuff
    public float health = 100f;
    private float speed = 1f;
    /// <summary>
    /// Hashes are computed once so the per-frame SetFloat calls avoid string lookups.
    /// </summary>
    int m_SpeedId = Animator.StringToHash("Speed");
    int m_VSpeedId = Animator.StringToHash("vSpeed");
    int m_DirectionId = Animator.StringToHash("Angle");
    float m_AnguarSpeedDampTime = 0.25f;

    public void SetID(SpiderID _id) {
        id = _id;
    }

    /// <summary>
    /// Called right after Instantiate, which runs Awake but not yet Start. Setting spawnType here
    /// therefore makes Start launch the EggHatch coroutine, and the hidden renderer stays off until
    /// EggHatch turns it back on.
    /// </summary>
    public void EggHatchSpawnInit(SpiderID _id) {
        id = _id;
        spawnType = SpiderSpawnType.eggHatch;
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
    }

    void Awake() {
        // Get All References
        spitPos = transform.Find("Armature/root/Spider_Head/SpitPos").transform;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        // Get the position that will be used to make the raycast.
        rayCastPos = transform.Find("raycaster");
        if (!rayCastPos) Debug.Log("RayCaster is missing");
    }

    void Start() {
        // Get the target
        target = GameObject.Find("TargetRoot").GetComponent<Animator>();
        // Make Sure Base Setup Is Correct
        agent.updateRotation = false;
        anim.SetBool("additiveAttack", additiveAttack);
        switch (spawnType) {
            case SpiderSpawnType.normal:
                // Nothing needed here.
                break;
            case SpiderSpawnType.swooping:
                StartCoroutine(SwoopDown());
                break;
            case SpiderSpawnType.walkDownWall:
                StartCoroutine("WalkDownAWall");
                break;
            case SpiderSpawnType.eggHatch:
                StartCoroutine("EggHatch");
                break;
        }

        // This is required for the script to work an object that have been scaled.
        swoopDownDist *= Mathf.Max(transform.lossyScale.x, transform.lossyScale.y, transform.lossyScale.z);
        walkDownJumpHeight *= Mathf.Max(transform.lossyScale.x, transform.lossyScale.y, transform.lossyScale.z);

    }

    void Update() {

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        // The agent's speed is refreshed every frame from speed, which the Shift key switches
        // while in Locomotion.
        if (agent.isActiveAndEnabled) agent.speed = speed;

        if (Input.GetKeyDown(KeyCode.F)) SpiderSwap();

        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
            string _type = "explode";
            // The right button alone means explode. If the left button is also pressed in the same
            // frame, damage wins.
            if (Input.GetMouseButtonDown(0)) _type = "damage";
            if (agent.isActiveAndEnabled) {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit)) {
                    // A hit on any object whose name contains "Spider" is not a move order. Only
                    // the spider that was hit applies the damage, because every spider runs this
                    // same check.
                    if (hit.transform.name.Contains("Spider")) {
                        if (hit.transform == transform) ApplyDamage(10, ray.direction, _type);
                    }
                    else {
                        // The target marker is moved to the clicked point and tilted to the
                        // surface normal. Its "Shrink" trigger is fired, and the spot becomes the
                        // agent's destination.
                        target.transform.position = hit.point;
                        Quaternion rot = Quaternion.FromToRotation(Vector3.up, hit.normal);
                        target.transform.rotation = rot;
                        target.SetTrigger("Shrink");
                        targetPos = hit.point;
                        agent.destination = targetPos;
                    }
                }
            }
        }

        // Animation Shortcuts
        if (stateInfo.IsName("Locomotion")) {
            if (!anim.IsInTransition(0)) {
                if (Input.GetKeyDown(KeyCode.Alpha1)) {
                    // The integer overload of Random.Range excludes the upper bound, so attackID
                    // becomes 1 or 2.
                    anim.SetFloat("attackID", Random.Range(1, 3));
                    anim.SetTrigger("attack");
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2)) {
                    anim.SetFloat("attackID", 3f);
                    anim.SetTrigger("attack");
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3)) {
                    anim.SetTrigger("attackDrill");
                }
                else if (Input.GetKeyDown(KeyCode.Alpha4)) {
                    anim.SetTrigger("attackSpit");
                }
                else if (Input.GetKeyDown(KeyCode.Space)) {
                    anim.SetTrigger("jump");
                }
                else if (Input.GetKeyDown(KeyCode.Q)) {
                    // While the spider is dug in, the collider and agent are off and isHidden
                    // makes ApplyDamage ignore hits. digPos keeps the burrow spot for the dust
                    // effect on dig-out.
                    if (GetComponent<Collider>()) GetComponent<Collider>().enabled = false;
                    agent.enabled = false;
                    isHidden = true;
                    if (particles.dust) Instantiate(particles.dust, transform.position + transform.forward, particles.dust.transform.rotation);
                    digPos = transform.position;
                    anim.SetTrigger("digIn");
                }
                else if (Input.GetKeyDown(KeyCode.G)) {
                    StartCoroutine(SwoopDown());
                }
                else if (Input.GetKeyDown(KeyCode.Z)) {
                    anim.SetFloat("dashID", 0f);
                    anim.SetTrigger("dash");
                }
                else if (Input.GetKeyDown(KeyCode.X)) {
                    anim.SetFloat("dashID", 1f);
                    anim.SetTrigger("dash");
                }
                else if (Input.GetKeyDown(KeyCode.C)) {
                    anim.SetFloat("dashID", 2f);
                    anim.SetTrigger("dash");
                }
                else if (Input.GetKeyDown(KeyCode.V)) {
                    anim.SetFloat("dashID", 3f);
                    anim.SetTrigger("dash");
                }

                if (Input.GetKey(KeyCode.LeftShift)) {
                    // Shift only takes effect while the base layer is in Locomotion and not
                    // transitioning. Otherwise speed keeps its last value.
                    speed = 3.91195f;
                }
                else {
                    speed = 1f; 
                }
            }
        }

        if (stateInfo.IsName("DigIn")) {
            if (!anim.IsInTransition(0)) {
                // Dig-out is accepted only once the DigIn clip has almost finished (normalized
                // time above 0.99) and no transition is running.
                if (stateInfo.normalizedTime > 0.99f) {
                    if (Input.GetKeyDown(KeyCode.E)) {
                        if (particles.dust) Instantiate(particles.dust, digPos + transform.forward, particles.dust.transform.rotation);
                        anim.SetTrigger("digOut");
                    }
                }
            }
        }
        // Handle Locomotion
        SetupAgentLocomotion();
    }

    void OnAnimatorMove() {
        if (agent.isActiveAndEnabled) {
            if (specialAction) {
                // During an entrance the agent is still enabled but ignored, so the animation
                // alone places the spider.
                transform.position = anim.rootPosition;
                transform.rotation = anim.rootRotation;
            }
            else {
                // Normally the animation's per-frame displacement divided by deltaTime becomes the
                // agent's velocity, so the clip sets the pace while the agent keeps the spider on
                // the NavMesh.
                agent.velocity = (anim.deltaPosition / Time.deltaTime);
                this.transform.rotation = anim.rootRotation;
            }
        }
        else {
            if (anim.isActiveAndEnabled) {
                // With the agent off, such as while dug in, dead or walking down a wall, Unity's
                // own root motion moves the transform.
                anim.ApplyBuiltinRootMotion();
            }
        }
    }

    void NormalSpawn() {
        agent.enabled = true;
        if (GetComponent<Collider>()) GetComponent<Collider>().enabled = true;
        healthBar.gameObject.SetActive(true);
        specialAction = false;
    }

    IEnumerator SwoopDown() { // The spider will start at a hight position and dive towards the ground. 
        specialAction = true;
        agent.enabled = false;
        // Unlike WalkDownAWall, the start height is added to the current position, so the swoop
        // begins swoopingStartHigh above wherever the spider was placed.
        transform.position = transform.position + Vector3.up * swoopingStartHigh;
        transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
        yield return new WaitForSeconds(Random.Range(0.35f, 0.75f));
        anim.SetTrigger("swoopStart");
        RaycastHit hit = new RaycastHit();
        while (true) {
            // The ray is cast downward from the raycaster child against swoopingLM only, up to 100
            // units. When the ground is closer than swoopDownDist, the landing animation is
            // triggered and the loop ends. If nothing is hit, the loop keeps polling every frame.
            if (Physics.Raycast(rayCastPos.position, Vector3.down, out hit, 100.0f, swoopingLM)) {
                Debug.DrawRay(rayCastPos.position, Vector3.down * hit.distance, Color.red, 0);
                if (Vector3.Distance(hit.point, rayCastPos.position) < swoopDownDist) {
                    anim.SetTrigger("swoopEnd");
                    break;
                }
            }
            yield return null;
        }
    }

    public void PostSwoop() { // Triggered from an event once the swoop down addnimation is finished.
        agent.enabled = true;
        if (GetComponent<Collider>()) GetComponent<Collider>().enabled = true;
        healthBar.gameObject.SetActive(true);
        specialAction = false;
    }

    IEnumerator WalkDownAWall() { // The spider will walk down a wall and jump to the ground. 
        agent.enabled = false;
        Vector3 walkDownStartPos = transform.position;
        // Here y is set to swoopingStartHigh as an absolute world height, and the Animator jumps
        // straight into WalkDown at its start.
        walkDownStartPos.y = swoopingStartHigh;
        transform.position = walkDownStartPos;
        Vector3 currentPos = transform.position;
        GetComponent<Animator>().Play("WalkDown", 0, 0f);
        while (true) {
            currentPos = transform.position;
            // The descent is driven by the animation. Once the spider falls below
            // walkDownJumpHeight, the jump-off is triggered and the agent is re-enabled one second
            // later.
            if (currentPos.y < walkDownJumpHeight) { 
                GetComponent<Animator>().SetTrigger("walkDownEnd");
                Invoke("PostWalkDown", 1f);
                break;
            }
            yield return null;
        }
    }

    public void PostWalkDown() { // Triggered from an event once the walk down wall is finished.
        agent.enabled = true;
    }

    public IEnumerator EggHatch() {
        specialAction = true;
        // Starting the clip at 5% with the renderer still hidden, then showing the mesh 0.05
        // seconds later, keeps the spider from being seen in its first pose.
        GetComponent<Animator>().Play("EggHatch", 0, 0.05f);
        yield return new WaitForSeconds(0.05f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
    }

    public void OnPostEggHatch() {
        specialAction = false;
        GetComponent<NavMeshAgent>().enabled = true;
    }

    public void OnStartDigIn() {
        // Additional Methods that needs to be called called when the dig animation starts.
    }

    void SetupAgentLocomotion() {        
        if (AgentDone()) {
            DoLocomotion(0f, 0f);
        }
        else {
            float speed = agent.desiredVelocity.magnitude;
            Vector3 localDesiredVelocity = Quaternion.Inverse(transform.rotation) * agent.desiredVelocity;
            float angle = Mathf.Atan2(localDesiredVelocity.x, localDesiredVelocity.z) * 180.0f / 3.14159f;
            DoLocomotion(speed, angle);
        }
    }

    void DoLocomotion(float speed, float angle) {
        AnimatorStateInfo animState = anim.GetCurrentAnimatorStateInfo(0);
        bool isInTransition = anim.IsInTransition(0);

        // vSpeed holds the last turn value, so "moving" here means turning by more than ±0.1.
        bool isMoving = anim.GetFloat(m_VSpeedId) < -0.1f || anim.GetFloat(m_VSpeedId) > 0.1f;
        bool isTurning = animState.IsName("Base Layer.Locomotion");
        // Outside Locomotion, with no transition running, the turn value is set with no damping.
        // Otherwise it is damped over 0.25 seconds.
        float turnSpeed = !isTurning && !isInTransition ? 0.0f : m_AnguarSpeedDampTime;
        // A damping time of 1000000 leaves Angle nearly frozen while turning or transitioning.
        // When the spider is neither, Angle is set immediately.
        float turnTime = !isMoving && !isInTransition ? 0 : 1000000;
        anim.SetFloat(m_SpeedId, speed, 0.2f, Time.deltaTime);

        // Look-ahead point made from the desired velocity, the steering target and the next
        // position. Its dot product with transform.right gives -1 for left through 1 for right.
        Vector3 pos = (agent.desiredVelocity + agent.steeringTarget + agent.nextPosition) / 2f;
        Debug.DrawLine(transform.position, pos, Color.cyan);
        float dotProd = Vector3.Dot(transform.right, (pos - transform.position).normalized);

        // Weird little fix in case going past the dest, the spider will start to circle it.
        if (Vector3.Dot(transform.forward, (pos - transform.position).normalized) < 0) {
            // When the point lies behind the spider, the turn value snaps to ±1 for a
            // full-strength turn. Mathf.Sign returns 1 for 0, so a point dead behind turns right.
            dotProd = Mathf.Sign(dotProd);
        }

        anim.SetFloat(m_VSpeedId, dotProd, turnSpeed, Time.deltaTime);
        // Angle is the desired heading in degrees from SetupAgentLocomotion. For example, local
        // velocity (0,0,-1) gives 180.
        anim.SetFloat(m_DirectionId, angle, turnTime, Time.deltaTime);
    }

    bool AgentDone() {
        if (agent.isActiveAndEnabled) {
            if (agent.isOnNavMesh) {
                return (!agent.pathPending && AgentStopping());
            }
        }
        return false;
    }

    bool AgentStopping() {
        return agent.remainingDistance <= agent.stoppingDistance;
    }

    public void SpiderSwap() {
        int id = 0;
        // Moves to the next variant and uses the new variant's position in the list as the index.
        // For example, from _3 it moves to _4 and uses index 3, and from _7 it wraps to _1 and
        // uses index 0.
        switch (this.id) {
            case SpiderID._1:
                id = 1;
                this.id = SpiderID._2;
                break;
            case SpiderID._2:
                id = 2;
                this.id = SpiderID._3;
                break;
            case SpiderID._3:
                id = 3;
                this.id = SpiderID._4;
                break;
            case SpiderID._4:
                id = 4;
                this.id = SpiderID._5;
                break;
            case SpiderID._5:
                id = 5;
                this.id = SpiderID._6;
                break;
            case SpiderID._6:
                id = 6;
                this.id = SpiderID._7;
                break;
            case SpiderID._7:
                id = 0;
                this.id = SpiderID._1;
                break;
        }
        // A dead spider keeps its broken look when swapped, by taking the exploded mesh for the
        // new variant.
        if (!isDead) GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh = meshes[id];
        else GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh = explodedMeshes[id];
        GetComponentInChildren<SkinnedMeshRenderer>().material = mats[id];
        for (int i = 0; i < spiderID.Count; i++) {
            // Only the entry at the new index is tinted green. All others turn semi-transparent
            // grey.
            spiderID[i].color = (i == id ? new Color(0.25f, 1f, 0.2f, 0.6f) : new Color(0.5f, 0.5f, 0.5f, 0.5f));
        }
    }

    void EnableRagDoll() {
        GetComponent<Animator>().enabled = false;
        // The root collider and the Animator are turned off so the child rigidbodies fall freely.
        // Any child collider on an object named like the root stays disabled.
        GetComponent<Collider>().enabled = false;
        Rigidbody[] dismemberment = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in dismemberment) {
            rb.isKinematic = false;
        }
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider col in colliders) {
            if (col.gameObject.name != transform.name)
                col.enabled = true;
        }
    }

    void DisableRagDoll() {
        Rigidbody[] dismemberment = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in dismemberment) {
            rb.isKinematic = true;
        }
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider col in colliders) {
            // Every collider, including the root's, is disabled here, so Reset must turn the root
            // collider back on after this call.
            col.enabled = false;
        }
    }

    /// <summary>
    /// Restores a dead spider to full health in Locomotion: the ragdoll is disabled first and the
    /// root collider is re-enabled afterwards.
    /// </summary>
    void Reset() {
        isDead = false;
        isHidden = false;
        health = 100f;
        healthBar.Reset();
        GetComponent<Animator>().enabled = true;
        GetComponent<NavMeshAgent>().enabled = true;
        DisableRagDoll();
        anim.Play("Locomotion", 0, 0f);
        GetComponent<Collider>().enabled = true;
    }

    public void ApplyDamage(int _damage, Vector3 dir, string deathType) {
        // Hits are ignored while dead or dug in (isHidden).
        if (deathType == "explode") {
            if (!isDead) {
                if (!isHidden) {
                    isDead = true;
                    // Exploding skips the death animation. Health drops straight to 0, the root
                    // collider and rigidbody are destroyed, and the mesh is swapped for the
                    // exploded one indexed by the current id's underlying value.
                    health = 0;
                    particles.goo.Play();
                    healthBar.UpdateHealthBar(health, 100);
                    GetComponent<NavMeshAgent>().enabled = false;
                    GetComponent<Animator>().enabled = false;
                    Destroy(GetComponent<Collider>());
                    Destroy(GetComponent<Rigidbody>());
                    GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh = explodedMeshes[((int)id)];
                    // The renderer keeps updating bounds offscreen because the scattered parts can
                    // move far from the original bounds.
                    GetComponentInChildren<SkinnedMeshRenderer>().updateWhenOffscreen = true;
                    OnExplode();
                }
            }
        }
        else {
            if (!isDead) {
                if (!isHidden) {
                    // Health falls by _damage. For example, with 10 per left click, ten hits take
                    // it from 100 to 0 and start the death path.
                    health -= _damage;
                    particles.goo.Play();
                    healthBar.UpdateHealthBar(health, 100);
                    if (health <= 0) {
                        // The attack trigger is cleared so a queued attack cannot fire after the
                        // hit or death.
                        anim.ResetTrigger("attack");
                        health = 0;
                        isDead = true;
                        GetComponent<NavMeshAgent>().enabled = false;
                        GetComponent<Collider>().enabled = false;
                        anim.SetTrigger("die");
                        // Dying normally plays "die", and SpiderDead then waits for R to respawn.
                        // The ragdoll is enabled by OnPostDie.
                        StartCoroutine(SpiderDead());
                    }
                    else {
                        anim.ResetTrigger("attack");
                        // The hit direction is converted to local space so hitX and hitY choose
                        // the reaction from the side the hit came from.
                        dir = transform.InverseTransformDirection(dir);
                        anim.SetFloat("hitX", dir.x);
                        anim.SetFloat("hitY", dir.z);
                        anim.SetTrigger("hit");
                    }
                }
            }
        }
    }

    void OnExplode() {
        foreach (Joint joint in joints) {
            // Destroying the listed joints lets the body parts separate before force is applied.
            Destroy(joint);
        }
        Rigidbody[] dismemberment = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in dismemberment) {
            rb.isKinematic = false;
            // Each part receives an impulse of 8 as a velocity change, within radius 3 and with an
            // upward modifier of 1. The origin is offset along the diagonal by a random -1..1, so
            // the scatter varies each time.
            rb.AddExplosionForce(8, transform.position + (Vector3.one * Random.Range(-1f, 1f)), 3, 1f, ForceMode.VelocityChange);
        }
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider col in colliders) {
            col.enabled = true;
        }
    }

    IEnumerator SpiderDead() {
        while (true) {
            // Checked once per frame until R is pressed. Reset then runs and the coroutine ends.
            if (Input.GetKeyDown(KeyCode.R)) {
                Reset();
                break;
            }
            yield return null;
        }
    }

    public void OnAttack() {
        // Additional Methods that needs to be called when the attack animation starts.
    }

    public void OnPostAttack() {
        // Additional Methods that needs to be called when the attack animation starts.
    }

    public void Spit() {
        GameObject a = Instantiate(spittle, spitPos.position, spitPos.rotation);
        // Spawns the projectile at the head bone and passes Fly a point 10 to 15 units straight
        // ahead of the spider.
        a.GetComponent<Spittle>().Fly(transform.position + (transform.forward * Random.Range(10f, 15f)));
    }

    public void PostDigOut() {
        // Called when digging out ends. It restores the collider and agent and ends the hidden
        // state, so damage applies again.
        if (GetComponent<Collider>()) GetComponent<Collider>().enabled = true;
        agent.enabled = true;
        isHidden = false;
    }

    public void OnPostDie() {
        EnableRagDoll();
    }

}
