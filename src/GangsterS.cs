/*
 * Runs one enemy gangster: picks its gun and difficulty-scaled stats, chooses and plays an
 * animation for its state, turns toward the player and shoots, and takes damage until death. Start
 * randomizes the gun, hides the other weapon model and derives defense, attack force and hit
 * chance from the selected level. Each gameplay frame, Update calls DoPlay to pick and play the
 * animation, then DoNavMeshAgent to run per-state timers and shooting, then DoAI, which moves idle
 * gangsters into combat while the shared crossfire flag is set. Static counters shared by every
 * instance cap how many gangsters fight at once; Killed releases a slot, pays rewards and ends the
 * game or starts a new wave once no gangster-tagged object remains.
 */
using UnityEngine;
using System;

public class GangsterS : MonoBehaviour
{
	/// <summary>
	/// Top-level state. DoPlay and DoNavMeshAgent switch on it, and each value has its own sub-enum
	/// field below holding the chosen pose.
	/// </summary>
	public enum GangsterStateS
	{
		Idle,
		ReadyFight,		//完全没行动
		Fighting,		//正在战斗
		Hide,		
		Die,
		Reload,
		FindingPlayer,  //找不到Player以后的状态
	}

	/// <summary>
	/// DoPlay casts integer ranges into this enum, so reordering values changes which pose is
	/// picked. For a shotgun, Range(2,4) yields 2 or 3, which is Idle_Stand1 or
	/// Idle_Stand2_ShotGun.
	/// </summary>
	public enum IDLE
	{
		None,
		Walk_Free,
		Idle_Stand1,
		Idle_Stand2_ShotGun,
		Idle_Stand12,
		Walk_Free2,

		Walk_Free_AK47,
        RUN_AK47,
        RUN_ShotGun
	}

	/// <summary>
	/// DoPlay picks 1..3 for the AK47 and 4..6 for the shotgun, so each gun's three poses must stay
	/// contiguous and in this order.
	/// </summary>
	public enum READYFIGHT
	{
		None,
		Idle_Crouch_AK47,
		Idle_Stand_AK47,
		Hide_Stand_Idle_AK47,
		
		Idle_Crouch_ShotGun,
		Idle_Stand_ShotGun,
		Hide_Stand_Idle_ShotGun,
	}
	
	/// <summary>
	/// The explicit values 6, 11, 16 and 21 start each weapon-and-aim group with Walk followed by
	/// Run. Range(Walk, Run + 1) then returns one of those two; for example Range(6, 8) gives
	/// Walk_ShootFront_AK47 or Run_ShootFront_AK47.
	/// </summary>
	public enum FIGHTING
	{
		None,
		Walk_ShootFront_AK47 = 6,
		Run_ShootFront_AK47,
		Stand_ShootFront_AK47,
		Crouch_ShootFront_AK47,
		
		Walk_ShootFront_ShotGun = 11,
		Run_ShootFront_ShotGun,
		Stand_ShootFront_ShotGun,
		Crouch_ShootFront_ShotGun,
		
		Walk_ShootUp_Ak47 = 16,
		Run_ShootUp_AK47,
		Stand_ShootUp_AK47,
		Crouch_ShootUp_Ak47,
		
		Walk_ShootUp_ShotGun = 21,
		Run_ShootUp_ShotGun,
		Stand_StootUp_ShotGun,
		Crouch_ShootUp_ShotGun,
        RUN_AK47,
        RUN_ShotGun,
        RUN_AK472,
        RUN_ShotGun2
	}
	
	/// <summary>
	/// DoPlay draws 1..6 into this enum, so every value after None is a possible death pose.
	/// </summary>
	public enum DIE
	{
		None,
		Die_Crouch_AK47,
		Die_Crouch_ShotGun,
		Die_FrontDown,
		Die_BackDown,
		Die_LeftDown,
		Die_RightDown,
	}
	
	public enum HIDE
	{
		None,
		Hide_Stand_Walk_ShotGun,
		Hide_Stand_Walk_AK47,
        RUN_AK47,
        RUN_ShotGun
	}

	public enum FINDINGPLAYER
	{
		None,
		Hide_Stand_Walk_AK47,
		Hide_Stand_Walk_ShotGun,
        RUN_AK47,
        RUN_ShotGun
	}

	/// <summary>
	/// Derived each Reload frame from the posture of the current fighting pose.
	/// </summary>
	private enum RELOAD
	{
		None,
		Run_Reload_AK47,
		Stand_Reload_AK47,
		Crouch_Reload_AK47,
		Run_Reload_ShotGun,
		Stand_Reload_ShotGun,
		Crouch_Reload_ShotGun,
	}
	
	/// <summary>
	/// Start casts Range(0,2) into this enum, so its two values must stay 0 and 1.
	/// </summary>
	public enum GunType
	{
		AK47,
		ShotGun
	}

	
	/// <summary>
	/// Static, so one flag is shared by every gangster. The first ApplyDamage on any of them sets
	/// it to CrossFire, and DoAI only acts while it holds that value.
	/// </summary>
	public static CrossFireState crossFireState = CrossFireState.None;
	/// <summary>
	/// Overwritten by the random pick in Start.
	/// </summary>
	private GunType gunType = GunType.ShotGun;
	
	private CharacterController cc;
	public GameObject fireEffect;
	public Transform ak47ShootPos;
	public Transform shotGunShootPos;
	private ParticleSystem fireEffectParticleSystem;
	private Transform shootPos;
	
	/// <summary>
	/// Health out of 100. Killed subtracts damage from it, and the enemy health bar shows gBlood *
	/// 0.01 as a 0..1 fraction.
	/// </summary>
	private float gBlood = 100;
	//敌人的防御系数
	private float defense = 1;
	//攻击力
	private float attackforce = 5;
	//击中玩家概率
	private float hitPlayRandom = 0.5f;
	
