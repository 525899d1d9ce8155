/*
 * Runs the telekinesis boss fight and its death sequence. Start finds the player and the waypoint
 * children of the BossTarget object, then Reset sets up animation layers and enters Attack. Each
 * frame Update runs UpdateAttack or UpdateRun by state, adds gravity and moves the
 * CharacterController. Attack faces the player, throws a projectile every 1.15 seconds and, when
 * jumpTime runs out, JumpToNewSpot picks the farthest waypoint and switches to Run. Run heads
 * there and goes back to Attack on arrival. The Die coroutine freezes the player, stages the
 * camera and orb, saves progress and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class Boss7FightController : MonoBehaviour
{
    public CharacterController playerCharacterController;
    public GameObject animationPart;
    public CharacterController character;
    
    public Transform mixTransform;
    
    /// <summary>
    /// Per-frame velocity, rebuilt from zero in every Update, added to by the state methods and
    /// turned into a displacement before CharacterController.Move.
    /// </summary>
    public Vector3 movement;
    public float moveSpeed = 7;
    
    public float turnSpeed = 10;
    public float turretTurnSpeed = 5;
    
    public float distToPlayer;
    public Vector3 directionToPlayer;
    
    //PLAYER TO CHASE
    public GameObject targetPlayer;
    public PlayerStats playerStats = null;

    /// <summary>
    /// Only Attack and Run are handled by the switch in Update; any other value leaves the boss
    /// under gravity alone.
    /// </summary>
    public lavaBossState state;
    
    public bool dead = false;

    public float initialY;
    
    public Collider bodyCollider;
    public GameObject rightFistCollider;

    /// <summary>
    /// Filled once in Start with the direct children of the BossTarget object; JumpToNewSpot
    /// chooses among them.
    /// </summary>
    public Array wayPoints;
    
    public int activeWayPoint;
    public Transform teleObjTransform;
    

    public float MinAttackDist = 20.0f;
    
    public float attackCounter = 1;

    public bool fireAttacking = false;

    public float punchDelayCount = 1.0f;
    
    public Vector3 desiredLaserPosition;
    /// <summary>
    /// Starts at 0, so the first Attack frame fires at once; after that it counts down from 1.15
    /// seconds.
    /// </summary>
    public float girderCount = 0;
    /// <summary>
    /// Seconds left in Attack before the next jump; starts at 7 and is later reset to 5 or 6.
    /// </summary>
    public float jumpTime = 7.0f;
    
    public GameObject fireAttack;
    public FireCollider fireAttackCollider;

    public bool movingToNewSpot = false;
    public Vector3 desiredPosition;
    public Vector2 desiredPositionV2;

    public float escapeHeight = 20f;

    public bool firingGirder;

	public float shootForce = 75f;

    // Use this for initialization
    public virtual void Start ()
    {   
		// Must be set before Reset runs, because Reset reads every animation from this child.
		animationPart = transform.gameObject.transform.FindChild("telekinesisman").gameObject;

        initialY = gameObject.transform.position.y;
        
		character = (CharacterController)GetComponent(typeof(CharacterController));
		// A Player-tagged object must exist here, since its CharacterController and PlayerStats
		// are read right away.
		targetPlayer = GameObject.FindGameObjectWithTag("Player");
		playerCharacterController = (CharacterController)targetPlayer.GetComponent(typeof(CharacterController));
		playerStats = targetPlayer.GetComponent(typeof(PlayerStats)) as PlayerStats;

		wayPoints = new Array();
		Transform wayPointParent = (GameObject.FindGameObjectWithTag("BossTarget")).transform;
		foreach(Transform trans in wayPointParent)
		{
			wayPoints.Add(trans);
		}

	    Reset();
    }

    public virtual void Reset()
    {
        animationPart.animation.wrapMode = WrapMode.Loop;

        // Higher layers win: die at 3 overrides everything, the attacks at 0 play over movement at
        // -1, and idle at -2 shows only when nothing else plays.
        animationPart.animation["telekinesis_idle"].layer = -2;
        animationPart.animation["telekinesis_die"].layer = 3;
        animationPart.animation["telekinesis_die"].wrapMode = WrapMode.ClampForever;
        animationPart.animation["telekinesis_move_forward"].layer = -1;
        animationPart.animation["telekinesis_move_backward"].layer = -1;
        animationPart.animation["telekinesis_fling_1_item"].layer = 0;
        animationPart.animation["telekinesis_fling_1_item_alt"].layer = 0;
        animationPart.animation["telekinesis_fling_multiple_items"].layer = 0;
        animationPart.animation["telekinesis_closeup_attack"].wrapMode = WrapMode.Loop;
        animationPart.animation["telekinesis_escape"].layer = 0;
        animationPart.animation["telekinesis_escape"].wrapMode = WrapMode.Loop;
        animationPart.animation["telekinesis_fling_1_item"].wrapMode = WrapMode.Once;
        animationPart.animation["telekinesis_fling_1_item_alt"].wrapMode = WrapMode.Once;
        animationPart.animation["telekinesis_fling_multiple_items"].wrapMode = WrapMode.Once;

        // Mixing the attacks on the ribs bone limits them to the upper body, so throws play over
        // the legs of a move animation.
        mixTransform = gameObject.transform.Find("telekinesisman/telekinesisman/ribs");
        animationPart.animation["telekinesis_fling_1_item"].AddMixingTransform(mixTransform);
        animationPart.animation["telekinesis_fling_1_item_alt"].AddMixingTransform(mixTransform);
        animationPart.animation["telekinesis_fling_multiple_items"].AddMixingTransform(mixTransform);
        animationPart.animation["telekinesis_closeup_attack"].AddMixingTransform(mixTransform);
        
        animationPart.animation.Stop();
        animationPart.animation.Play("telekinesis_idle");

        // The collider on the inner telekinesisman node is kept as the body collider.
        bodyCollider = gameObject.transform.Find("telekinesisman/telekinesisman").gameObject.collider;

        teleObjTransform = gameObject.transform.Find("telekinesisman/OBJECT_NODE3");
        state = lavaBossState.Attack;

		Instantiate(Resources.Load("Boss/Sounds/Boss7Attack"),transform.position, Quaternion.identity);
    }

    public virtual void Update()
    {
        if(dead) return;
        // Once the player is dead the boss only idles; Move is not called, so it stays where it
        // is.
        if(playerStats.dead)
        {
            animationPart.animation.PlayQueued("telekinesis_idle", QueueMode.PlayNow, 
                                               PlayMode.StopAll);
        }
        else
        {
            //CAP HEIGHT
            if(gameObject.transform.position.y < 0)
            {
                gameObject.transform.position = gameObject.transform.position = new Vector3(    transform.position.x,initialY,transform.position.z);
            }
            
            movement = Vector3.zero;
            
            distToPlayer = Vector3.Distance(gameObject.transform.position, targetPlayer.transform.position);
            directionToPlayer = (targetPlayer.transform.position - this.transform.position).normalized;
            
            switch(state)
            {
            case lavaBossState.Attack:
                UpdateAttack();
                break;
            case lavaBossState.Run:
                UpdateRun();
                break;
            }
            
            // Gravity is added after the state methods so it applies in both states; it is not
            // accumulated, so a fall happens at a constant speed. With gravity (0, -9.81, 0) at 60
            // fps, each frame drops about 0.16 units.
            movement += Physics.gravity;
            // Turns the velocity into this frame's displacement.
            movement *= Time.deltaTime;
            character.Move(movement);
        }
    }

    public virtual void UpdateAttack()
    {
        jumpTime -= Time.deltaTime;
        if(jumpTime < 0)
        {
            // The integer overload excludes the maximum, so the next interval is 5 or 6 seconds.
            jumpTime = Random.Range(5,7);
            Instantiate(Resources.Load("Boss/Sounds/Boss7Attack"),transform.position, Quaternion.identity);
            JumpToNewSpot();
        }
        else
        {
            // Turns smoothly toward the player, then drops the vertical part so the boss only yaws
            // and stays upright.
            transform.forward = Vector3.Lerp(transform.forward, directionToPlayer, Time.deltaTime * turnSpeed);
            Vector3 tempV3 = transform.forward;
            tempV3.y = 0;
            transform.forward = tempV3;

            // Inside MinAttackDist the boss backs away at half speed (7 * 0.5 = 3.5 units per
            // second) and plays the close-up attack; farther out it stands and plays the throw.
            if(distToPlayer < MinAttackDist)
            {
                movement -= transform.forward * moveSpeed * 0.5f;
                animationPart.animation.CrossFade("telekinesis_move_backward");
                // Blending the competing clips to weight 0 fades them out, so only the chosen clip
                // stays on its layer.
                animationPart.animation.Blend("telekinesis_move_forward", 0);
                animationPart.animation.Blend("telekinesis_fling_1_item", 0);

                animationPart.animation.CrossFade("telekinesis_closeup_attack");
            }
            else
            {
                animationPart.animation.Blend("telekinesis_closeup_attack", 0);
                animationPart.animation.Blend("telekinesis_move_backward", 0);

                animationPart.animation.CrossFade("telekinesis_fling_1_item");
            }
            girderCount -= Time.deltaTime;
            if(girderCount < 0)
            {
                girderCount = 1.15f;
                FireGirder();
            }
            
        }
    }

    public virtual void JumpToNewSpot()
    {
        // A leftover fire attack is removed immediately so it cannot stay behind while the boss
        // moves.
        if(fireAttack != null)
        {
            Object.DestroyImmediate(fireAttack);
        }
        fireAttacking = false;

        movingToNewSpot = false;
        state = lavaBossState.Run;

        // Keeps the waypoint farthest from the boss. At least one waypoint must be more than zero
        // units away, or farestTransform stays null.
        Transform farestTransform = null;
        float farestValue = 0;
        float dist;
        foreach(Transform trans in wayPoints)
        {
            dist = Vector3.Distance(trans.position,gameObject.transform.position);
            if(dist > farestValue)
            {
                farestValue = dist;
                farestTransform = trans;
            }
        }
        desiredPosition = farestTransform.position;
        desiredPositionV2 = new Vector2(farestTransform.position.x,farestTransform.position.z);
        // Set only once the target is known, so UpdateRun starts heading there on the next frame.
        movingToNewSpot = true;

        animationPart.animation.PlayQueued("telekinesis_escape",QueueMode.PlayNow,PlayMode.StopSameLayer);
    }

    public virtual void UpdateRun()
    {
        if(fireAttack != null)
        {
            Object.DestroyImmediate(fireAttack);
        }

        // The boss keeps facing the player while running, so the move direction and the facing
        // differ.
        transform.forward = Vector3.Lerp(transform.forward, directionToPlayer, Time.deltaTime * turnSpeed);
        Vector3 tempV3 = transform.forward;
        tempV3.y = 0;
        transform.forward = tempV3;
        
        if(movingToNewSpot)
        {
            // Arrival is within 5 units of the target. The boss then plays the escape clip again
            // and returns to Attack, where jumpTime already holds the new 5 or 6 second interval.
            if(Vector3.Distance(transform.position,desiredPosition) < 5)
            {
                movingToNewSpot = false;

                animationPart.animation.PlayQueued("telekinesis_escape",QueueMode.PlayNow,PlayMode.StopSameLayer);
                state = lavaBossState.Attack;
            }
            else
            {
                // Points from the boss to the target, flattened to the ground plane, at six times
                // moveSpeed: 7 * 6 = 42 units per second.
                Vector3 direction = -(transform.position - desiredPosition).normalized;
                direction.y = 0;
                movement += direction * moveSpeed * 6;
            }
        }      
    }

    public virtual void LateUpdate()
    {
        if(dead){
        }
    }
    
    public virtual void FireGirder()
    {
        // The flag blocks FireGirder from starting again while a call is still running.
        if(!firingGirder)
        {
            firingGirder = true;
            
            if(dead) return;
            
            // No throw in Run, and none in the last second before a jump.
            if (state == lavaBossState.Attack && jumpTime > 1.0f)
                Fire();
            
            firingGirder = false;
        }
    }
    
    public virtual void Fire()
    {
		// The projectile spawns 8 units above the boss with its rotation; the spawned object aims
		// and throws on its own.
		GameObject bulletClone = (GameObject)Instantiate(Resources.Load("Powers/BossTelekinesisPower"),transform.position + new Vector3(0f,8f,0f), transform.rotation);
    }

    public virtual IEnumerator Die()
    {
        // Stops a second call, so the death sequence runs only once.
        if(dead)
            yield break;
        
        dead = true;

		Instantiate(Resources.Load("Boss/Sounds/Boss7Die"),transform.position, Quaternion.identity);

        GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");

        // Removes every Effect-tagged object in the scene, not just the ones this boss made.
        GameObject[] fires = GameObject.FindGameObjectsWithTag("Effect");
        foreach(GameObject fire in fires)
        {
            Object.Destroy(fire);
        }

        if(fireAttack != null)
        {
            Object.Destroy(fireAttack);
        }
        animationPart.animation.PlayQueued("telekinesis_die",QueueMode.PlayNow,PlayMode.StopAll);

        

        ((PlayerStats)targetPlayer.GetComponent(typeof(PlayerStats))).noControl = true;
        ((PlayerAttackController)targetPlayer.GetComponent(typeof(PlayerAttackController))).NoAttack();
        ((PlayerControl)targetPlayer.GetComponent(typeof(PlayerControl))).curSpeed = 0;
        targetPlayer.transform.LookAt(gameObject.transform);
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // The free-look camera is swapped for a LookAtObject that frames the boss between its
        // camera_target and camera_location nodes.
        Object.Destroy(mainCamera.GetComponent(typeof(FreeLookCamera)));
        mainCamera.AddComponent(typeof(LookAtObject));
        LookAtObject look = mainCamera.GetComponent(typeof(LookAtObject)) as LookAtObject;
        mainCamera.camera.fieldOfView = 36;
        look.lookAtObject = gameObject.transform.Find("telekinesisman/camera_target").gameObject ;
        look.positionObject = gameObject.transform.Find("telekinesisman/camera_location").gameObject;

        yield return new WaitForSeconds(8f);

        // The orb is parented to the orb_position node and zeroed in local space, so it appears at
        // that node whatever its spawn point was.
        var orb = (GameObject)Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero, gameObject.transform.rotation);
        orb.transform.parent = gameObject.transform.Find("telekinesisman/orb_position");
        orb.transform.position = Vector3.zero;
        orb.transform.localScale = new Vector3(1,1,1);
        orb.transform.localPosition = Vector3.zero;
        targetPlayer.animation.PlayQueued("get_orb",QueueMode.PlayNow);

        yield return new WaitForSeconds(3f);

        // After three seconds the orb is unparented and told to find the player, and the camera
        // follows it.
        orb.transform.parent = null;
        orb.SendMessage("FindPlayer");
        targetPlayer.animation.PlayQueued("victory_pose",QueueMode.PlayNow);

        look.lookAtObject = orb;

        yield return new WaitForSeconds(4f);
        
        // Score and progress are saved before the closing transition, 15 seconds into the
        // sequence.
        ScoreManager.AddScore(ScoreType.boss);
        ScoreManager.SubmitScore();
        PlayerData.UpdateProgress(8);
        PlayerData.UnlockPower(9);

        Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);

        yield return new WaitForSeconds(2f);

        // Two more seconds for the transition, then the next scene loads, 17 seconds after death.
        Application.LoadLevel("Cutscene3");
    }
    
    public virtual void Main()
    { //do not delete this function
        
    }


}
