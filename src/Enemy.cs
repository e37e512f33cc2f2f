/*
 * Runs one enemy as a small state machine. Assigning the status property runs the entry routine
 * for the new state and stores a per-frame delegate that Update invokes. Idle waits a random time
 * and then re-rolls idle or moving. Moving claims a target point through its host field and walks
 * there with the NavMeshAgent. Shooting turns toward the player and, on each cooldown, may attack
 * and roll a difficulty-based hit. ApplyDamage either plays a hit reaction or enters Dead, which
 * pays coins and later may drop an item, deactivates the object and notifies WaveManager. The
 * hostile flag picks cover targets and running speed.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
    public enum Status { MoveToTarget, Shooting, Idle, Dead };
    /// <summary>
    /// Only the status property's setter runs transitions; writing this field directly changes the
    /// reported state without changing behaviour.
    /// </summary>
    public Status _status = Status.Idle;
    public Transform Myself;
    public NavMeshAgent navMeshAgent;
	
	public AudioClip chargeSound;
	public AudioClip deadSound;
	public AudioClip hitSound;
	bool inCover = false;
    public int hp = 100;
    Vector3 velositydamage = new Vector3();
    public Target target = null;
    public AudioClip shootSound;
    static string deadAnimation = "death";
    static string walkAnimation = "walk";
    static string runAnimation = "amble";
    static string hitAnimation = "getHit";
    static string[] idleAnimation = new string[] { "idleEat", "idleLookAround" };
    static string[] attackAnimation = new string[] { "tuskAttackL", "tuskAttackR", "TuskComboAttack", "ambleTuskAttack" };

    static float MAX_IDLE_TIME = 4.0f;
    static float WALK_SPEED = 4.0f;
    static float RUN_SPEED = 8.0f;

    static float SHOOTING_COOL_DOWN = 1.0f;
    static float SHOOTING_CHANCE = 0.7f;
    /// <summary>
    /// Indexed by LevelManager.currentDifficulty, as is DIFFICULTY_REDUCE, so that index must stay
    /// within 0 to 2.
    /// </summary>
    static float[] HIT_RATE = new float[3] { 0.15f, 0.2f, 0.4f };
    private HUDText hudText;
    public  Transform hudPos;

    bool isTargetReached = false;

    /// <summary>
    /// Multiplier on incoming damage per difficulty index; a value above 1 makes hits hurt more.
    /// </summary>
    static float[] DIFFICULTY_REDUCE = new float[] { 1.25f, 1f, 0.6f };

    static float ROTATE_SPEED = 20.0f;
    static float MAX_DAMAGE_DEAL = 40.0f;
    static float CORPSE_DISSAPPEAR_TIME = 3.0f;
    static float ITEM_DROP_RATE = 0.3f;
    /// <summary>
    /// Counts down in UpdateShooting and is refilled to one second after each attack attempt and
    /// after each hit taken.
    /// </summary>
    float gunCoolDown = SHOOTING_COOL_DOWN;

    delegate void AIUpdate();

    /// <summary>
    /// Null means Update does nothing; the Dead state leaves it null, so a dead enemy stops acting.
    /// </summary>
    AIUpdate currentAction = null;
    float idleTime;
    Player player;
    bool hostile;
    float strafeTime;
    bool strafeLeft;
    Vector3 initPos;
    /// <summary>
    /// Set only by Awake, so Reset does nothing if it is called before the component has
    /// initialised.
    /// </summary>
    bool _initialized = false;
	
	void Awake () {
        initPos = transform.position;
        navMeshAgent = GetComponent<NavMeshAgent>();
        navMeshAgent.stoppingDistance = 0.5f;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        _initialized = true;
	}
	
	public void Reset () {
        if (!_initialized) return;

        transform.position = initPos;
        gameObject.SetActive(true);
        hp = 100;
        inCover = false;
        navMeshAgent.enabled = true;

        if (hudText)
        {
            hudText.hpBar.sliderValue= 1f;
        }

        // The integer overload of Random.Range excludes the maximum, so the yaw is a whole number
        // from 0 to 179 degrees.
        transform.rotation = Quaternion.Euler(0.0f, Random.Range(0, 180), 0.0f);
	}
	
	void Start () {
        // 80 percent of enemies start idle and 20 percent start walking to a target.
        if (Random.value < 0.8f)
        {
            status = Status.Idle;
        }
        else
        {
            status = Status.MoveToTarget;
        }
	}

    public Status status
    {
        set
        {
            _status = value;


            // Cleared before the switch so that Dead, which assigns no delegate, leaves the enemy
            // with no per-frame update.
            currentAction = null;

            switch (value)
            {
                case Status.Idle:
                    DoIdle();
                    currentAction = UpdateIdle;
                    break;
                case Status.MoveToTarget:
                    DoMoving();
                    currentAction = UpdateMoving;
                    break;
                case Status.Shooting:
                    DoShooting();
                    currentAction = UpdateShooting;
                    break;
                case Status.Dead:
                    DoDead();
                    break;
            }
        }

        get
        {
            return _status;
        }
    }
	public void ApplyDamage(int damage, Vector3 velosity)
	{
        
		// Hits on a dead enemy are ignored, so DoDead and its coin reward run only once.
		if (hp <= 0)
            return;

        // Tested before difficulty scaling, so only a raw damage value of exactly 100 shows the
        // label.
        if (damage == 100)
        {
            hudText.Add("Head shot", Color.red, 0);
        }

        // Truncates toward zero: 50 damage becomes 30 at index 2 and 62 at index 0, because 62.5
        // is cut to 62.
        damage = (int)(damage * DIFFICULTY_REDUCE[LevelManager.currentDifficulty]);
		
		hp -= damage;
        velositydamage = velosity;
		if (hitSound)
			AudioSource.PlayClipAtPoint (hitSound, transform.position);
		
		if (hp <= 0)
        {
            status = Status.Dead;
        }
        else
        {
            DoHit(damage);
        }
	}
	
	void Update () 
    {
		if (currentAction != null)
        {
            currentAction();
        }
	}


    void UpdateIdle()
    {
        // Re-entering Idle reruns DoIdle, which picks a fresh animation and a fresh wait, so the
        // enemy alternates at random.
        idleTime -= Time.deltaTime;

        if (idleTime < 0)
        {
            if (Random.value < 0.5f)
            {
                status = Status.Idle;
            }
            else
            {
                status = Status.MoveToTarget;
            }
        }
    }

    void UpdateMoving()
    {
		// Happens when DoMoving found no free target; the enemy then stands and attacks even when
		// not hostile.
		if (target==null) 
		{
			status = Status.Shooting;
            return;
		}
        // check near target

        if (Vector3.Distance(transform.position, target.transform.position) < 1.0f)
        {
			Debug.Log (gameObject + " reached target");
            // The arrival radius of 1.0 is twice the agent's stoppingDistance of 0.5 set in Awake,
            // so the agent's stopping point counts as arrived.
            isTargetReached = true;

			if (target.isCover) {
				inCover = true;
			}
            status = hostile ? Status.Shooting : Status.Idle;

        }
    }

    void UpdateShooting()
    {
        gunCoolDown -= Time.deltaTime;

        // Zeroing y keeps the turn about the vertical axis, so the enemy never tilts toward a
        // player above or below it.
        Vector3 toPlayer = player.transform.position - transform.position;
        toPlayer.y = 0.0f;

        // Turns at most 20 radians per second toward the player; at 60 frames per second that is
        // about 0.33 radians per frame.
        Vector3 lookAt = Vector3.RotateTowards(
            transform.forward,
            toPlayer,
            Time.deltaTime * ROTATE_SPEED,
            0.0f
            );

        transform.rotation = Quaternion.LookRotation(lookAt);

        if (gunCoolDown < 0)
        {
            // With the integer overload, Range(0, 4) returns 0 to 3, so any of the four attacks
            // can be chosen.
            string attack = attackAnimation[Random.Range(0, 4)];
            gunCoolDown = SHOOTING_COOL_DOWN;

            // animate it;
            if (Random.value < SHOOTING_CHANCE)
            {
                Myself.animation.CrossFade(attack, 0.5f);

                if (shootSound)
                    AudioSource.PlayClipAtPoint(shootSound, transform.position);

                // Each cooldown attacks with chance 0.7 and then hits with the difficulty rate,
                // giving 0.7 × 0.4 = 0.28 per second at index 2. A hit deals CeilToInt(value ×
                // 40), which is 0 to 40.
                if (Random.value < HIT_RATE[LevelManager.currentDifficulty])
                {
                    // hit!
                    player.DoDamage(Mathf.CeilToInt(Random.value * MAX_DAMAGE_DEAL));
                }
            }
        }
    }

    void DoIdle()
    {
        if (rigidbody)
        {
            rigidbody.velocity = Vector3.zero;
        }

        if (navMeshAgent)
        {
            navMeshAgent.Stop();
        }

        Myself.animation.CrossFade(idleAnimation[Random.Range(0, 2)], 0.3f);
        // The wait is between 1 and 5 seconds.
        idleTime = Random.value * MAX_IDLE_TIME + 1.0f;
    }

    void DoMoving()
    {
        navMeshAgent.enabled = true;


        Target t;
        // Calm enemies accept any free target, while hostile ones ask only for cover targets.
        if (!hostile)
        {
            t = LevelManager.instance.currentArea.targetManager.GetAvailableTarget();
        }
        else
        {
            t = LevelManager.instance.currentArea.targetManager.GetAvailableCoverTarget();
        }

        // Releases the claim on the old target so that it can be handed to another enemy.
        if (target)
        {
            target.host = null;
        }

        target = t;


        // With no free target, target stays null and UpdateMoving switches to Shooting on the next
        // frame.
        if (!t)
        {
            return;
        }

        target.host = gameObject;

        navMeshAgent.SetDestination(target.transform.position);


        //walk
        Myself.animation.CrossFade(hostile ? runAnimation : walkAnimation );
		navMeshAgent.speed = hostile ? RUN_SPEED : WALK_SPEED;
		Myself.animation[runAnimation].speed = 1.5f;
    }

    void DoShooting()
    {
        if (rigidbody)
        {
            rigidbody.velocity = Vector3.zero;
        }
        Myself.animation.CrossFade(attackAnimation[Random.Range(0, 4)]);
        navMeshAgent.Stop();
    }

    void DoHit(int damage)
    {
        Myself.animation.CrossFade(hitAnimation, 0.5f);
        // When hit while moving, the run animation is queued after the hit reaction so that the
        // walk resumes visually.
        if (status == Status.MoveToTarget)
        {
            Myself.animation.CrossFadeQueued(runAnimation,0.5f);
            Myself.animation[runAnimation].speed = 1.5f; 
        }
        // Taking a hit pushes the next attack back by a full cooldown.
        gunCoolDown = SHOOTING_COOL_DOWN;

        // HP is mapped to a 0 to 1 bar fraction, so 40 hp shows 0.4.
        hudText.ShowHP(hp * 0.01f);
    }

    void DoDead()
    {
        navMeshAgent.Stop();
        // Pays 0 to 99 coins, since the integer Range excludes 100.
        int killMoney = Random.Range(0, 100);
        hudText.Add("$"+killMoney, Color.yellow, 0);
        hudText.hpBar.gameObject.SetActive(false);
        Player.instance.AddCoins(killMoney);

        Myself.animation.CrossFade(deadAnimation);
        AudioSource.PlayClipAtPoint(deadSound, transform.position);

        StartCoroutine(HideLater());
        StartCoroutine(PlayHitSound());
    }

    IEnumerator PlayHitSound()
    {
        yield return new WaitForSeconds(2.67f);
    }
	IEnumerator HideLater()
	{
        yield return new WaitForSeconds(CORPSE_DISSAPPEAR_TIME);

        float multiplier = 1.0f;
        // The drop chance rises as the player weakens: 0.3 at 70 hp or more, 0.45 below 70 and 0.6
        // below 40.
        if (Player.instance.hp < 40)
        {
            multiplier = 2.0f;
        }
        else if (Player.instance.hp < 70) {

            multiplier = 1.5f;
        }

        if (Random.value < ITEM_DROP_RATE * multiplier)
        {
            Item item = ItemManager.instance.SpawnProp(transform.position);
            // Passes the enemy's HUD text on, so the item's pickup message appears on this enemy's
            // display.
            if (item) item.hudText = hudText;
        }

		// Deactivation triggers OnDisable, which hides the HP bar before the wave manager is told.
		gameObject.SetActive(false);
        WaveManager.instance.UpdateWave();
	}
    //Set the enemy to run to a cover spot
    public void ActHostile()
    {
        hostile = true;
        // Each enemy's first attack comes after a random delay of up to one second, instead of all
        // enemies attacking on the same frame.
        gunCoolDown = Random.value * SHOOTING_COOL_DOWN;


        if (target)
        {
            target.host = null;
        }
        // Dropping the current target makes DoMoving fetch a cover target for the charge.
        target = null;
        
        
        navMeshAgent.Stop();
		
		status = Status.MoveToTarget;
		
		AudioSource.PlayClipAtPoint(chargeSound,transform.position);
    }

    //Stop doing things from hostile actions
    public void StopHostile()
    {
        hostile = false;

        // Uses the same 80/20 split as Start.
        if (Random.value < 0.8f)
        {
            status = Status.Idle;
        }
        else
        {
            status = Status.MoveToTarget;
        }
    }

    public void SetHUDText(HUDText h)
    {
        this.hudText = h;
    }

    void OnDisable()
    {
        // Runs whenever the enemy is deactivated, both at death and at any other disable, and
        // keeps the bar from lingering.
        if (hudText.hpBar)
        {
            hudText.hpBar.gameObject.SetActive(false);
        }
    }

}