	/// <summary>
	/// Set by DoAI, ApplyDamage, ShootGun, FindPlayer, DoHide, ReloadComplete and Killed, and read
	/// every frame by DoPlay and DoNavMeshAgent.
	/// </summary>
	public GangsterStateS 	gState;
	
	public IDLE gIdle;
	public READYFIGHT gReadyFight;
	public FIGHTING gFighting;
	private DIE gDie;
	public HIDE gHide;
	private RELOAD gReload;
	public FINDINGPLAYER gFindingPlayer;
	
	public GameObject ak47Obj;
	public GameObject shotGunObj;
	
	public GameObject bfObj;
	
	private NavMeshAgent man;
	private Transform moveTarget;
	private Transform hideTarget;
	
	//击杀后的奖励
	private int rewardCoins;
	
	private static GameObject playerObj;
	
	/// <summary>
	/// Length of the current timed phase in seconds. It is re-drawn whenever starTime restarts.
	/// </summary>
	private float TIMELONG = 10.5f;
	
	/// <summary>
	/// Zero means no timer is running. The Idle, Fighting and FindingPlayer timers all share this
	/// one field, so a timer still running when the state changes carries into the new state.
	/// </summary>
	private float starTime = 0;
	
	//给战斗状态计数
	public static int fightingGCount = 1;
	
	/// <summary>
	/// Static count of gangsters that currently hold a fighting slot. DoAI and ApplyDamage raise
	/// it, Killed lowers it, and ResetGangster zeroes it.
	/// </summary>
	private static int hasFightingGCount = 0;
	//准备开始的数量
	private static int readyFightGCount = 2;
	
	private static int hasReadyFightGCount = 0;
	
	/// <summary>
	/// Rounds left in the clip. It is set to 20 or 12 in Start, lowered by ShootGun and refilled by
	/// ReloadComplete.
	/// </summary>
	private float bulletsPerClip = 20;
	/// <summary>
	/// Zero means the shot timer in ShootGun has not started.
	/// </summary>
	private float beginShootTime = 0;
	
	/// <summary>
	/// Last time TowardPlayer let a shot through while the gangster was still turning.
	/// </summary>
	private float intervalShootingTime = 0;
		
	/// <summary>
	/// Static aim point found by the "TowardTo" tag on first use and then shared by all gangsters.
	/// </summary>
	private static Transform towardPlayer;
	
	/// <summary>
	/// Throttles DoPlay to once per 0.2 s while the game is not in GAMEPLAY.
	/// </summary>
	private float DoPlayTime = 0;
	private float DoNavTime = 0;
	
	//最新击中角色的人数
	private int hitedCount = 0;
	
	/// <summary>
	/// While true, DoPlay picks ShootUp poses instead of ShootFront poses for new fights.
	/// </summary>
	[HideInInspector]
    public static bool bLookDownMap = false;
    
    private bool bShootPlayer = true;
    
    /// <summary>
    /// Seconds between shots. It starts at 10 and keeps that value until setGunProperty first runs.
    /// </summary>
    private float shootTimeInterval = 10;
    
    //难易程度用
    private static float moveFight = 0.3f;
    /// <summary>
    /// Both fields are static, so every Start overwrites the value shared by all gangsters, and the
    /// gangster that started last decides it.
    /// </summary>
    private static float moveToMoveFight = 0.15f;
    
    /// <summary>
    /// Draws a new shot interval: 0.5–1.1 s for the AK47 and 0.8–1.5 s for the shotgun. The
    /// fighting and finding paths call it every frame, so ShootGun always compares elapsed time
    /// against the latest draw.
    /// </summary>
    private void setGunProperty()
    {
    	if(gunType == GunType.AK47)
    	{
    		shootTimeInterval = UnityEngine.Random.Range(0.5f,1.1f);
    	}
    	else
    	{
    		shootTimeInterval = UnityEngine.Random.Range(0.8f,1.5f);
    	}
    }
	
