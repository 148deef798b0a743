/*
 * Drives a NavMesh-steered boss spider from mouse and keyboard input, with root motion doing the
 * actual moving. A left click on the scene sets the agent's destination, while a click on the boss
 * hits it and plays a directional damage reaction. Every Update reads the base-layer state, turns
 * key presses into crossfades through PlayAnimation, and then runs Locomotion. Locomotion converts
 * the agent's desired velocity into walk and turn blend parameters. OnAnimatorMove feeds the
 * animator's root motion back into the agent as its velocity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class RPGSpiderBoss : MonoBehaviour {

    public Text idleSwap;
    public Transform target;

    private float speed = 0f;
    private float angle = 0f;
    private Animator anim;
    private UnityEngine.AI.NavMeshAgent agent;
    private AnimatorStateInfo stateInfo;

    void Start() {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // A destination equal to the current position leaves no distance to travel, so the boss
        // stays idle until the first click.
        agent.destination = transform.position;
    }

    void Update() {

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (Input.GetMouseButtonDown(0)) {
            // A click that lands on a UI element is ignored, so pressing on-screen buttons does
            // not also issue a move order.
            bool over = EventSystem.current.IsPointerOverGameObject();
            if (!over) {
                if (agent.isActiveAndEnabled) {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit)) {
                        // The boss is recognised only by its GameObject name, so renaming it in
                        // the scene makes clicks on it count as move orders.
                        if (hit.collider.gameObject.name != "Spider_Boss") {
                            agent.destination = hit.point;
                            if (target != null) target.position = hit.point;
                        }
                        else {
                            Vector3 direction = ray.direction;
                            // The y component is dropped, so only the horizontal direction of the
                            // click reaches the hitX/hitY blend in ApplyDamage.
                            Vector3 flatDir = new Vector3(direction.x, 0, ray.direction.z);
                            Vector3 playVec = flatDir.normalized;
                            ApplyDamage(playVec);
                        }
                    }
                }
            }
        }

        if (stateInfo.IsName("Locomotion")) {
            // Attack keys work only while the base layer sits fully in Locomotion, so presses
            // during an attack or a blend are dropped. Each key is tested separately, so several
            // keys pressed in one frame each start a crossfade.
            if (!anim.IsInTransition(0)) {
                if (Input.GetKeyDown(KeyCode.Z)) {
                    PlayAnimation("Attack_1");
                }
                if (Input.GetKeyDown(KeyCode.X)) {
                    PlayAnimation("Attack_2");
                }
                if (Input.GetKeyDown(KeyCode.C)) {
                    PlayAnimation("Attack_3_L");
                }
                if (Input.GetKeyDown(KeyCode.V)) {
                    PlayAnimation("Attack_3_R");
                }
                if (Input.GetKeyDown(KeyCode.B)) {
                    PlayAnimation("Attack_4");
                }
                if (Input.GetKeyDown(KeyCode.N)) {
                    PlayAnimation("Attack_5_L");
                }
                if (Input.GetKeyDown(KeyCode.M)) {
                    PlayAnimation("Attack_5_R");
                }

                if (Input.GetKeyDown(KeyCode.F)) {
                    PlayAnimation("Spit");
                }
                if (Input.GetKeyDown(KeyCode.G)) {
                    PlayAnimation("Roar");
                }
                if (Input.GetKeyDown(KeyCode.H)) {
                    PlayAnimation("Death");
                }
            }
        }

        // The idle swap is checked outside the Locomotion guard, so it works in any state.
        if (Input.GetKeyDown(KeyCode.Space)) {
            PlayAnimation("IdleSwap");
        }

        Locomotion();
    }

    void Locomotion() {        
        if (AgentDone()) {
            DoLocomotion(0f, 0f);
        }
        else {
            speed = agent.desiredVelocity.magnitude;
            Vector3 localDesiredVelocity = Quaternion.Inverse(transform.rotation) * agent.desiredVelocity;
            // Converts the desired velocity from world space into the boss's local frame. Atan2 of
            // that vector gives the heading in degrees relative to forward. For example, local
            // (1,0,0) gives 90, meaning a target straight to the right.
            angle = Mathf.Atan2(localDesiredVelocity.x, localDesiredVelocity.z) * 180.0f / 3.1415927f;
            DoLocomotion(speed, angle);
        }
    }
    void DoLocomotion(float speed, float angle) {
        Vector3 localVel = agent.desiredVelocity;
        // The walk blend value is recomputed from the desired speed and scaled down by how far the
        // agent must turn. For example, speed 2 at angle 90 gives Lerp(2,0,0.5)=1, and at angle
        // 180 it gives 0, so the boss turns in place.
        speed = Mathf.Lerp(localVel.magnitude, 0f, Mathf.Abs(angle / 180f));
        anim.SetFloat("Loco_Walk", speed, 0.2f, Time.deltaTime);

        // A look-ahead point is built from the desired velocity, the steering target and the next
        // position. Its dot product with transform.right runs from -1 (left) to 1 (right) and
        // drives the turn blend, damped over 0.2 seconds.
        Vector3 pos = (agent.desiredVelocity + agent.steeringTarget + agent.nextPosition) / 2f;
        float dotProd = Vector3.Dot(transform.right, (pos - transform.position).normalized);
        anim.SetFloat("Loco_Turn", dotProd, 0.2f, Time.deltaTime);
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

    void OnAnimatorMove() {
        if (agent.isActiveAndEnabled && agent.isOnNavMesh) {
            // Root motion moves the boss through the agent. The animation's per-frame displacement
            // divided by deltaTime becomes the agent's velocity, so the agent stays on the NavMesh
            // while the clip sets the pace. Rotation comes straight from the animator.
            agent.velocity = (anim.deltaPosition / Time.deltaTime);
            this.transform.rotation = anim.rootRotation;
        }
        else {
            if (anim.isActiveAndEnabled) {
                anim.ApplyBuiltinRootMotion();
            }
        }
    }

    public void ApplyDamage(Vector3 dir) {       
        dir = transform.InverseTransformDirection(dir);
        anim.SetFloat("hitX", dir.x);
        anim.SetFloat("hitY", dir.z);
        // CrossFade to "Damage" on layer 0 at normalized time 0 restarts the reaction from its
        // first frame, even if it is already playing.
        anim.CrossFade("Damage", 0.1f, 0, 0f);
    }

    public void PlayAnimation(string animID) {

        if (animID == "Attack_1") {
            anim.CrossFade("Attack_1", 0.1f);
        }
        else if (animID == "Attack_2") {
            anim.CrossFade("Attack_2", 0.1f);
        }
        else if (animID == "Attack_3_L") {
            anim.CrossFade("Attack_3_L", 0.1f);
        }
        else if (animID == "Attack_3_R") {
            anim.CrossFade("Attack_3_R", 0.1f);
        }
        else if (animID == "Attack_4") {
            anim.CrossFade("Attack_4", 0.1f);
        }
        else if (animID == "Attack_5_L") {
            anim.CrossFade("Attack_5_L", 0.1f);
        }
        else if (animID == "Attack_5_R") {
            anim.CrossFade("Attack_5_R", 0.1f);
        }
        else if (animID == "Spit") {
            anim.CrossFade("Spit", 0.1f);
        }
        else if (animID == "Roar") {
            // The Roar clip follows the current idle variant: idle_Type 0 uses Roar, and any other
            // value uses Roar_2.
            if (anim.GetInteger("idle_Type") == 0) {
                anim.CrossFade("Roar", 0.1f);
            }
            else {
                anim.CrossFade("Roar_2", 0.1f);
            }
        }
        else if (animID == "Death") {
            anim.CrossFade("Death", 0.1f);
        }
        else if (animID == "IdleSwap") {
            // idle_Type toggles between 0 and 1. The label shows it one-based, so it reads "Idle
            // 1" or "Idle 2".
            anim.SetInteger("idle_Type", (anim.GetInteger("idle_Type") == 0 ? 1 : 0));
            if (idleSwap != null) {
                idleSwap.text = "Idle " + (anim.GetInteger("idle_Type") + 1).ToString() + "";
            }
        }
    }

}
