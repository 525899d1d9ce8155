/*
 * Runs the stretch boss's fight each frame. Start caches the player, the child animation object
 * and the waypoints under the "BossTarget" object, then Reset sets up animation layers and mixing
 * bones and enters Attack. Update dispatches on state, gathers a per-frame velocity in movement,
 * adds gravity and passes the result to the CharacterController. In Attack the boss closes in on
 * or backs away from the player and punches once a second, while a countdown starts JumpToNewSpot,
 * which switches to Run, hides, teleports to the farthest waypoint and returns to Attack. Die
 * plays the defeat sequence, awards the orb and loads the level select.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Boss5FightController : MonoBehaviour
 {
	public CharacterController playerCharacterController;
	
	public GameObject animationPart;
	
	public CharacterController character;
	
	public Transform mixTransform;
	
	public Transform legLTransform;
	
	public Transform legRTransform;
	
	/// <summary>
	/// Velocity for the current frame, rebuilt from zero in each Update and scaled by deltaTime
	/// into a displacement just before the move.
	/// </summary>
	public Vector3 movement = new Vector3();
	
	public float moveSpeed = 10;
	
	public float turnSpeed = 10;
	
	public float distToPlayer;
	
	public Vector3 directionToPlayer = new Vector3();
	
	public GameObject targetPlayer;
	
	public PlayerStats playerStats;
	
	/// <summary>
	/// Attack runs UpdateAttack; Run is set only while JumpToNewSpot is hiding and relocating the
	/// boss, and UpdateRun does nothing, so the boss only falls under gravity then.
	/// </summary>
	public stretchBossState state;
	
	public bool dead;
	
	public float initialY;
	
	public GameObject leftFistCollider;
	
	public GameObject rightFistCollider;
	
	/// <summary>
	/// Holds the direct children of the object tagged "BossTarget", gathered in Start.
	/// </summary>
	public UnityScript.Lang.Array wayPoints = new UnityScript.Lang.Array();
	
	public int activeWayPoint = 0;
	
	/// <summary>
	/// Inside this distance the boss approaches and punches; beyond it, it only runs toward the
	/// player.
	/// </summary>
	public float MinAttackDist = 50;
	
	/// <summary>
	/// Inside this distance the boss backs away instead of advancing.
	/// </summary>
	public float maxCloseDist = 10;
	
	public float attackCounter = 0;
	
	public bool punching = false;
	
	/// <summary>
	/// Seconds until the next punch; it only counts down while the player is in range and no punch
	/// is flagged.
	/// </summary>
	public float punchDelayCount = 1;
	
	public Vector3 desiredLaserPosition = new Vector3();
	
	/// <summary>
	/// Seconds until the next relocation: the first comes after 15 seconds, later ones after 10 to
	/// 14 seconds.
	/// </summary>
	public float jumpTime = 15;
	
	public float forwardLeanY = -0.1f;
	
    public virtual void Start()
    {
        animationPart = gameObject.transform.FindChild("bossstretch").gameObject;
        initialY = gameObject.transform.position.y;
        character = (CharacterController)GetComponent(typeof(CharacterController));
        targetPlayer = GameObject.FindGameObjectWithTag("Player");
        playerCharacterController = (CharacterController)targetPlayer.GetComponent(typeof(CharacterController));
        playerStats = (PlayerStats)targetPlayer.GetComponent(typeof(PlayerStats));
        wayPoints = new UnityScript.Lang.Array();
        // Iterating a Transform visits only its direct children, not deeper descendants.
        foreach (Transform wp in GameObject.FindGameObjectWithTag("BossTarget").transform)
        {
            wayPoints.Add(wp);
        }

        Reset();
    }

    public virtual void Reset()
    {
        animationPart.animation.wrapMode = WrapMode.Loop;

        // setup animations
        animationPart.animation["stretch_idle"].layer = -2;
        // The die clip sits on the highest layer used here, so it overrides every other clip, and
        // ClampForever holds its last frame after it ends.
        animationPart.animation["stretch_die"].layer = 3;
        animationPart.animation["stretch_die"].wrapMode = WrapMode.ClampForever;
        animationPart.animation["stretch_run_forward"].layer = -1;
        animationPart.animation["stretch_back_up"].layer = -1;
        // Attacks and hiding share layer 0 above the movement clips on layer -1, and idle on -2 is
        // the fallback under both.
        animationPart.animation["stretch_attack_straight"].layer = 0;
        animationPart.animation["stretch_attack_sweep"].layer = 0;
        animationPart.animation["stretch_attack_overhead"].layer = 0;
        animationPart.animation["stretch_hide"].layer = 0;
        animationPart.animation["stretch_stop_hiding"].layer = 0;
        animationPart.animation["stretch_stop_hiding"].wrapMode = WrapMode.Once;

        // create mix transforms
        legLTransform = gameObject.transform.Find("bossstretch/stretchman/leg_r2");
        legRTransform = gameObject.transform.Find("bossstretch/stretchman/leg_l2");

        mixTransform = gameObject.transform.Find("bossstretch/stretchman/ribs");

        // Mixing on the ribs limits each attack clip to that bone and its children, so the legs
        // can keep playing the run or back-up clip underneath.
        animationPart.animation["stretch_attack_straight"].AddMixingTransform(mixTransform);
        animationPart.animation["stretch_attack_sweep"].AddMixingTransform(mixTransform);
        animationPart.animation["stretch_attack_overhead"].AddMixingTransform(mixTransform);

        animationPart.animation.Stop();
        animationPart.animation.Play("stretch_idle");

        leftFistCollider = gameObject.transform.Find("bossstretch/stretchman/ribs/chest/arm_l1/arm_l2/arm_l3/arm_l4/hand_l").gameObject;
        rightFistCollider = gameObject.transform.Find("bossstretch/stretchman/ribs/chest/arm_r1/arm_r2/arm_r3/arm_r4/hand_r").gameObject;

        // The movement clips are limited to the two leg bones, which is what lets a punch and a
        // step play together.
        animationPart.animation["stretch_run_forward"].AddMixingTransform(legLTransform);
        animationPart.animation["stretch_run_forward"].AddMixingTransform(legRTransform);
        animationPart.animation["stretch_back_up"].AddMixingTransform(legLTransform);
        animationPart.animation["stretch_back_up"].AddMixingTransform(legRTransform);

        Instantiate(Resources.Load("Boss/Sounds/Boss5Attack"), transform.position, Quaternion.identity);

        state = stretchBossState.Attack;
    }

    public virtual void Update()
    {
        if (dead)
            return;

        // Once the player is dead the boss only idles and no movement or gravity is applied.
        if (playerStats.dead)
        {
            // we're dead, just stop!
            animationPart.animation.Play("stretch_idle", PlayMode.StopAll);
        }
        else
        {
            // make sure we don't slide off into the distance...
            if (gameObject.transform.position.y < 0)
            {
                // Falling below zero height snaps the boss back to the height it had in Start.
                var position = gameObject.transform.position;
                position.y = initialY;
                gameObject.transform.position = position;
            }

            // setup some basic variables
            movement = new Vector3();
            distToPlayer = Vector3.Distance(gameObject.transform.position,
                    targetPlayer.transform.position);
            // Direction and distance are computed once per frame and shared by UpdateAttack.
            directionToPlayer = (targetPlayer.transform.position - transform.position).normalized;

            // run the right update mechanism...
            switch (state)
            {
            case stretchBossState.Attack:
                UpdateAttack();
                break;
            case stretchBossState.Run:
                UpdateRun();
                break;
            }

            // basic gravity...
            movement += Physics.gravity;
            // Gravity is added as a velocity rather than accumulated, so with the default gravity
            // the boss falls at a steady 9.81 units per second; e.g. at 60 fps, a moveSpeed of 10
            // moves it about 0.17 units per frame.
            movement *= Time.deltaTime;
            character.Move(movement);
        }
    }

    public virtual void UpdateAttack()
    {
        // time until we move to another spot...
        jumpTime -= Time.deltaTime;
        if (jumpTime < 0)
        {
            // Integer Random.Range excludes its upper bound, so the next wait is a whole number
            // from 10 to 14 seconds.
            jumpTime = Random.Range(10, 15);
            Instantiate(Resources.Load("Boss/Sounds/Boss5Attack"), transform.position, Quaternion.identity);
            StartCoroutine(JumpToNewSpot());
        }

        if (distToPlayer < MinAttackDist)
        {
            if (!punching)
            {
                // first face the player...
                punchDelayCount -= Time.deltaTime;
                // Lerp turns a fraction of the remaining angle each frame; at 60 fps with
                // turnSpeed 10 that is about a sixth.
                transform.forward = Vector3.Lerp(transform.forward, directionToPlayer,
                        Time.deltaTime * turnSpeed);
                // now point our forward up so we're leaning a bit...
                var leanForward = transform.forward;
                // Forcing y to a small negative value after the turn tilts the facing slightly
                // downward, and this tilt also goes into the movement below.
                leanForward.y = forwardLeanY;
                transform.forward = leanForward;
                // now walk towards the target...
                if (distToPlayer > maxCloseDist)
                {
                    movement += transform.forward * moveSpeed;
                    animationPart.animation.CrossFade("stretch_run_forward");
                }
                else
                {
                    // move backwards slightly
                    animationPart.animation.CrossFade("stretch_back_up");
                    // let's try moving away more after the punch as well...
                    jumpTime -= Time.deltaTime*3;
                    // Alongside the normal countdown, this drains jumpTime four times as fast, so
                    // a boss kept too close relocates sooner.
                    movement -= transform.forward * moveSpeed;
                }

                if (punchDelayCount < .0f)
                {
                    Punch();
                    // The delay restarts at one second, so in range the boss punches roughly once
                    // a second.
                    punchDelayCount = 1f;
                }
            }
            else
            {
                // we are punching, no movement should occur...
                animationPart.animation.Blend("stretch_run_forward", 0);
                // Zero weight silences the movement clips without stopping them.
                animationPart.animation.Blend("stretch_back_up", 0);
            }
        }
        else
        {
            // need to run towards the player...
            if (!punching)
            {
                // first face the player...
                transform.forward = Vector3.Lerp(transform.forward, directionToPlayer,
                        Time.deltaTime * turnSpeed);
                // now walk towards the target...
                movement += transform.forward * moveSpeed;
                animationPart.animation.CrossFade("stretch_run_forward");
                // and start looking forward...
                var levelForward = transform.forward;
                // Flattening y undoes any lean from close range while the boss runs.
                levelForward.y = 0;
                transform.forward = levelForward;
            } // if not punching, we can just chug towards the player...
        }
    }

    public virtual IEnumerator JumpToNewSpot()
    {
        state = stretchBossState.Run;
        // Starting from zero, the loop keeps the waypoint with the greatest distance from the
        // boss; on a tie the first one found wins.
        Transform farthestWayPoint = null;
        float maxDist = 0;
        float dist = 0;
        foreach (Transform wp in wayPoints)
        {
            dist = Vector3.Distance(wp.position, gameObject.transform.position);
            if (dist > maxDist)
            {
                maxDist = dist;
                farthestWayPoint = wp;
            }
        }
        Debug.Log("SideStepLeft");
        animationPart.animation.PlayQueued("stretch_hide", QueueMode.PlayNow, PlayMode.StopAll);
        yield return new WaitForSeconds(animationPart.animation["stretch_hide"].length);
        // Die may have run during the wait, so the coroutine stops instead of moving a dead boss.
        if (dead)
            yield break;

        // move to new position
        gameObject.transform.position = farthestWayPoint.position;
        // come out!
        animationPart.animation.PlayQueued("stretch_stop_hiding", QueueMode.PlayNow, PlayMode.StopAll);
        // stop_hiding was set to play once in Reset, and the wait matches its length before
        // attacks resume.
        yield return new WaitForSeconds(animationPart.animation["stretch_stop_hiding"].length);
        if (dead)
            yield break;

        state = stretchBossState.Attack;
    }

    public virtual void UpdateRun()
    {
    }

    public virtual void LateUpdate()
    {
        if (dead)
        {
            // when dead, don't let us look
            // at the player...
        }
    }

    public virtual void Punch()
    {
        // lets do a random punch...
        var punchRoll = Random.Range(0, 3);

        // Integer Random.Range(0, 3) returns 0, 1 or 2, each selecting one attack.
        switch (punchRoll)
        {
            case 0:
                // StopSameLayer only halts other layer-0 clips, so the leg clips on layer -1 keep
                // running.
                animationPart.animation.PlayQueued("stretch_attack_straight", QueueMode.PlayNow, PlayMode.StopSameLayer);
                break;
            case 1:
                animationPart.animation.PlayQueued("stretch_attack_sweep", QueueMode.PlayNow, PlayMode.StopSameLayer);
                break;
            case 2:
                animationPart.animation.PlayQueued("stretch_attack_overhead", QueueMode.PlayNow, PlayMode.StopSameLayer);
                break;
        }
    }

    public virtual IEnumerator Die()
    {
        if (dead)
            yield break;

        // Setting dead first stops Update and any relocation coroutine still waiting.
        dead = true;
        Instantiate(Resources.Load("Boss/Sounds/Boss5Die"), transform.position, Quaternion.identity);
        // The level manager's controls are hidden and the player is frozen, disarmed and turned to
        // face the boss.
        GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");
        animationPart.animation.PlayQueued("stretch_die", QueueMode.PlayNow, PlayMode.StopAll);

        ((PlayerStats)targetPlayer.GetComponent(typeof(PlayerStats))).noControl = true;
        ((PlayerAttackController)targetPlayer.GetComponent(typeof(PlayerAttackController))).NoAttack();
        ((PlayerControl)targetPlayer.GetComponent(typeof(PlayerControl))).curSpeed = 0;
        targetPlayer.transform.LookAt(gameObject.transform);

        var mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // The free-look camera is replaced by a LookAtObject aimed at the boss's camera target
        // from its camera position.
        Destroy(mainCamera.GetComponent(typeof(FreeLookCamera)));
        mainCamera.AddComponent(typeof(LookAtObject));

        var look = mainCamera.GetComponent(typeof(LookAtObject)) as LookAtObject;
        
        mainCamera.camera.fieldOfView = 36;
        look.lookAtObject = gameObject.transform.Find("bossstretch/camera_target").gameObject;
        look.positionObject = gameObject.transform.Find("bossstretch/camera_position").gameObject;

        // From here the sequence takes about 17 seconds: 8 before the orb, 3 while the player
        // plays get_orb, 4 for the victory pose, and 2 for the loading screen.
        yield return new WaitForSeconds(8);

        // create the power orb thing...
        var orb = (GameObject)Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero,
                gameObject.transform.rotation);
        orb.transform.parent = gameObject.transform.Find("bossstretch/orb_position");
        orb.transform.position = Vector3.zero;
        orb.transform.localScale = new Vector3(1, 1, 1);
        // The orb is parented to the boss's orb position and zeroed in local space so it appears
        // exactly there at unit scale.
        orb.transform.localPosition = Vector3.zero;

        targetPlayer.animation.PlayQueued("get_orb", QueueMode.PlayNow);
        yield return new WaitForSeconds(3);

        // unparent the orb and fire it at the player...
        orb.transform.parent = null;
        // Once unparented, the orb is told to find the player and the camera follows it.
        orb.SendMessage("FindPlayer");
        targetPlayer.animation.PlayQueued("victory_pose", QueueMode.PlayNow);
        look.lookAtObject = orb;

        yield return new WaitForSeconds(4);

        // when we are dead, load the level select menu...
        ScoreManager.AddScore(ScoreType.boss);
        ScoreManager.SubmitScore();
        PlayerData.UpdateProgress(6);
        PlayerData.UnlockPower(7); // the power activator...
        Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(.5f, .5f, 1), Quaternion.identity);
        yield return new WaitForSeconds(2);
        // Scores are submitted and progress saved before the level select loads.
        Application.LoadLevel("LevelSelect");
    }

    public virtual void Main()
    {
    }
}