	// Use this for initialization
	void Start () {
		// fireEffect must be assigned in the Inspector, or this line throws before any other setup
		// runs.
		fireEffectParticleSystem = fireEffect.GetComponent<ParticleSystem>();
		 	
		// Integer Random.Range excludes its upper bound, so this gives 0 or 1 with even odds.
		gunType = (GunType)(UnityEngine.Random.Range(0,2));
		
		// Disables the model of the gun that was not picked and sets that gun's clip size and
		// muzzle transform.
		if(gunType == GunType.AK47)
		{
			shotGunObj.SetActiveRecursively(false);
			bulletsPerClip = 20;
			shootPos = ak47ShootPos;
		}
		else
		{
			ak47Obj.SetActiveRecursively(false);
			bulletsPerClip = 12;
			shootPos = shotGunShootPos;
		}

		man = GetComponent<NavMeshAgent>();
		
		//随机生成身体贴图
		BfTexture();
		
        int level = GangsterManagerS.curSelectLevel;
		
		//玩家可以造成的伤害
		float attackLevel = 1f - level * 0.05f;
		//防御系数可变
		if(attackLevel < 0.2f)
		{
			attackLevel = 0.2f;
		}
		// Example: at level 4, attackLevel = 1 - 0.2 = 0.8, so defense falls in [0.8, 1.1). From
		// level 16 up, the floor holds at 0.2. Lower defense means less damage per hit in Killed.
		defense = UnityEngine.Random.Range(attackLevel,1.1f);
		//简单模式用1.0
		if(level <= 2)
		{
			defense = 1f;
		}
		
		// Example: at level 5 the cap is 0.2, so the draw is 0.1–0.2. The 0.5 limit is reached at
		// level 20.
		moveFight = level * 0.02f + 0.1f;
		if(moveFight > 0.5f)
		{
			moveFight = 0.5f;
		}
		moveFight = UnityEngine.Random.Range(0.1f,moveFight);
		
		// Example: at level 5 the cap is 0.35. The 0.8 limit is reached at level 14.
		moveToMoveFight = level * 0.05f + 0.1f;
		if(moveToMoveFight >= 0.8f)
		{
			moveToMoveFight = 0.8f;
		}
		moveToMoveFight = UnityEngine.Random.Range(0.1f,moveToMoveFight);
		
		//攻击力上限
		float attackforcelevel = 5.0f;
		if(level <= 2)
		{
			attackforcelevel = 2.5f;
		}
		
		// Example: at level 10 the cap is 2 + 5 = 7, so attack force is drawn from 5–7. At level 2
		// it is drawn from 2.5–2.9. The 45 limit needs level 200.
		attackforce = level * 0.2f + attackforcelevel;
		if(attackforce > 45f)
		{
			attackforce = 45;
		}
		attackforce = UnityEngine.Random.Range(attackforcelevel,attackforce);
		
		//击中的可能性
		hitPlayRandom = 0.45f + level * 0.015f;
		if(hitPlayRandom > 0.8f)
		{
			hitPlayRandom = 0.8f;
		}
		hitPlayRandom = UnityEngine.Random.Range(0.45f,hitPlayRandom);
	
		// Truncated to an int: defense 0.8 gives 6.25, stored as 6; defense 1 gives 5.
		rewardCoins = (int)(5f / defense);
	}
	
