/*
 * Drives one spider enemy. Start picks a spawn routine, and Update then runs a per-frame state
 * machine that chases, crowds around, attacks and burrows until the spider dies or explodes. A
 * NavMeshAgent plans the path while the Animator moves the body: SetupAgentLocomotion turns the
 * agent's desired velocity into animator parameters, and OnAnimatorMove feeds the resulting root
 * motion back as agent velocity. The specialAction and isSpawned flags are shared by every spawn
 * routine; they keep Update idle and give root motion full control until a Post method or an
 * Invoke call ends the spawn. An Init method must run before Start for its spawnType to take
 * effect, and SetTarget retargets and paces the spider in the background.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

#region Spider state enums
/// <summary>
/// Start runs a spawn routine for every value except free, which matches no branch of its switch.
/// </summary>
public enum SpiderSpawnType  {normal, swooping, free, eggHatch, walkDownWall, wallClimb, digOut};
/// <summary>
/// Update has no branch for die; a dead spider leaves Update before reaching the switch anyway.
/// </summary>
public enum MainState        {crowding, battle, swoopDown, die, digIn , digOut};
/// <summary>
/// onStateEnter is a one-frame setup step that resets timers and the stopping distance, then moves
/// to chase.
/// </summary>
public enum BattleState      {onStateEnter, chase, closeAttack, drill, spit, flame};
public enum CrowdState       {onStateEnter, chooseDest, walkAround, lookAtPlayer, spit, flame};
#endregion

/// <summary>
/// Serializable so the three effect references are assigned as one group in the Inspector.
/// </summary>
[System.Serializable]
public class ParticleSystems{
	public ParticleSystem goo;
	public ParticleSystem explode;
	public GameObject dust;

}

public class RPGSpider : MonoBehaviour {
	public SpiderSpawnType spawnType;

	public MainState mainState;
	public BattleState battleState;
	public CrowdState crowdingState;

	public GameObject spittle;
	public Mesh explodedMesh;
	public ParticleSystems particles = new ParticleSystems();

	/// <summary>
	/// OnExplode destroys each of these joints so the parts they link can fly apart.
	/// </summary>
	public List<Joint> joints = new List<Joint>();
	/// <summary>
	/// Index 0 plays on every hit and on death, and index 1 only on death; each is checked for
	/// presence and null before use.
	/// </summary>
	public List<AudioClip> aClips = new List<AudioClip>();

	[Tooltip("Select the layer that you want the spider to check when swooping down")]
	public LayerMask swoopingLM;

	/// <summary>
	/// Set through SetID. IDs below manager.maxAttackers may move from crowding into battle, and
	/// the others are sent back to crowding. avoidancePriority is set to twice the ID, and any ID
	/// above zero gets a halved speed curve in SetTarget.
	/// </summary>
	public int spiderID;
	[Tooltip("If set to true, attacks in layer set to additive blend mode are used. Enable if you want to blend attack animations with walking animations.")]
	public bool additiveAttack;
	/// <summary>
	/// Minimum number of seconds between two close attacks, measured from lastAttackTime.
	/// </summary>
	public float attackAfter = 1f;
	/// <summary>
	/// Seconds spent in digIn before resurfacing; the DigIn animation must also be current and not
	/// in a transition.
	/// </summary>
	public float maxTimeUnderground = 10f;
	/// <summary>
	/// Crowding destinations lie on a ring around the player whose radius is picked between this
	/// value minus 3 and this value plus 3.
	/// </summary>
	public float maxCrowdingDistance = 15f;
	/// <summary>
	/// Y position used for a dig-out spawn; Start multiplies it by the largest scale axis after the
	/// spawn switch.
	/// </summary>
	public float digOutStartHight = -3.04873f;
	public float swoopDownDist = 3f;
	/// <summary>
	/// Added to the current position for a swoop, but used as an absolute Y for a walk-down-wall
	/// spawn.
	/// </summary>
	public float swoopingStartHigh = 15;
	/// <summary>
	/// A walk down a wall ends once the spider's Y drops below this value.
	/// </summary>
	public float walkDownJumpHeight = 3.2f;

	private Animator anim;
	private AnimatorStateInfo stateInfo;
	private UnityEngine.AI.NavMeshAgent agent;
	private Transform player;
	private Transform spitPos;
	private Transform rayCastPos;
	private HealthBar healthBar;
	public int health = 100;

	private SpidersManager manager;
	/// <summary>
	/// While true, OnAnimatorMove copies root position and rotation straight onto the transform
	/// instead of driving the agent; each spawn routine sets it and its matching Post call clears
	/// it.
	/// </summary>
	private bool specialAction ;
	private bool isDead;
	/// <summary>
	/// While set, ApplyDamage ignores hits; in chase it triggers the dig-in.
	/// </summary>
	private bool isHidden;
	/// <summary>
	/// Update and ApplyDamage do nothing until a spawn routine finishes and sets this.
	/// </summary>
	private bool isSpawned;
	
	/// <summary>
	/// Exposed through IsVisible; a crowding spider only spits while it is true.
	/// </summary>
	private bool visible = true;
	/// <summary>
	/// Limits each drill to one damage message; cleared when the drill ends or the spider is hit.
	/// </summary>
	private bool drillHit;
	
	/// <summary>
	/// Both distances are cached by DistToTarget and DistToPlayer, so the state machine and
	/// SetTarget read whatever the last call stored.
	/// </summary>
	private float distToTarget;
	private float distToPlayer;
	private float lastSpitTime;
	private float timeAtDigIn;
	private float speed = 1;
	private float stoppingDistance;
	
	/// <summary>
	/// Wait between SetTarget loops; it starts at zero, so the loop runs every frame until a battle
	/// pass sets it.
	/// </summary>
	private float setTargetYieldTime;
	private float timeAtStateChange;
	private float lastActionTime;
	/// <summary>
	/// Random cooldown for jump, drill and spit, measured from lastActionTime; it is zero at first,
	/// so the first chance fires at once.
	/// </summary>
	private float actAfter;
	private float lastAttackTime;

	/// <summary>
	/// Counts non-fatal hits; once past two, each hit has a 15% chance to make the spider burrow
	/// and reset the count.
	/// </summary>
	private int hitsBeforeHide;
	
	/// <summary>
	/// Stored by OnStartDigIn; dust is spawned there again when the spider resurfaces.
	/// </summary>
	private Vector3 digPos;
	
	private Camera cam;
	#region Animator hashes
	/// <summary>
	/// Hashed once so DoLocomotion can set parameters by integer ID instead of by string every
	/// frame.
	/// </summary>
	private int m_SpeedId = Animator.StringToHash("Speed");		
	private int m_VSpeedId = Animator.StringToHash("vSpeed");	
	private int m_DirectionId = Animator.StringToHash("Angle");
	#endregion
	/// <summary>
	/// Damping applied to vSpeed while in Locomotion or during a transition.
	/// </summary>
	private float m_AnguarSpeedDampTime = 0.25f;
	[SerializeField]
	private bool debug;
#region spawn oriented functions
/// <summary>
/// Hides the mesh and disables the agent until EggHatch shows the mesh again.
/// </summary>
public void EggHatchSpawnInit(){
	spawnType =  SpiderSpawnType.eggHatch;
	GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
	GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
}
/// <summary>
/// Like the other Init methods, this only changes spawnType, which Start reads once.
/// </summary>
public void SwoopSpawnInit(){
	spawnType =  SpiderSpawnType.swooping;
}

public void WallClimbSpawnInit(){
	spawnType =  SpiderSpawnType.wallClimb;
}
public void DigOutInit(){
	spawnType =  SpiderSpawnType.digOut;
}

/// <summary>
/// Activates the GameObject and disables the agent first for wall spawns; does nothing if there is
/// no NavMeshAgent.
/// </summary>
public void Enable(){
	if (GetComponent<UnityEngine.AI.NavMeshAgent>()) {
		if(spawnType == SpiderSpawnType.walkDownWall){
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		}
		else if(spawnType == SpiderSpawnType.wallClimb){
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		}
		gameObject.SetActive(true);
	}
}
#endregion
	#region Custom RPG AI
	/// <summary>
	/// Caches the child transforms found by path, the Animator and the agent. updateRotation is off
	/// because rotation comes from root motion in OnAnimatorMove.
	/// </summary>
	void Awake ()
	{
		spitPos = transform.Find("Armature/root/Spider_Head/SpitPos");
		rayCastPos = transform.Find("raycaster").transform;
		anim = GetComponent<Animator>();
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		agent.updateRotation = false;	
		healthBar = GetComponentInChildren<HealthBar>();
		anim.SetBool("additiveAttack", additiveAttack);
		cam = Camera.main;
	}
	
	void Start ()
	{
		// Requires an object tagged Player in the scene.
		player = GameObject.FindGameObjectWithTag("Player").transform;
		manager = FindObjectOfType<SpidersManager>();
		if(manager){manager.AddSpider(this);}
		// For a scale of (1, 2, 1.5), st is 2, so an agent radius of 0.5 gives a stopping distance
		// of 0.5 * 2 + 2 = 3.
		float st =Mathf.Max(transform.lossyScale.x, transform.lossyScale.y, transform.lossyScale.z );
		stoppingDistance =   agent.radius * st + 2;
		switch (spawnType) {
		case SpiderSpawnType.normal:
			NormalSpawn();
			break;
		case SpiderSpawnType.swooping:
			StartCoroutine(SwoopDown());
			break;
		case SpiderSpawnType.walkDownWall:
			StartCoroutine("WalkDownAWall");
			break;
		case SpiderSpawnType.wallClimb:
			WallClimb();
			break;
		case SpiderSpawnType.eggHatch:
			StartCoroutine("EggHatch");
			break;
		case SpiderSpawnType.digOut:
			DigOutSpawn();
			break;
		}
		// These values are scaled only after the spawn switch has run.
		swoopDownDist    *= st;
		walkDownJumpHeight  *= st;
		digOutStartHight    *= st;
		// Runs for the spider's whole life and retargets it during battle.
		StartCoroutine("SetTarget");
		if(debug){Enable();}
	}
	
	void Update ()
	{
		// Nothing runs until a spawn routine has finished, or after death.
		if(isDead || !isSpawned){return ;}
		if(manager == null){return ;}
		if(!anim || !anim.isActiveAndEnabled){return;}
		

		// Draws the current path in red outside battle and in green during battle.
		for(int i = 0; i < agent.path.corners.Length -1; i ++){
			Debug.DrawLine(agent.path.corners[i], agent.path.corners[i+1], mainState != MainState.battle ? Color.red : Color.green, 0.0f);	
		}
		// A lower avoidancePriority value is more important to NavMesh avoidance, so other spiders
		// steer around the ones with low IDs.
		agent.avoidancePriority = spiderID*2;

		stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		
		// Runs in every main state, so the animator keeps getting speed and turn values.
		SetupAgentLocomotion();
		

		switch(mainState){
		// Battle begins once the swoop animation has returned to Locomotion.
		case MainState.swoopDown:
			if(stateInfo.IsName("Locomotion")){
				mainState =  MainState.battle;
			}
			break;
		case MainState.battle:
			#region Battle state logic
			if(!agent.isActiveAndEnabled || !agent.isOnNavMesh){return ;}
			agent.updateRotation = false;
			
			agent.speed = speed;
			
			// A dodge is only considered on a left click while the spider is in Locomotion near
			// the player and the two face each other (dot of their forwards below -0.8). Nine
			// times in ten the whole frame ends here; otherwise dashID is 1, 2 or 3, because
			// integer Random.Range excludes its upper bound.
			if(Input.GetMouseButtonDown(0) && stateInfo.IsName("Locomotion")&& !anim.IsInTransition(0) && distToPlayer < agent.stoppingDistance +1   && Vector3.Dot(player.forward, transform.forward) < -0.8f ){
				if(Random.value > 0.1f){return;}
				int dashID = Random.Range(1,4);
				anim.SetFloat("dashID", dashID);
				anim.SetTrigger("dash");
			}
			switch (battleState) {
			case BattleState.onStateEnter:
				lastActionTime = Time.time;
				timeAtStateChange = Time.time;
				agent.stoppingDistance = stoppingDistance;
				battleState =  BattleState.chase;
				break;
			case BattleState.chase:
				// A spider whose ID is not below maxAttackers goes back to crowding after five
				// seconds in battle.
				if(spiderID >= manager.maxAttackers && Time.time > timeAtStateChange + 5){
					mainState = MainState.crowding;
					crowdingState = CrowdState.onStateEnter;
				}
				// This acts on the isHidden flag set by ApplyDamage: the agent and collider go
				// off, digIn plays, and the spider waits in the digIn state.
				if(isHidden && !anim.IsInTransition(0)){
					timeAtDigIn = Time.time;
					agent.enabled = false;
					anim.SetTrigger("digIn");
					if(GetComponent<Collider>()) GetComponent<Collider>().enabled = false;
					mainState = MainState.digIn;
				}
				else{
					// An attack needs a finished path, near-zero turning (|vSpeed| at most 0.3),
					// the player in front within about 25 degrees (dot above 0.9), the player
					// inside stopping distance, and the attackAfter cooldown to have passed.
					if(AgentDone() && Mathf.Abs(anim.GetFloat("vSpeed"))<= 0.3f){ // we have reached our target
						if(Vector3.Dot(transform.forward, (player.position - transform.position).normalized) > 0.9f){
							
							if (distToPlayer <= agent.stoppingDistance) { // and the player is within attack range
								// attack
								if(Time.time > lastAttackTime + attackAfter && stateInfo.IsName("Locomotion")){
									lastAttackTime = Time.time;
									// attackID is 1, 2 or 3.
									anim.SetFloat("attackID", Random.Range(1,4));
									anim.SetTrigger("attack");
									battleState =  BattleState.closeAttack;
								}
							}
						}
					}
					else if(!AgentDone()) {
						// More than 10 units away, the spider only jumps, every 5 to 7 seconds.
						if(agent.remainingDistance > 10){
							if(Time.time > lastActionTime + actAfter){
								lastActionTime = Time.time;
								actAfter = Random.Range(5, 8);
								anim.SetTrigger("jump");
							}
						}
						else if(agent.remainingDistance > 5 && agent.remainingDistance < 10){
							if(Time.time > lastActionTime + actAfter){
								if(Vector3.Dot(transform.forward, (player.position - transform.position).normalized) > 0.9f){
									anim.SetTrigger("attackDrill");
									battleState =  BattleState.drill;
								}
								else {
									anim.SetTrigger("jump");
								}
								lastActionTime = Time.time;
								actAfter = Random.Range(4, 7);
							}
						}
					}
					// Apart from the branches above, a spit can fire between stoppingDistance + 3
					// and 12 units when the spider faces the player within the tighter 0.95 dot.
					// The cooldown restarts either way, at 5 to 9 seconds.
					if(!AgentDone() && agent.remainingDistance >  agent.stoppingDistance + 3  && agent.remainingDistance < 12){
						if(Time.time > lastActionTime + actAfter){
							if(Vector3.Dot(transform.forward, (player.position - transform.position).normalized) > 0.95f){
								lastActionTime = Time.time;
								actAfter = Random.Range(5, 10);
								anim.SetTrigger("attackSpit");
								battleState = BattleState.spit;
							}
							else {
								lastActionTime = Time.time;
								actAfter = Random.Range(5, 10);
							}
						}
					}
				}
				break;
			case BattleState.closeAttack:
				// Returns to chase as soon as the agent has distance left to cover; OnPostAttack
				// also returns it to chase.
				if(!AgentDone()){
					battleState = BattleState.chase;
				}
				break;
			case BattleState.drill:
				// The drill ends at 90% of its clip; during the clip, one damage message is sent
				// if the player is in range and in front.
				if(stateInfo.IsName("Drill")){
					if(name == "Spider_05"){
						Debug.Log(	stateInfo.IsName("Drill"));
					}
					if(stateInfo.normalizedTime > 0.9f){
						drillHit = false;
						battleState = BattleState.chase;
					}
					
					if(!drillHit &&  distToPlayer < agent.stoppingDistance ){
						if(Vector3.Dot(transform.forward, (player.position - transform.position).normalized) > 0.9f){
							drillHit = true;
							player.SendMessage("ApplyDamage", SendMessageOptions.DontRequireReceiver);
						}
					}
				}
				break;
			case BattleState.spit:
				if(!stateInfo.IsName("Spit") && anim.IsInTransition(0) && stateInfo.normalizedTime > .9f){
					battleState = BattleState.chase;
				}
				break;
				
			}
			#endregion
			break;
		case MainState.crowding:
			if(!agent.isActiveAndEnabled || !agent.isOnNavMesh){return ;}
			switch (crowdingState) {
			case CrowdState.onStateEnter:
					timeAtStateChange = Time.time;
					crowdingState = CrowdState.chooseDest;
				break;
			case CrowdState.chooseDest:				
				// 80% of the time, the spider picks a new point on the ring around the player;
				// otherwise it heads for the player and faces it.
				if(Random.value < 0.8f)
				{
					agent.stoppingDistance = 1;
					// Flattening and normalising onUnitSphere gives a random horizontal direction.
					// With maxCrowdingDistance at 15, the point lands 12 to 18 units from the
					// player.
					Vector3 dirToGoTo = Random.onUnitSphere;
					dirToGoTo.y = 0;
					dirToGoTo.Normalize();
		            dirToGoTo = dirToGoTo * Random.Range(maxCrowdingDistance -3, maxCrowdingDistance +3);// show  a random distance between player Radius - 3, Raduis +3
		            Vector3 newPosition = player.position + dirToGoTo;
		            SetDestination(newPosition);
		            crowdingState = CrowdState.walkAround;
				}
				else {
					agent.stoppingDistance = 0.5f;
					SetDestination(player.position);
					crowdingState = CrowdState.lookAtPlayer;
				}
				break;
			case CrowdState.walkAround:
				agent.speed = speed;
				// Arrival is only accepted while the path is not stale.
				if(!agent.isPathStale &&  agent.remainingDistance < agent.stoppingDistance){
		            crowdingState = CrowdState.lookAtPlayer;
				}
				// Only IDs below maxAttackers may re-enter battle, and only after five seconds in
				// the crowd.
				if(spiderID < manager.maxAttackers && Time.time > timeAtStateChange + 5){
					mainState = MainState.battle;
					battleState = BattleState.onStateEnter;

				}
				break;
			case CrowdState.lookAtPlayer:
				// Speed is zero to hold position while the destination keeps following the player.
				agent.updateRotation = false;	
				agent.speed = 0;
				SetDestination(player.position);
	            // Once facing within about 11 degrees (dot above 0.98), half the time the spider
	            // picks a new spot; otherwise it spits if visible and farther away than twice its
	            // radius.
	            if(Vector3.Dot(transform.forward, (player.position - transform.position).normalized) > 0.98f){
	            	if(Random.value > 0.5f){
	            		crowdingState = CrowdState.chooseDest;
	            	}
	            	else {
	            		if(IsVisible && distToPlayer > agent.radius *2){
							anim.SetTrigger("attackSpit");
							crowdingState = CrowdState.spit;
	            		}
	            	}
	            }
				break;
			case CrowdState.spit:
				SetDestination(player.position);
				// Goes back to choosing a destination once the Spit state has ended and no
				// transition is running.
				if(!stateInfo.IsName("Spit") && !anim.IsInTransition(0)){
					agent.updateRotation = false;
					crowdingState = CrowdState.chooseDest;
				}
				break;
			}
			break;
		case MainState.digIn:
			// After maxTimeUnderground seconds, with DigIn fully playing, dust appears at digPos
			// and the dig-out starts.
			if(Time.time > timeAtDigIn +  maxTimeUnderground  && stateInfo.IsName("DigIn") && !anim.IsInTransition(0) ){
				Instantiate(particles.dust, digPos, particles.dust.transform.rotation);
				anim.SetTrigger("digOut");
				mainState = MainState.digOut;
			}
			break;
		case MainState.digOut:
			// Battle resumes from onStateEnter once DigOut has finished; the agent and collider
			// come back through PostDigOut.
			if(!stateInfo.IsName("DigOut") &&  !anim.IsInTransition(0) ){
				battleState =  BattleState.onStateEnter;
				mainState = MainState.battle;
			}
			break;
		}
	}
	#endregion
	/// <summary>
	/// With the agent active, root motion either moves the transform directly during spawn
	/// sequences or becomes the agent's velocity, so the animation sets the speed while the agent
	/// keeps the body on the NavMesh. deltaPosition / deltaTime turns each frame's displacement
	/// into units per second. Without an agent, built-in root motion is applied instead.
	/// </summary>
	void OnAnimatorMove ()
	{
		if (agent.isActiveAndEnabled) {
			if (specialAction) {
				this.transform.position = anim.rootPosition;
				this.transform.rotation = anim.rootRotation;
			} else {
				agent.velocity = anim.deltaPosition / Time.deltaTime;
				this.transform.rotation = anim.rootRotation;
			}
		} 
		else if (anim.isActiveAndEnabled) {
			anim.ApplyBuiltinRootMotion ();
		}
	}
	
	/// <summary>
	/// Speed gets the given speed, smoothed over 0.2 s. vSpeed gets the sideways part of the
	/// direction to a look-ahead point, which is half the sum of desired velocity, steering target
	/// and next position; when that point is behind the spider, the value becomes exactly -1 or 1.
	/// Angle is damped so heavily that it stays almost frozen while |vSpeed| exceeds 0.1 or a
	/// transition is running.
	/// </summary>
	public void DoLocomotion (float speed, float angle)
	{
		AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo (0);
		bool inTransition = anim.IsInTransition (0);
		bool idle =(anim.GetFloat (m_VSpeedId) < -0.1f || anim.GetFloat (m_VSpeedId) > 0.1f)?true:false;
		bool isLocomotion = stateInfo.IsName ("Base Layer.Locomotion");
		float angularSpeedDampTime = ((!isLocomotion && !inTransition)?0f:m_AnguarSpeedDampTime);
		float angularSpeedDampTime2 = ((!idle && !inTransition) ?0: 1000000f);

		anim.SetFloat (m_SpeedId, speed, 0.2f, Time.deltaTime);
		Vector3 fowardPos = (agent.desiredVelocity + agent.steeringTarget +agent.nextPosition)/2;

		Debug.DrawLine(transform.position, fowardPos, Color.cyan, 0);
		float x =Vector3.Dot(transform.right,(fowardPos -transform.position).normalized );

		if(Vector3.Dot(transform.forward, (fowardPos -transform.position).normalized) < 0){
			x = Mathf.Sign(x);
		}
		anim.SetFloat (m_VSpeedId, x, angularSpeedDampTime, Time.deltaTime);
		anim.SetFloat (m_DirectionId, angle, angularSpeedDampTime2, Time.deltaTime);

	}
	
	protected void SetDestination (Vector3 dest)
	{
		agent.destination = dest;
		
	}
	/// <summary>
	/// At the destination both values are zero. Otherwise the desired velocity is taken into local
	/// space, and Atan2(x, z) gives the signed heading in degrees: a target straight to the right
	/// gives 90 and one straight behind gives 180.
	/// </summary>
	protected void SetupAgentLocomotion ()
	{
		if (AgentDone ()) {
			DoLocomotion (0f, 0f);
		} else {
			float num = agent.desiredVelocity.magnitude;

			Vector3 vector = Quaternion.Inverse (transform.rotation) * agent.desiredVelocity;
			float num2 = Mathf.Atan2 (vector.x, vector.z) * 180f / 3.14159f;

			DoLocomotion (num, num2);
		}
	}

	/// <summary>
	/// Returns false whenever the agent is off or not on a NavMesh; otherwise true once no path is
	/// pending and the remaining distance is within stopping distance.
	/// </summary>
	protected bool AgentDone ()
	{
		if(agent.isActiveAndEnabled && agent.isOnNavMesh){
			return 	!agent.pathPending && AgentStopping ();
		}
		return false;	
	}
	
	protected bool AgentStopping ()
	{
		return (this.agent.remainingDistance <= this.agent.stoppingDistance);
	}
	#region spider swooping spawn code
	/// <summary>
	/// Immediate spawn: turns on the agent, collider and health bar, then hands control to the
	/// state machine.
	/// </summary>
	void NormalSpawn(){
		agent.enabled = true;
		if(GetComponent<Collider>()) GetComponent<Collider>().enabled = true;
		healthBar.gameObject.SetActive(true);
		specialAction = false;
		isSpawned = true;

	}
	/// <summary>
	/// Lifts the spider, faces it toward the camera on the horizontal plane, waits 0.35 to 0.75 s
	/// and starts the swoop. Each frame it casts down up to 100 units against swoopingLM and sends
	/// swoopEnd once the ground is closer than swoopDownDist; PostSwoop then finishes the spawn.
	/// </summary>
	IEnumerator SwoopDown(){
		specialAction = true;	
		agent.enabled = false;
		transform.position += Vector3.up * swoopingStartHigh;
		transform.LookAt(new Vector3(cam.transform.position.x, transform.position.y, cam.transform.position.z));
		yield return new WaitForSeconds(Random.Range(0.35f, 0.75f));
		anim.SetTrigger("swoopStart");
		RaycastHit hit = new RaycastHit();
		while (true) {
			
			if(Physics.Raycast(rayCastPos.position, Vector3.down, out hit, 100, swoopingLM)){
				Debug.DrawRay(rayCastPos.position,Vector3.down * hit.distance, Color.red, 0);
				if(Vector3.Distance(hit.point, rayCastPos.position) < swoopDownDist){
					anim.SetTrigger("swoopEnd");
				break;
				}
			}
			yield return null;
		}
	}
	public void PostSwoop(){
		agent.enabled = true;
		if(GetComponent<Collider>()) GetComponent<Collider>().enabled = true;
		healthBar.gameObject.SetActive(true);
		specialAction = false;
		isSpawned = true;
	}
	#endregion
	
	#region Walk down a wall code
	/// <summary>
	/// Places the spider at the absolute height swoopingStartHigh and plays WalkDown from its
	/// start, letting root motion carry the body down.
	/// </summary>
	IEnumerator WalkDownAWall(){
		specialAction = true;	
		agent.enabled = false;
		Vector3 walkDownStartPos = transform.position;
		walkDownStartPos.y = swoopingStartHigh;
		transform.position = walkDownStartPos;
		Vector3 currentPos = transform.position;
		GetComponent<Animator>().Play("WalkDown", 0, 0.0f);
		while (true) {
			currentPos = transform.position;	
			// PostWalkDown runs one second after the end trigger.
			if(currentPos.y < walkDownJumpHeight){
				GetComponent<Animator>().SetTrigger("walkDownEnd");
				Invoke("PostWalkDown", 1);
			break;
			}
			yield return null;
		}
	}
	public void PostWalkDown(){
		isSpawned = true;
		specialAction = false;
		agent.enabled = true;
	}
	#endregion

#region wallclimb code
	/// <summary>
	/// Starts the climb clip 5% in; PostWallClimp ends the climb through OnEnableAgent.
	/// </summary>
	public void WallClimb(){
		specialAction = true;	
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		GetComponent<Animator>().Play("SpiderWallClimb", 0 , 0.05f);
	}
	public void PostWallClimp(){
		StartCoroutine("OnEnableAgent");
	}

	/// <summary>
	/// Waits 0.05 s before handing control back to the agent; the closest-edge query only feeds
	/// debug output.
	/// </summary>
	IEnumerator OnEnableAgent(){

		NavMeshHit hit;
		yield return new WaitForSeconds(0.05f);
		specialAction = false;
		NavMesh.FindClosestEdge(transform.position, out hit, 0);
			Debug.Log(hit.distance);
			Debug.DrawLine(transform.position, hit.position, Color.green,10);
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
		isSpawned = true;
	}
	#endregion
#region egg hatch code
	/// <summary>
	/// Starts the clip 5% in and, 0.05 s later, shows the mesh that EggHatchSpawnInit hid.
	/// </summary>
	public IEnumerator EggHatch(){
		specialAction = true;	
		GetComponent<Animator>().Play("EggHatch", 0 , 0.05f);
		yield return new WaitForSeconds(0.05f);
		GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
	}

	public void OnPostEggHatch(){
		
		isSpawned = true;
		specialAction = false;
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
	}

#endregion

#region Dig out code
	/// <summary>
	/// Sinks the spider to Y = digOutStartHight, faces it toward the player and spawns dust at Y 0
	/// (its position plus the negated offset). PostDigOutSpawn ends the spawn two seconds later,
	/// and hits are ignored until then because isHidden stays true.
	/// </summary>
	public void DigOutSpawn(){
		isHidden = true;	
		specialAction = true;	
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
		Vector3 nPos = transform.position;
		nPos.y = digOutStartHight;
		transform.position = nPos;
		if(player){
			transform.LookAt(new Vector3(player.position.x, transform.position.y, player.position.z));
		}

		GetComponent<Animator>().Play("DigOutSpawn");
		Instantiate(particles.dust, transform.position + Vector3.up*digOutStartHight* -1, particles.dust.transform.rotation);
		Invoke("PostDigOutSpawn", 2.0f);
	}
	/// <summary>
	/// Called as the spider starts burrowing; stores the spot so dust can appear there again on the
	/// way out.
	/// </summary>
	public void OnStartDigIn(){
		digPos = transform.position;
		Instantiate(particles.dust, digPos, particles.dust.transform.rotation);
	}
	public void PostDigOutSpawn(){
		isHidden = false;
		isSpawned = true;
		specialAction = false;
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
	}
#endregion
	#region getters and setter
	/// <summary>
	/// Measures to the player, not to the agent's destination. Returns float.MaxValue when there is
	/// no usable agent or the path is stale, which makes SetTarget wait one second.
	/// </summary>
	public float DistToTarget(){
		if(agent == null){
			distToTarget = float.MaxValue;
			return distToTarget;
		}
		if(agent.isActiveAndEnabled && agent.isOnNavMesh && !agent.isPathStale){
			distToTarget =  Vector3.Distance(transform.position, player.position);
			return distToTarget;
		}
		else{
			distToTarget = float.MaxValue;
			return distToTarget;
		}
	}
	/// <summary>
	/// Gives float.MaxValue under the same conditions as DistToTarget, which makes every "within
	/// range" test in the state machine fail.
	/// </summary>
	public float DistToPlayer(){
		if(agent.isActiveAndEnabled && agent.isOnNavMesh && !agent.isPathStale){
			distToPlayer = Vector3.Distance(transform.position, player.position);
			return distToPlayer;
		}
		else{
			distToPlayer = float.MaxValue;
			return distToPlayer;
		}
	}
	public void SetID(int _id){
		spiderID = _id;
	}
	/// <summary>
	/// In battle, this retargets the player and derives the wait from the cached distance as
	/// distToTarget / 10, capped at 1. At 4 units the wait is 0.4 s and the speed is Lerp(0,
	/// 3.91195, 0.4), about 1.56, or about 0.78 for any ID above zero; an agent moving slower than
	/// 0.25 gets a tenth of that. Outside battle the speed is 1.
	/// </summary>
	IEnumerator SetTarget(){

		while(!isDead){
			if(agent.isActiveAndEnabled && agent.isOnNavMesh){
				if(mainState == MainState.battle){
					SetDestination(player.position);
					setTargetYieldTime = distToTarget /10;
					if(setTargetYieldTime > 1){
						setTargetYieldTime = 1;
					}

					speed = Mathf.Lerp(0, 3.91195f, setTargetYieldTime * ((spiderID > 0)? 0.5f: 1));

					if(agent.velocity.magnitude < 0.25f){speed *= 0.1f;}
				}
				else {
					speed=1;
				}
			}
			yield return new WaitForSeconds(setTargetYieldTime);
		}
	}
	
	/// <summary>
	/// Read by the crowding spit check.
	/// </summary>
	public bool IsVisible {
		get {
			return visible;
		}
		set {
			visible = value;
		}
	}
	public bool IsDead {
		get {
			return isDead;
		}
	}
	#endregion
	/// <summary>
	/// Only "disable" and "enable" do anything. Enabling gives the agent the current root-motion
	/// velocity and the body the animator's rotation, as OnAnimatorMove does.
	/// </summary>
	public void ManageAgent(string action){
		if(action == "disable"){agent.enabled = false;}
		else if(action == "enable"){
			agent.enabled = true;
			agent.velocity = anim.deltaPosition / Time.deltaTime;
			this.transform.rotation = anim.rootRotation;
		}
	}
	#region hit and die functions
	/// <summary>
	/// Turns off the Animator, makes every child rigidbody non-kinematic except the one named
	/// Spider_Head, and enables all child colliders.
	/// </summary>
	void EnableRagDoll(){

		GetComponent<Animator>().enabled = false;
		Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody child in rbs) {
			if(child.name != "Spider_Head"){
				child.isKinematic = false;			
			}

		}
		Collider[] cols = GetComponentsInChildren<Collider>();
		foreach(Collider c in cols){
			c.enabled = true;
		}
	}
	/// <summary>
	/// Ignored while dead, hidden or not yet spawned. "explode" kills outright whatever the damage;
	/// otherwise the damage is subtracted and the bar is drawn against a maximum of 100. At health
	/// 30, a 40-point hit takes health to -10, which is then set to 0 and the die path runs.
	/// </summary>
	public void ApplyDamage(int damage, Vector3 dir, string deathType ){
		if(isDead || isHidden || !isSpawned){return ;}
		if(deathType == "explode"){
			isDead = true;
			health = 0;
			particles.goo.Play();
			healthBar.UpdateHealthBar(health, 100);
			GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			GetComponent<Animator>().enabled = false;
			Destroy(GetComponent<Collider>());
			Destroy(GetComponent<Rigidbody>());
			// Swaps in explodedMesh; updateWhenOffscreen keeps the skinned bounds recalculated
			// while the pieces scatter.
			GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh = explodedMesh;
			GetComponentInChildren<SkinnedMeshRenderer>().updateWhenOffscreen = true;
			if(manager){manager.RemoveSpider(this);}
			OnExplode();
		}
		else{
		
			health -= damage;
			drillHit = false;
			particles.goo.Play();
			healthBar.UpdateHealthBar(health, 100);
			if(health <= 0){
				anim.ResetTrigger("attack");
				health = 0;
				GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
				Destroy(GetComponent<Collider>());
				Destroy(GetComponent<Rigidbody>());
				
				mainState = MainState.die;
				isDead = true;
				anim.SetTrigger("die");
				
				SpiderDead();		
				if(aClips.Count > 0 && aClips[0] != null){GetComponent<AudioSource>().PlayOneShot(aClips[0] );}
				if(aClips.Count > 1 && aClips[1] != null){GetComponent<AudioSource>().PlayOneShot(aClips[1] );}
			}
			
			else{
				anim.ResetTrigger("attack");
				// Converts the hit direction to local space so hitX and hitY carry its side and
				// front components.
				dir = transform.InverseTransformDirection(dir);
				anim.SetFloat("hitX", dir.x);
				anim.SetFloat("hitY", dir.z);
				anim.SetTrigger("hit");
				if(aClips.Count > 0 && aClips[0] != null){GetComponent<AudioSource>().PlayOneShot(aClips[0] );}
				hitsBeforeHide ++;
				if(hitsBeforeHide > 2){
					if(Random.value < 0.15f){
						hitsBeforeHide = 0;
						isHidden = true;
					}
					else{
						battleState = BattleState.chase;
					}
				}
				else{
					battleState = BattleState.chase;
				}
			}
		}
	}
	/// <summary>
	/// Destroys the listed joints and frees all child rigidbodies with an explosion of strength 8
	/// and radius 3. Its centre is offset by the same random amount, from -1 to 1, on every axis.
	/// Child colliders are then enabled, the effect is spawned, and the object is removed five
	/// seconds later.
	/// </summary>
	void OnExplode(){

		foreach(Joint j in joints){
			Destroy(j);
		}
		Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody child in rbs) {
			child.isKinematic = false;			
			child.AddExplosionForce(8, transform.position + Vector3.one *Random.Range(-1f, 1f),3, 1.0f, ForceMode.VelocityChange);
		}
		Collider[] cols = GetComponentsInChildren<Collider>();
		foreach(Collider c in cols){
			c.enabled = true;
		}
		Instantiate(particles.explode, transform.position, particles.explode.transform.rotation );
		
		StartCoroutine("DestroyGO");
	}
	#endregion
	/// <summary>
	/// An avoidance priority of 100 is the least important, so other spiders stop steering around
	/// the body.
	/// </summary>
	void SpiderDead(){
		agent.avoidancePriority = 100;
		manager.RemoveSpider(this);
		StartCoroutine("DestroyGO");
	}
	
	/// <summary>
	/// Leaves the body in the scene for five seconds before destroying it.
	/// </summary>
	IEnumerator DestroyGO(){
		yield return new WaitForSeconds(5);
		Destroy(gameObject);
	}

	#region animation events
	/// <summary>
	/// Animation event for the moment of impact: deals damage only if the player is still within
	/// stopping distance and in front.
	/// </summary>
	public void OnAttack(){
		if(distToPlayer < agent.stoppingDistance){
			if(Vector3.Dot(transform.forward, (player.position - transform.position).normalized) > 0.9f){
				player.SendMessage("ApplyDamage", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	public void OnPostAttack(){
		
		battleState = BattleState.chase;
	}

	/// <summary>
	/// Aims the spittle at a point distToPlayer ahead along the spider's facing, not at the
	/// player's position.
	/// </summary>
	public void Spit(){
		
		GameObject goo = (GameObject)Instantiate(spittle, spitPos.position, spitPos.rotation);
		goo.GetComponent<Spittle>().Fly( transform.position +transform.forward * distToPlayer);
	}

	/// <summary>
	/// Ends a dig-out after burrowing: restores the agent and collider and makes the spider
	/// hittable again.
	/// </summary>
	public void PostDigOut(){
		Debug.Log("Post Dig Out");
		agent.enabled = true;
		isHidden = false;
		if(GetComponent<Collider>()) {GetComponent<Collider>().enabled = true;}
	}
	/// <summary>
	/// Hands the body to physics once the die animation ends.
	/// </summary>
	public void OnPostDie(){
		EnableRagDoll();
	}
	#endregion
}