	void BfTexture()
	{
		// Range(0,3) yields 0..2, so each of the three cases can occur.
		int a = UnityEngine.Random.Range(0,3);
		switch(a)
		{
			case 0:
				bfObj.renderer.material.mainTexture = Resources.Load("1_256") as Texture;
				break;
			case 1:
				bfObj.renderer.material.mainTexture = Resources.Load("2_256") as Texture;
				break;
			case 2:
				bfObj.renderer.material.mainTexture = Resources.Load("3_256") as Texture;
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Outside gameplay only the animation is refreshed, at most every 0.2 s. Navigation, AI
		// and shooting stop.
		if(GameR.gameState != GameState.GAMEPLAY)
		{
			if(Time.time - DoPlayTime > 0.2f)
			{
				DoPlay();
				DoPlayTime = Time.time;
			}
			return ;
		}
		
		if(gState == GangsterStateS.Idle && crossFireState == CrossFireState.None)
		{
			gState = GangsterStateS.Idle;
		}
		
		DoPlay();
		
		// Stamping every gameplay frame makes the first throttled DoPlay after gameplay stops wait
		// a full 0.2 s.
		DoPlayTime = Time.time;
			
		// DoPlay has already used this frame's state. State changes made here or in DoAI, such as
		// Reload or FindingPlayer, show in the animation on the next frame.
		DoNavMeshAgent();
		DoAI();
	}
	
	void DoPlay()
	{
		// For each state, a sub-state of None is first filled with a pose suited to the current
		// gun, and then the pose's animation is sent again on every call. A pose changes only
		// after a timer elsewhere clears it back to None.
		switch(gState)
		{
			case GangsterStateS.Idle :
				if(gIdle == IDLE.None)
				{
					if(gunType == GunType.AK47)
					{
						gIdle = IDLE.Idle_Stand12;
					}
					else
					{
						gIdle = (IDLE)UnityEngine.Random.Range(2,4);
					}
				}
				PlayIdle();
				break;
				
			case GangsterStateS.ReadyFight :
				if(gReadyFight == READYFIGHT.None)
				{
					if(gunType == GunType.AK47)
					{
						gReadyFight = (READYFIGHT)UnityEngine.Random.Range(1,4);
					}
					else
					{
						gReadyFight = (READYFIGHT)UnityEngine.Random.Range(4,7);
					}
				}
				PlayReadyFight();
				break;
				
			case GangsterStateS.Hide :
				if(gHide == HIDE.None)
				{
					if(gunType == GunType.AK47)
					{
						gHide = HIDE.Hide_Stand_Walk_AK47;
					}
					else
					{
						gHide = HIDE.Hide_Stand_Walk_ShotGun;
					}
				}
				PlayHide();
				break;
				
			case GangsterStateS.Fighting :
				if(gFighting == FIGHTING.None)
				{
					if(bLookDownMap)
					{
						if(gunType == GunType.AK47)
						{
							// Range(16, 18) returns 16 or 17, a walking or running upward-shooting
							// pose.
							gFighting = (FIGHTING)UnityEngine.Random.Range((int)FIGHTING.Walk_ShootUp_Ak47,(int)FIGHTING.Run_ShootUp_AK47 + 1);
						}
						else
						{
							gFighting = (FIGHTING)UnityEngine.Random.Range((int)FIGHTING.Walk_ShootUp_ShotGun,(int)FIGHTING.Run_ShootUp_ShotGun + 1);
						}
					}
					else
					if(gunType == GunType.AK47)
					{
						gFighting = (FIGHTING)UnityEngine.Random.Range((int)FIGHTING.Walk_ShootFront_AK47,(int)FIGHTING.Run_ShootFront_AK47 + 1);
					}
					else
					{
						gFighting = (FIGHTING)UnityEngine.Random.Range((int)FIGHTING.Walk_ShootFront_ShotGun,(int)FIGHTING.Run_ShootFront_ShotGun + 1);
					}
					
				}
				PlayFight();
				
				break;
				
			case GangsterStateS.Reload :
				// Maps the current fighting pose to a reload of the same posture: walk and run
				// poses map to the run reload. A fighting value with no case here, such as the
				// RUN_ ones, leaves gReload at None, because PlayReload clears it after each call,
				// so nothing plays.
				switch(gFighting)
				{
					case FIGHTING.Walk_ShootFront_AK47 :
					case FIGHTING.Run_ShootFront_AK47 :
					case FIGHTING.Walk_ShootUp_Ak47 :
					case FIGHTING.Run_ShootUp_AK47 :
						 gReload = RELOAD.Run_Reload_AK47;
						 break;
					case FIGHTING.Walk_ShootFront_ShotGun :
					case FIGHTING.Run_ShootFront_ShotGun :
					case FIGHTING.Walk_ShootUp_ShotGun :
					case FIGHTING.Run_ShootUp_ShotGun :
						 gReload = RELOAD.Run_Reload_ShotGun;
						 break;
						 
					case FIGHTING.Stand_ShootFront_AK47 :
					case FIGHTING.Stand_ShootUp_AK47 :
						 gReload = RELOAD.Stand_Reload_AK47;
						 break;
					case FIGHTING.Stand_ShootFront_ShotGun:
					case FIGHTING.Stand_StootUp_ShotGun :
						 gReload = RELOAD.Stand_Reload_ShotGun;
						 break;
						 
					case FIGHTING.Crouch_ShootFront_AK47 :
					case FIGHTING.Crouch_ShootUp_Ak47 :
						 gReload = RELOAD.Crouch_Reload_AK47;
						 break;
					case FIGHTING.Crouch_ShootFront_ShotGun :
					case FIGHTING.Crouch_ShootUp_ShotGun : 
						 gReload = RELOAD.Crouch_Reload_ShotGun;
						 break;
				}
				PlayReload();
				break;
				
			case GangsterStateS.Die :
				if(gDie == DIE.None)
				{
					// Random.Range with ints excludes the upper bound, so 1..6 covers every DIE
					// value except None. PlayDie runs once because gDie stays set afterwards.
					gDie = (DIE)UnityEngine.Random.Range(1,7);
					PlayDie();
				}
				break;
				
			case GangsterStateS.FindingPlayer :
				// Searching uses the same walking-in-cover pose as hiding for each gun.
				if(gFindingPlayer == FINDINGPLAYER.None)
				{
					if(gunType == GunType.AK47)
					{
						gFindingPlayer = FINDINGPLAYER.Hide_Stand_Walk_AK47;
					}
					else
					{
						gFindingPlayer = FINDINGPLAYER.Hide_Stand_Walk_ShotGun;
					}
				}
				PlayFindPlayer();
				break;
		}
	}
	
	void DoNavMeshAgentIdle()
	{
		// Walking and running idles never time out. Standing poses, and None, run a 5.5–10.5 s
		// timer and then clear gIdle, so DoPlay picks a fresh idle pose.
		switch(gIdle)
		{
			case IDLE.Walk_Free :
			case IDLE.RUN_ShotGun:
			case IDLE.Walk_Free2:
				break;
				
			case IDLE.Walk_Free_AK47 :
            case IDLE.RUN_AK47:
				break;
			
			default :
				if(starTime == 0)
				{
					starTime = Time.time;
					TIMELONG = UnityEngine.Random.Range(5.5f,10.5f);
				}
				
				if(Time.time - starTime >= TIMELONG)
				{
					gIdle = IDLE.None;
					starTime = 0;
				}
				break;
		}
	}
	
	void DoHide()
	{
		// Whatever hideTarget holds, a hiding gangster moves to ReadyFight on its next navigation
		// step.
		if(!hideTarget)
		{
			
		}
		gState = GangsterStateS.ReadyFight;
	}
	
	/// <summary>
	/// The first call only starts the timer, and a shot fires once shootTimeInterval has passed.
	/// The two early returns leave beginShootTime unchanged, so the shot is retried on the very
	/// next frame.
	/// </summary>
	void ShootGun()
    {
    	//射击
    	if(beginShootTime == 0)
    	{
    		beginShootTime = Time.time;
    	}
    	
    	if(Time.time - beginShootTime >= shootTimeInterval)
    	{
    		if(PlayUI.playUIScript.bHide == true)
    			return ;
    		
    		// No shot through cover: FindPlayer has sent this gangster searching.
    		if(FindPlayer() == false)
    			return ;
    	
    		// Places the muzzle flash at the selected gun's muzzle before playing it.
    		fireEffect.transform.position = shootPos.position;
			fireEffect.transform.rotation = shootPos.rotation;
				
			fireEffectParticleSystem.Play();
		
			// Cached in a static field, so the tag lookup runs only until some gangster finds the
			// player.
			if(!playerObj)
			{
				playerObj = GameObject.FindGameObjectWithTag("Player");
			}
			
			//打中概率
			if(UnityEngine.Random.value <= hitPlayRandom)
			{
				// DontRequireReceiver means no error is raised if the player object has no
				// ApplyDamage handler.
				playerObj.SendMessage("ApplyDamage",attackforce,SendMessageOptions.DontRequireReceiver);
				Instantiate( GamePlayR.gameRes.lineEf, fireEffectParticleSystem.transform.position,
					Quaternion.LookRotation(-fireEffectParticleSystem.transform.position + towardPlayer.position)); 
							
			}
			else
			{
				Vector3 ttpos = towardPlayer.position;
				ttpos.y += UnityEngine.Random.Range(-0.8f,0.8f);
				ttpos.x += UnityEngine.Random.Range(-0.8f,0.8f);
				Transform lineEffect = Instantiate( GamePlayR.gameRes.lineEf, fireEffectParticleSystem.transform.position,
					Quaternion.LookRotation(-fireEffectParticleSystem.transform.position + ttpos)) as Transform; 
			}
			
			// Each shot, hit or miss, uses one round and restarts the interval.
			bulletsPerClip--;
			beginShootTime = Time.time;
			//发出声音
			if(gunType == GunType.AK47)
			{
				SendMessage("AK47ShootSound");
			}
			else
			{
				SendMessage("GunShootSound");
			}
    	}
    	
    	// With the state now Reload, DoNavMeshAgent has no matching case, so no shooting happens
    	// until ReloadComplete restores Fighting.
    	if(bulletsPerClip <= 0)
		{
			gState = GangsterStateS.Reload;
			beginShootTime = 0;
			// Back to fighting after the clip-out to clip-in time of the reload sounds.
			Invoke("ReloadComplete", 2f);
			
			//发出声音
			if(gunType == GunType.AK47)
			{
				SendMessage("AK47ClipSound");
			}
			else
			{
				SendMessage("GunClipSound");
			}
		}
    }
	
	void ReloadComplete()
	{
		// A gangster killed during the 2 s reload stays dead and is not refilled.
		if(gState != GangsterStateS.Die)
		{
			// The refill is the clip set in Start: 20 for the AK47, 12 for the shotgun.
			bulletsPerClip = gunType == GunType.AK47 ? 20 : 12;
			gState = GangsterStateS.Fighting;
		}
	}
	
	void DoNavMeshAgentReadyFight()
	{
	}
	
	void DoNavMeshAgentFighting()
	{
		// Walking and running front-facing poses shoot at whatever interval was last drawn, so a
		// gangster that fights before any setGunProperty call keeps the initial 10 s. Standing and
		// crouching poses time out after 5.5–10.5 s and clear gFighting, so DoPlay then picks a
		// new walking or running pose.
		switch(gFighting)
		{
			case FIGHTING.Walk_ShootFront_AK47 :
			case FIGHTING.Run_ShootFront_AK47 :
			case FIGHTING.RUN_AK47:
				break;
			case FIGHTING.Walk_ShootFront_ShotGun :
			case FIGHTING.Run_ShootFront_ShotGun :
			case FIGHTING.RUN_ShotGun :
				break;
			
			case FIGHTING.Walk_ShootUp_Ak47 :
			case FIGHTING.Run_ShootUp_AK47 :
			case FIGHTING.RUN_AK472:
				setGunProperty();
				break;
				
			case FIGHTING.Walk_ShootUp_ShotGun :
			case FIGHTING.Run_ShootUp_ShotGun :
			case FIGHTING.RUN_ShotGun2:
				setGunProperty();
				break;

			case FIGHTING.Stand_ShootFront_AK47 :
			case FIGHTING.Crouch_ShootFront_AK47 :
			
			case FIGHTING.Stand_ShootFront_ShotGun :
			case FIGHTING.Crouch_ShootFront_ShotGun :
				
			case FIGHTING.Stand_ShootUp_AK47 :
			case FIGHTING.Crouch_ShootUp_Ak47 :
			case FIGHTING.Stand_StootUp_ShotGun :
			case FIGHTING.Crouch_ShootUp_ShotGun :
				
				if(starTime == 0)
				{
					starTime = Time.time;
					TIMELONG = UnityEngine.Random.Range(5.5f,10.5f);
				}
				
				if(Time.time - starTime >= TIMELONG)
				{
					gFighting = FIGHTING.None;
					starTime = 0;
				}
				
				setGunProperty();
				break;
		}
		
		// The four RUN_ poses only move. Every other pose turns toward the aim point and shoots
		// only on frames when TowardPlayer returns false.
		if(gFighting != FIGHTING.RUN_ShotGun2 && gFighting != FIGHTING.RUN_AK472
		&& gFighting != FIGHTING.RUN_ShotGun && gFighting != FIGHTING.RUN_AK47)
		if(!TowardPlayer())
		{
			ShootGun();
		}
	}
	
	void DoNavMeshAgentFindingPlayer()
	{
		//找player
		if(!playerObj)
		{
			playerObj = GameObject.FindGameObjectWithTag("Player");
		}
		
		// Every 3–5 s the search timer clears moveTarget and starts again.
		if(starTime == 0)
		{
			starTime = Time.time;
			TIMELONG = UnityEngine.Random.Range(3.0f,5.0f);
		}
		
		if(Time.time - starTime >= TIMELONG)
		{
			moveTarget = null;
			starTime = 0;
		}
		
		switch(gFindingPlayer)
		{
			case FINDINGPLAYER.Hide_Stand_Walk_AK47 :
            case FINDINGPLAYER.RUN_AK47:
				// On a clear line of fire the gangster returns to Fighting with a walking or
				// running front-facing pose and restarts the shared timer with 5.1–10.1 s.
				if(FindPlayer() == true)
				{
					gState = GangsterStateS.Fighting;
					gFighting = (FIGHTING)UnityEngine.Random.Range((int)FIGHTING.Walk_ShootFront_AK47,(int)FIGHTING.Run_ShootFront_AK47 + 1);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = UnityEngine.Random.Range(5.1f,10.1f);
				}
				setGunProperty();
				break;
				
			case FINDINGPLAYER.Hide_Stand_Walk_ShotGun :
            case FINDINGPLAYER.RUN_ShotGun:
				if(FindPlayer() == true)
				{
					gState = GangsterStateS.Fighting;
					gFighting = (FIGHTING)UnityEngine.Random.Range((int)FIGHTING.Walk_ShootFront_ShotGun,(int)FIGHTING.Run_ShootFront_ShotGun + 1);
					moveTarget = null;
					starTime = Time.time;
					TIMELONG = UnityEngine.Random.Range(5.1f,10.1f);
				}
				setGunProperty();
				break;
		}
	}
	
	void DoNavMeshAgent()
	{
		//找到移动目标
		if(!moveTarget)
		{
			GameObject go = null;
			if(go)	moveTarget = go.transform;
		}
		
		// Die and Reload have no case here, so dead or reloading gangsters neither aim nor shoot.
		switch(gState)
		{
			case GangsterStateS.Idle :
				DoNavMeshAgentIdle();
				break;
				
			case GangsterStateS.Fighting :
				DoNavMeshAgentFighting();
				break;
			
			case GangsterStateS.ReadyFight :
				DoNavMeshAgentReadyFight();
				break;
				
			case GangsterStateS.Hide :
				DoHide();
				break;
			
			case GangsterStateS.FindingPlayer :
				DoNavMeshAgentFindingPlayer();
				break;
		}
	}
	
	void DoAI()
	{
		// While crossfire lasts, idle or ready gangsters take free fighting slots until
		// hasFightingGCount reaches fightingGCount. Example with the cap at 1: the first idle
		// gangster updated that frame starts fighting, and later idle ones switch to Hide, which
		// DoHide turns into ReadyFight so they can claim a slot once one is freed.
		if(crossFireState == CrossFireState.CrossFire)
		{
			if(hasFightingGCount < fightingGCount )
			{
				if(gState == GangsterStateS.Idle || gState == GangsterStateS.ReadyFight)
				{
						gState = GangsterStateS.Fighting;
						hasFightingGCount ++;
				}
			}
			else
			{
				if(gState == GangsterStateS.Idle )
				{
					gState = GangsterStateS.Hide;
				}
			}
		}
	}
	
	//敌人被攻击
	public void ApplyDamage(bool bHitHead)
	{
		// Hits on a dead gangster are ignored. The first hit on any gangster starts crossfire for
		// all of them.
		if(gState != GangsterStateS.Die)
		{
		if(crossFireState == CrossFireState.None)
		{
			crossFireState = CrossFireState.CrossFire;
			Debug.Log("ApplyDamage:" + crossFireState);
		}
		
		//击中的概率
		if(gState != GangsterStateS.Fighting)
		if(UnityEngine.Random.value > 0.5f)
		{
			// Reload and FindingPlayer already hold a fighting slot.
			if(gState != GangsterStateS.Reload && gState != GangsterStateS.FindingPlayer)
				hasFightingGCount ++;
			// Because this skips the slot check in DoAI, hits can push hasFightingGCount above
			// fightingGCount.
			gState = GangsterStateS.Fighting;
		}
		
		// Counted before Killed runs, so the killing hit is included in the reward.
		hitedCount ++;
		
		//受到伤害
		Killed(bHitHead);
		}
	}
	
	protected void RoleDIe()
	{
		// The reward is based on how many times this gangster was hit. It is added to the session
		// total and to the player's coins, and then shown on screen.
		int gCoins = NumericalZombieModeManager.rewardCoins(hitedCount);
    	GameManagerR.rewardCoins += gCoins;
    	
		//添加money
		PlayerRManager.player.coins += gCoins;
		
		QDT.qdt.ShowCoins(gCoins);
	}
	
	//被杀死
	public void Killed(bool bHitHead)
	{
		//普通攻击力＝攻击系数x防御系数
		if(bHitHead)
		{
			// Example: with weapon attackPower 40 and defense 0.8, a body hit removes 32 and a
			// head hit removes 64, so 100 health survives three body hits (68, 36, 4) and the
			// fourth kills.
			gBlood -= 2 * GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		}
		else
		{
			gBlood -= GameR.weaponManager.GetCurSelectWeapon().attackPower * defense;
		}
		// A surviving gangster updates the health bar, for example to 0.68 at 68 health, and plays
		// the hit sound.
		if (gBlood > 0)
		{
			QDT.qdt.showEnemyBlood(0.01f * gBlood);
			GameSoundResPlayR.gameSoundResPlayR.PlayHit();
			return ;
		}
		
		gBlood = 0;
					
		if(bHitHead)
		{
			QDT.qdt.ShowHeadShot();
			GangsterManagerS.headshots++;
			GameSoundResPlayR.gameSoundResPlayR.PlayNiceSound();		
		}

		GameSoundResPlayR.gameSoundResPlayR.PlayMoneyTake();
		
		RoleDIe();
		GangsterManagerS.gCountKilled_DefaultMode++;
		QDT.qdt.showEnemyBlood(0);
		// Retagging keeps this gangster out of the "Gangsters" search below, so the wave ends when
		// the last living one dies.
		tag = "GangstersDeath";
		
		//播放死亡动画
		if(gState == GangsterStateS.Fighting || gState == GangsterStateS.Reload || gState == GangsterStateS.FindingPlayer)
		{
			// Reload and FindingPlayer count as holding a fighting slot, matching ApplyDamage, so
			// the slot is released for them too.
			hasFightingGCount --;
		}
		else if(gState == GangsterStateS.ReadyFight)
		{
			hasReadyFightGCount--;
		}
		// From now on DoPlay picks a death pose once and ApplyDamage ignores further hits.
		gState = GangsterStateS.Die;
			
		GameSoundResPlayR.gameSoundResPlayR.PlayGDie();
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Gangsters");
		if(gos.Length == 0)
		{//杀光黑帮势力

			// If the total kills have reached the level's target, the game ends as a win.
			// Otherwise the next wave is spawned.
			if(GangsterManagerS.gCountKilled_DefaultMode >= GangsterManagerS.gCountOneLevel_DefaultMode)
			{
				//游戏结束
				GameR.gameManager.SetbGameOver(true);
				GameR.gameManager.SetbWin(true);
				OverUI.overUIScript.ShowGameOver(0);
			}
			else
			{
				GangsterManagerS.gangsterManagerScript.makeGangstersWaveDefaultMode();
			}
		}
	}
	
	public static void ResetGangster()
	{
		// Clears only the static slot counters. crossFireState and the shared cached objects keep
		// their values.
		hasFightingGCount = 0;
		hasReadyFightGCount = 0;
	}
	
	private void PlayIdle()
	{
		// Sends an animation name to a playAnimByName handler on this object. DontRequireReceiver
		// suppresses errors if no handler exists, and None sends nothing.
		switch(gIdle)
		{
			case IDLE.Walk_Free :
			case IDLE.Walk_Free2:
				SendMessage("playAnimByName","walk_free",SendMessageOptions.DontRequireReceiver);
				break;
				
			
			case IDLE.Idle_Stand1 :
			case IDLE.Idle_Stand12:
				SendMessage("playAnimByName","idle_stand_free1",SendMessageOptions.DontRequireReceiver);
				break;
			case IDLE.Idle_Stand2_ShotGun :
				SendMessage("playAnimByName","idle_stand_free2",SendMessageOptions.DontRequireReceiver);
				break;
				
			case IDLE.Walk_Free_AK47 :
				SendMessage("playAnimByName","walk_free_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case IDLE.RUN_AK47:
				SendMessage("playAnimByName","run_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case IDLE.RUN_ShotGun:
				SendMessage("playAnimByName","run_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
	
	private void PlayReadyFight()
	{
		// Same approach for the pre-fight poses. Each enum value maps to one clip name.
		switch(gReadyFight)
		{
			case READYFIGHT.Idle_Crouch_AK47 :
				SendMessage("playAnimByName","idle_crouch_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case READYFIGHT.Idle_Stand_AK47 :
				SendMessage("playAnimByName","idle_stand_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case READYFIGHT.Hide_Stand_Idle_AK47 :
				SendMessage("playAnimByName","hide_stand_idle_AK47",SendMessageOptions.DontRequireReceiver);
				break;
				
			case READYFIGHT.Idle_Crouch_ShotGun :
				SendMessage("playAnimByName","idle_crouch_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case READYFIGHT.Idle_Stand_ShotGun :
				SendMessage("playAnimByName","idle_stand_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case READYFIGHT.Hide_Stand_Idle_ShotGun:
				SendMessage("playAnimByName","hide_stand_idle_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
	
	private void PlayHide()
	{
		// The RUN_ values reuse the plain running clips.
		switch(gHide)
		{
			case HIDE.Hide_Stand_Walk_ShotGun:
				SendMessage("playAnimByName","hide_stand_walk_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case HIDE.Hide_Stand_Walk_AK47 :
				SendMessage("playAnimByName","hide_stand_walk_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case HIDE.RUN_AK47:
				SendMessage("playAnimByName","run_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case HIDE.RUN_ShotGun:
				SendMessage("playAnimByName","run_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
		}
	}

	private void PlayFindPlayer()
	{
		// Plays the same clips as PlayHide for the matching values.
		switch(gFindingPlayer)
		{
			case FINDINGPLAYER.Hide_Stand_Walk_ShotGun:
				SendMessage("playAnimByName","hide_stand_walk_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case FINDINGPLAYER.Hide_Stand_Walk_AK47 :
				SendMessage("playAnimByName","hide_stand_walk_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FINDINGPLAYER.RUN_AK47:
				SendMessage("playAnimByName","run_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FINDINGPLAYER.RUN_ShotGun:
				SendMessage("playAnimByName","run_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
	
	private void PlayFight()
	{
		// The RUN_ pairs share one running clip per gun and only differ in how
		// DoNavMeshAgentFighting handles them.
		switch(gFighting)
		{
			case FIGHTING.Walk_ShootFront_AK47 :
				SendMessage("playAnimByName","walk_shootfront_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Run_ShootFront_AK47 :
				SendMessage("playAnimByName","run_shootfront_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Stand_ShootFront_AK47 :
				SendMessage("playAnimByName","stand_shootfront_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Crouch_ShootFront_AK47 :
				SendMessage("playAnimByName","crouch_shootfront_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			
			case FIGHTING.Walk_ShootFront_ShotGun :
				SendMessage("playAnimByName","walk_shootfront_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Run_ShootFront_ShotGun :
				SendMessage("playAnimByName","run_shootfront_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Stand_ShootFront_ShotGun :
				SendMessage("playAnimByName","stand_shootfront_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Crouch_ShootFront_ShotGun :
				SendMessage("playAnimByName","crouch_shootfront_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			
			case FIGHTING.Walk_ShootUp_Ak47 :
				SendMessage("playAnimByName","walk_shootup_Ak47",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Run_ShootUp_AK47 :
				SendMessage("playAnimByName","run_shootup_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Stand_ShootUp_AK47 :
				SendMessage("playAnimByName","stand_shootup_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Crouch_ShootUp_Ak47 :
				SendMessage("playAnimByName","crouch_shootup_Ak47",SendMessageOptions.DontRequireReceiver);
				break;
			
			case FIGHTING.Walk_ShootUp_ShotGun :
				SendMessage("playAnimByName","walk_shootup_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Run_ShootUp_ShotGun :
				SendMessage("playAnimByName","run_shootup_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Stand_StootUp_ShotGun :
				SendMessage("playAnimByName","stand_stootup_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.Crouch_ShootUp_ShotGun :
				SendMessage("playAnimByName","crouch_shootup_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			
			case FIGHTING.RUN_AK47:
			case FIGHTING.RUN_AK472:
				SendMessage("playAnimByName","run_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case FIGHTING.RUN_ShotGun:
			case FIGHTING.RUN_ShotGun2:
				SendMessage("playAnimByName","run_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
	
	private void PlayReload()
	{
		switch(gReload)
		{
			case RELOAD.Run_Reload_AK47 :
				SendMessage("playAnimByName","run_reload_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case RELOAD.Stand_Reload_AK47 :
				SendMessage("playAnimByName","stand_reload_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case RELOAD.Crouch_Reload_AK47 :
				SendMessage("playAnimByName","crouch_reload_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			
			case RELOAD.Run_Reload_ShotGun :
				SendMessage("playAnimByName","run_reload_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case RELOAD.Stand_Reload_ShotGun :
				SendMessage("playAnimByName","stand_reload_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case RELOAD.Crouch_Reload_ShotGun : 
				SendMessage("playAnimByName","crouch_reload_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
		}
		
		// Clearing gReload makes DoPlay derive the reload pose from gFighting again on every
		// frame.
		gReload = RELOAD.None;
	}
	
	private void PlayDie()
	{
		switch(gDie)
		{
			case DIE.Die_Crouch_AK47 :
				SendMessage("playAnimByName","die_crouch_AK47",SendMessageOptions.DontRequireReceiver);
				break;
			case DIE.Die_Crouch_ShotGun :
				SendMessage("playAnimByName","die_crouch_ShotGun",SendMessageOptions.DontRequireReceiver);
				break;
			case DIE.Die_FrontDown :
				SendMessage("playAnimByName","die_frontdown",SendMessageOptions.DontRequireReceiver);
				break;
			case DIE.Die_BackDown :
				SendMessage("playAnimByName","die_backdown",SendMessageOptions.DontRequireReceiver);
				break;
			case DIE.Die_LeftDown :
				SendMessage("playAnimByName","die_leftdown",SendMessageOptions.DontRequireReceiver);
				break;
			case DIE.Die_RightDown :
				SendMessage("playAnimByName","die_rightdown",SendMessageOptions.DontRequireReceiver);
				break;
		}
		
		// Unlike the animation calls, this message uses the default option, which requires a
		// receiver.
		SendMessage("PlayerdDie");
	}

	//位置调节一致
	private bool TowardPlayer2()
	{
    	// Rotates a fraction of the way toward the aim point (deltaTime * 5 per frame) and returns
    	// true while the yaw still changed by more than 0.1 degrees this frame.
    	if(!towardPlayer)
    	{
    		towardPlayer = GameObject.FindGameObjectWithTag("TowardTo").transform;
    	}
    	
    	Quaternion mm = Quaternion.LookRotation(towardPlayer.position - transform.position, Vector3.up);
    	Vector3 tmpAngle = transform.rotation.eulerAngles;
    	
    	transform.rotation = Quaternion.Slerp(transform.rotation, mm, Time.deltaTime * 5);
    	tmpAngle -= transform.rotation.eulerAngles;
    	if(Mathf.Abs(tmpAngle.y) > 0.1f)
    	{
    		return true;
    	}
    	return false;
	}
	
	private bool TowardPlayer()
	{
    	// Turns the same way as TowardPlayer2. While still turning, it returns false at most once
    	// every 0.8 s, so ShootGun can run mid-turn, for example at 0, 0.8 and 1.6 s of a 2 s
    	// turn. Once aligned, it returns false on every call.
    	if(!towardPlayer)
    	{
    		towardPlayer = GameObject.FindGameObjectWithTag("TowardTo").transform;
    	}
    	
    	Quaternion mm = Quaternion.LookRotation(towardPlayer.position - transform.position, Vector3.up);
    	Vector3 tmpAngle = transform.rotation.eulerAngles;
    	
    	transform.rotation = Quaternion.Slerp(transform.rotation, mm, Time.deltaTime * 5);
    	tmpAngle -= transform.rotation.eulerAngles;
    	if(Mathf.Abs(tmpAngle.y) > 0.1f)
    	{
    		//转身
    		if(Time.time - intervalShootingTime > 0.8f)
    		{
    			intervalShootingTime = Time.time;
    			return false;
    		}
    		return true;
    	}
    	return false;
	}

	private float Distance2Pos(Vector3 pos1,Vector3 pos2)
	{
		// Vector3 is a struct, so zeroing y here gives a horizontal distance without changing the
		// caller's vectors.
		pos1.y = pos2.y = 0;
		return Vector3.Distance(pos1,pos2);
	}

	//寻找player
	private bool FindPlayer()
	{
    	// Casts a line from the shotgun muzzle, whichever gun is held, to the aim point. If it
    	// meets a collider not tagged "Player", the state switches to FindingPlayer and false is
    	// returned. If it meets nothing, the player counts as visible.
    	if(!towardPlayer)
    	{
    		towardPlayer = GameObject.FindGameObjectWithTag("TowardTo").transform;
    	}
    	
    	Vector3 player = towardPlayer.position;
		RaycastHit hi;
		
		if(Physics.Linecast(shotGunShootPos.position,player,out hi))
		{
			if(hi.collider.gameObject.tag != "Player")
			{
				gState = GangsterStateS.FindingPlayer;
                Debug.Log("noplayer" + hi.collider.gameObject.tag);
				return false;
			}
			Debug.Log("findplayer");
			return true;
		}
		Debug.Log("findplayer tttt");
		return true;
	}
}
