/*
 * Drives the legacy Animation component of a transformed character by playing idle, move, jump,
 * combo, skill, hit and death clips and reacting to animation events that call back into the
 * OnEvent methods. Start reads the current weapon and skill from the player and calls
 * ChangeWeapon, whose ResetAnimation loads per-weapon clip names from the pose table, fills
 * mapAtkPose and sets up the clip states. DidFire and DidAttakSkill start attacks, and
 * OnEventAttackNext chains the next combo step or skill pose. lastAtk and lastHit mark a running
 * attack or hit; Update detects the frame each ends and sends the unfreeze messages. The child
 * APControl moves with the clips, and ProcessArtMove, CheckCollider and LateUpdate move the root
 * to follow it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 變身後角色的動畫處理
/// </summary>
class SuperCharAnimation : AnimationHandler
{
	/// <summary>
	/// Set in Start from the object tagged main_control.
	/// </summary>
	MainController controlleMain = null;

	//跳的時候和落場時, 和該動作有關參數
	public AnimationState lastJump = null;
	/// <summary>
	/// Seconds into the jump clip after which Update sets the clip's speed to 0 while jumping;
	/// DidLand sets it back to 1.
	/// </summary>
	public float landBounceTime = 0.6f;

	//用來判斷有無在平砍or技能動作中
	public bool bAtk = false;
	/// <summary>
	/// bAtk and bHit record whether lastAtk and lastHit were alive on the previous Update, so
	/// Update can act on the single frame when each one finishes.
	/// </summary>
	public bool bHit = false;
	/// <summary>
	/// States returned by CrossFadeQueued. A non-null lastAtk means an attack or skill clip is
	/// running, and a non-null lastHit means the hit clip is running. Queued states are removed
	/// when they finish, so these then compare equal to null.
	/// </summary>
	public AnimationState lastAtk = null;
	public AnimationState lastHit = null;

	//用來判斷目前是否在平砍or技能動作中
	public bool bAtkSkill = false;
	//用來判斷上一個動作是否為平砍
	public bool bAtkLast = false;

	//判斷平砍動作中的連砍數
	public int atkSeqNow = 0;
	/// <summary>
	/// atkSeq is the combo step now playing, atkSeqNow is the highest step that presses have asked
	/// for, and atkSeqMax caps atkSeqNow according to UpdateAtkSeqMax.
	/// </summary>
	public int atkSeq = 0;
	public int atkSeqMax = 5;

	//拖曳型別的砍招
	private GameObject dragAtk = null;
	/// <summary>
	/// Created once by BindDragSFX and parented under the trail dummy; later calls do not replace
	/// it.
	/// </summary>
	private GameObject dragSkill = null;
	//補上一個同類型的武器特效
	private GameObject weaponSFX = null;
	
	//目前角色技能字典
	private Dictionary<int, string> mapAtkPose = new Dictionary<int, string>();
	//目前出招技能資訊
	private SkillEntry pSkillInfo = null;
	//目前武器技能出招的計數器
	private int iCurrentMusoCount = 0;

	//the weapontype of the player
	public int iWeaponType = 1;

	public GameObject lastHitPrefab = null;
	public GameObject lastHitSFX = null;

	/// <summary>
	/// Once set, OnHitWithEvent and OnHurtWithEvent ignore input, and Update idles with
	/// anim_wait_dead instead of anim_wait.
	/// </summary>
	private bool bDead = false;
	//受擊到動作結束中的時間
	private float hitTimer = 0.0f;
	//受擊短暫後退的距離
	private float hitBackDistance = 0.0f;
	//受擊短暫後退的方向
	private Vector3 hitBackDir;
	//受擊短暫後退的時間
	private float hitBackTimer = 0.0f;

	//攻擊點位移/斜跳到盒子的處理
	private Transform tAPControl = null;
	/// <summary>
	/// Set in Awake to the x/z square from -4 to 4. ProcessArtMove lets the root step forward only
	/// when the target point lies inside it.
	/// </summary>
	private Rect rectBoundary;

	//所有動畫的傳入參數(參考CommonData中的PoseDatabase)
	private string anim_wait = string.Empty;
	/// <summary>
	/// These stay empty until ResetAnimation fills them for the current iWeaponType.
	/// </summary>
	private string anim_wait_dead = string.Empty;
	private string anim_move = string.Empty;
	private string anim_hit = string.Empty;
	private string anim_dead = string.Empty;
	private string anim_atk_01 = string.Empty;
	private string anim_atk_02 = string.Empty;
	private string anim_atk_03 = string.Empty;
	private string anim_atk_04 = string.Empty;
	private string anim_atk_05 = string.Empty;
	private string anim_atk_06 = string.Empty;
	private string anim_skill_01 = string.Empty;
	private string anim_skill_02 = string.Empty;
	private string anim_skill_03 = string.Empty;
	private string anim_skill_04 = string.Empty;
	private string anim_skill_05 = string.Empty;
	private string anim_muso_01 = string.Empty; // 跳躍動作
	private string anim_muso_02 = string.Empty;
	private string anim_muso_03 = string.Empty; // 動態轉場動作
	private string anim_muso_04 = string.Empty;
	private string anim_op = string.Empty;

	private AnimationEvent evt_hit = null;

	// 角色從APControl上面移動到當前位置的座標 (Important)
	private Vector3 lastPositionAP = Vector3.zero;
	//受擊中APControl未在碰撞盒子上的計時器
	private float hitAPTimer = 0.0f;
	/// <summary>
	/// hitTimerMax is the window after a hurt during which further hurts do not restart the hit
	/// clip. hitBackTimerMax is how long the push back lasts, and hitAPTimerMax is the value
	/// CheckCollider loads into hitAPTimer.
	/// </summary>
	private float hitTimerMax = 3.0f;
	private float hitBackTimerMax = 0.25f;
	private float hitAPTimerMax = 1.0f;

	//路徑尋找器(只攻擊)
	PathFinder pathFinder = null;
	
	private Vector3 vLatePosition = Vector3.zero;
	/// <summary>
	/// When true, LateUpdate re-syncs APControl, replays the combo step stored in iLastAtkSeq and
	/// then clears the flag.
	/// </summary>
	private bool bLatePosition = false;
	private int iLastAtkSeq = 0;

	/// <summary>
	/// Reads the cached field directly, so the APControl getter must have run at least once or the
	/// field is still null.
	/// </summary>
	protected Vector3 GetCurrentPos()
	{
		return tAPControl.transform.position;
	}

	public Transform APControl
	{
		get 
		{ 
			// Searches only on the first access. GetComponentsInChildren also returns this
			// object's own transform, the first transform named APControl is cached, and the
			// property returns null if no transform has that name.
			if(!tAPControl)
			{
				Transform []t = gameObject.GetComponentsInChildren<Transform>();
				foreach(Transform obj in t)
				{
					if(obj.name == "APControl")
					{
						tAPControl = obj;
						break;
					}
				}
			}
			return tAPControl; 
		}
	}
	// Check if the character is playing attack or hurt animation
	public bool IsAnimationPlaying()
	{	
		// Reports true for either a running attack or skill clip, or a running hit clip.
		if (lastAtk != null || lastHit != null)
			return true;
		return false;
	}

	// check if the character is playing skill animation
	public bool IsSkillAnimationPlaying()
	{
		// Only a skill chain counts here, because bAtkSkill is set only by DidAttakSkill and
		// OnEventAttackNext.
		if (lastAtk != null && bAtkSkill)
			return true;
		return false;
	}

	public bool IsSkill(int pose_id)
	{
		// Only the first skill pose counts; the other skill pose ids return false.
		if (pose_id == (int)POSE_ID.POSE_ID_PLAY_SKILL)
			return true;
		return false;
	}

	public void ChangeWeapon(int type, SkillEntry skill_info)
	{
		// Weapon types outside 1 to 5, or a null skill, leave the weapon, the skill and every clip
		// name unchanged.
		if (type < 1 || type > 5)
			return;
		if (skill_info == null)
			return;

		iWeaponType = type;
		pSkillInfo = skill_info;
		
		ResetAnimation();
	}

	/// <summary>
	/// 依角色等級設定最大連砍數
	/// </summary>
	/// <param name="lv">目前的等級</param>
	public void UpdateAtkSeqMax(int lv)
	{
		// Example: level 10 fails lv < 9 but passes lv < 18, so atkSeqMax becomes 4. Levels of 30
		// and above allow the full 6 steps.
		if(lv < 3)
			atkSeqMax = 2;
		else if(lv < 9)
			atkSeqMax = 3;
		else if(lv < 18)
			atkSeqMax = 4;
		else if(lv < 30)
			atkSeqMax = 5;
		else
			atkSeqMax = 6;
	}

	/// <summary>
	/// 武器切換時，必須要做動作的更新
	/// </summary>
	public void ResetAnimation()
	{
		anim_wait = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_WAIT, iWeaponType);
		anim_wait_dead = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_WAIT_DEAD, iWeaponType);
		anim_move = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_MOVE, iWeaponType);
		anim_hit = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_HIT, iWeaponType);
		anim_dead = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_DEAD, iWeaponType);
		
		anim_atk_01 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ATTACK_1, iWeaponType);
		anim_atk_02 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ATTACK_2, iWeaponType);
		anim_atk_03 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ATTACK_3, iWeaponType);
		anim_atk_04 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ATTACK_4, iWeaponType);
		anim_atk_05 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ATTACK_5, iWeaponType);
		anim_atk_06 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ATTACK_6, iWeaponType);

		anim_skill_01 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ART_1, iWeaponType);
		anim_skill_02 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ART_2, iWeaponType);
		anim_skill_03 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ART_3, iWeaponType);
		anim_skill_04 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ART_4, iWeaponType);
		anim_skill_05 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_ART_5, iWeaponType);


		anim_muso_01 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_SKILL, iWeaponType);
		anim_muso_02 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_SKILL_2, iWeaponType);
		anim_muso_03 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_SKILL_3, iWeaponType);
		anim_muso_04 = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_SKILL_4, iWeaponType);

		anim_op = CommonData.m_pPoseTable.GetPoseName((int)POSE_ID.POSE_ID_PLAY_OP, iWeaponType);
				
		// The map is cleared first because Dictionary.Add throws on a duplicate key, and each
		// weapon change adds the same ids again.
		mapAtkPose.Clear();
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ATTACK_1, anim_atk_01);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ATTACK_2, anim_atk_02);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ATTACK_3, anim_atk_03);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ATTACK_4, anim_atk_04);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ATTACK_5, anim_atk_05);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ATTACK_6, anim_atk_06);

		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ART_1, anim_skill_01);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ART_2, anim_skill_02);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ART_3, anim_skill_03);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ART_4, anim_skill_04);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_ART_5, anim_skill_05);

		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_SKILL, anim_muso_01);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_SKILL_2, anim_muso_02);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_SKILL_3, anim_muso_03);
		mapAtkPose.Add((int)POSE_ID.POSE_ID_PLAY_SKILL_4, anim_muso_04);
				
		//animation init
		AnimationManager.InitAnimationEvent(anim_muso_01, animation);
		AnimationManager.InitAnimationEvent(anim_muso_02, animation);
		AnimationManager.InitAnimationEvent(anim_muso_03, animation);
		AnimationManager.InitAnimationEvent(anim_muso_04, animation);

		AnimationManager.InitAnimationEvent(anim_skill_01, animation);
		AnimationManager.InitAnimationEvent(anim_skill_02, animation);
		AnimationManager.InitAnimationEvent(anim_skill_03, animation);
		AnimationManager.InitAnimationEvent(anim_skill_04, animation);
		AnimationManager.InitAnimationEvent(anim_skill_05, animation);

		AnimationManager.InitAnimationEvent(anim_atk_01, animation);
		AnimationManager.InitAnimationEvent(anim_atk_02, animation);
		AnimationManager.InitAnimationEvent(anim_atk_03, animation);
		AnimationManager.InitAnimationEvent(anim_atk_04, animation);
		AnimationManager.InitAnimationEvent(anim_atk_05, animation);
		AnimationManager.InitAnimationEvent(anim_atk_06, animation);

		AnimationManager.InitAnimationEvent(anim_hit, animation);
		// The opening pose may have no name for a weapon, so it is set up only when one was found.
		if(anim_op != string.Empty)
		{
			AnimationManager.InitAnimationEvent(anim_op, animation);
		}
				
		// Loop becomes the default wrap mode, so the wait and move clips repeat. The calls below
		// switch the one-shot clips to Clamp.
		animation.wrapMode = WrapMode.Loop;
		
		SetAnimationState(anim_muso_01, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_muso_02, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_muso_03, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_muso_04, 1, WrapMode.Clamp, false);

		SetAnimationState(anim_skill_01, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_skill_02, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_skill_03, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_skill_04, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_skill_05, 1, WrapMode.Clamp, false);
		
		SetAnimationState(anim_atk_01, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_atk_02, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_atk_03, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_atk_04, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_atk_05, 1, WrapMode.Clamp, false);
      	SetAnimationState(anim_atk_06, 1, WrapMode.Clamp, false);

		SetAnimationState(anim_hit, 1, WrapMode.Clamp, false);
		SetAnimationState(anim_dead, 1, WrapMode.Clamp, false);
        if(anim_op != string.Empty)
        {
            SetAnimationState(anim_op, 1, WrapMode.Clamp, false);
        }
    }

	void Awake()
	{
		// Rect(x, y, width, height) here spans -4 to 4 on both x and z, because ProcessArtMove
		// tests (x, z).
		rectBoundary = new Rect(-4.0f, -4.0f, 8.0f, 8.0f);
		InitSFX();
		InitSound(2);

		evt_hit = new AnimationEvent();
		evt_hit.time = 0.5f;
		evt_hit.intParameter = 1;
		evt_hit.stringParameter = "spear_atk01";		
		// Seeding with the starting position makes the first CheckCollider delta start from here.
		lastPositionAP = transform.position;
	}

	void Start()
	{
		bDead = false;
		animation.animateOnlyIfVisible = false;

		// These locals, not the fields of the same name, carry the weapon and skill into
		// ChangeWeapon, which then stores them. If no player is found, the skill stays null and
		// ChangeWeapon returns without loading any clip names.
		int iWeaponType = 1;
		SkillEntry pSkillInfo = null;
		GameObject controll = GameObject.FindGameObjectWithTag("main_control");
		if(controll)
		{
			controlleMain = controll.GetComponent<MainController>();

			if(playerObject != null)
			{
				iWeaponType = playerObject.GetCurrentWeaponType();
				pSkillInfo = playerObject.GetCurrentWeaponSkill();
				UpdateAtkSeqMax(playerObject.LV);
			}
		}

		ChangeWeapon(iWeaponType, pSkillInfo);
		//建立路徑分尋器
		if(pathFinder == null)
		{
			GameObject pathfind = GameObject.Find("PathFind");
			if(pathfind == null)
				return;
			
			pathFinder = pathfind.GetComponent<PathFinder>();
			if(pathFinder == null)
				return;
		}
	}

	GameObject FindTrailDummy(Transform transform, string tag)
	{
		// Depth-first search: each child is tested before its own subtree, and the root passed in
		// is never tested.
		foreach(Transform trans in transform)
		{
			if(trans.gameObject.tag == tag)
			{
				return trans.gameObject;
			}

			GameObject pFind = FindTrailDummy(trans, tag);
			if(pFind)
				return pFind;
		}
		return null;
	}

	public void BindDragSFX(string weapon_sfx, string drag_sfx,  string skill_drag_sfx)
	{
		GameObject trail_obj = FindTrailDummy(this.gameObject.transform, "trail_dummy");

		// Without a trail dummy nothing is created or replaced.
		if(!trail_obj)
		{
			return;
		}
		
		//get dummy drag atk/skill sfx
		if(!dragAtk)
		{
			// If the named effect cannot be created, the default drag and weapon effects are used.
			// The default weapon effect is created inactive.
			dragAtk = CreateMySFX(drag_sfx);
			if(!dragAtk)
				dragAtk = CreateMySFX("drag_atk");
			
			weaponSFX = CreateMySFX(weapon_sfx);
			if(!weaponSFX)
			{
				weaponSFX = CreateMySFX("weapon_sword_006");
				weaponSFX.SetActiveRecursively(false);
			}
			weaponSFX.transform.parent = dragAtk.transform;
			dragAtk.transform.parent = trail_obj.transform;
		}
		else
		{
			//get current atk sfx position and rotation
			Vector3 atkSFXPosition = new Vector3();
			Vector3 atkSFXRotation = new Vector3();
			Vector3 weaponSFXPosition = new Vector3();
			Vector3 weaponSFXRotation = new Vector3();
			
			atkSFXPosition = dragAtk.transform.position;
			atkSFXRotation = dragAtk.transform.eulerAngles;
			weaponSFXPosition = weaponSFX.transform.position;
			weaponSFXRotation = weaponSFX.transform.eulerAngles;
			
			//destroy current and create a new one
			GameObject newAtk = CreateMySFX(drag_sfx);
			if(!newAtk)
				newAtk = CreateMySFX("drag_atk");
			
			newAtk.transform.position = atkSFXPosition;
			newAtk.transform.eulerAngles = atkSFXRotation;
			
			GameObject.DestroyObject(dragAtk);
			dragAtk = newAtk;
			dragAtk.transform.parent = trail_obj.transform;
			
			GameObject newweaponSFX = CreateMySFX(weapon_sfx);
			
			if(!newweaponSFX)
			{
				newweaponSFX = CreateMySFX("weapon_sword_006");
				newweaponSFX.SetActiveRecursively(false);
			}
			
			newweaponSFX.transform.position = weaponSFXPosition;
			newweaponSFX.transform.eulerAngles = weaponSFXRotation;
			
			GameObject.DestroyObject(weaponSFX);
			weaponSFX = newweaponSFX;
			weaponSFX.transform.parent = dragAtk.transform;
		}

		if(!dragSkill)
		{
			dragSkill = CreateMySFX(skill_drag_sfx);
			if(!dragSkill)
				dragSkill = CreateMySFX("drag_skill");
			dragSkill.transform.parent = trail_obj.transform;
		}
	}
	
	void Update()
	{
		//soul
		UpdateSoul();

		// The controller is fetched on every frame and is required; its speed picks between the
		// move and idle clips below.
		SuperCharController charControl = GetComponent<SuperCharController>();

		float move_speed = charControl.GetSpeed();
		// hit back
		if (hitTimer > 0.0f)
		{
			hitTimer -= Time.deltaTime;
			// play hit back animation
			if (hitBackTimer > 0.0f)
			{
				hitBackTimer -= Time.deltaTime;
				// hitBackDir points toward the attacker, so the minus sign pushes away. Example:
				// m_fDistance 1.0 gives a speed of 4 units per second over 0.25 seconds, about 1.0
				// unit in all.
				Vector3 pos = hitBackDir * -1.0f * hitBackDistance * Time.deltaTime;
				CharacterController control = GetComponent<CharacterController>();
				control.Move(pos);
			}
		}
		if(hitAPTimer > 0.0f)
		{
			hitAPTimer -= Time.deltaTime;
		}
		//十字鍵移動中且變身狀態結束時
		if (lastAtk == null)
		{
			// With no attack clip running, a skill chain can no longer be active, so the skill
			// flag is cleared before the idle or move clip is chosen.
			if(bAtkSkill)
				bAtkSkill = false;
			if (move_speed > 0.1f)
				animation.CrossFade(anim_move);
			else
			{
				if(bDead)
					animation.CrossFade(anim_wait_dead);
				else
					animation.CrossFade(anim_wait);
			}
		}
		//控制跳躍時下壓的速度
		if (charControl.IsJumping() &&
		    lastJump.time > landBounceTime)
		{
			// Freezing the jump clip past landBounceTime holds its pose until DidLand. This
			// assumes DidJump has already set lastJump.
			lastJump.speed = 0;
		}

		//有無進行過攻擊動作，如有則離開進行解除鎖定移動
		if (lastAtk != null)
		{
			if(!bAtk)
				bAtk = true;
		}
		else
		{
			if(bAtk)
			{
				//播放中的攻擊or技能Hit不會結束時，解除所有鎖定
				//玩家於解除鎖定動作之後，比砍招/技能的動作快結束則變成原地不動(目前用CrossFade處理)
				//CrossFade的動作過程中，只作換方向喔~
				if(!lastHit)
				{
					SendMessage("UnFreezMove", SendMessageOptions.DontRequireReceiver);
					SendMessage("UnFreezFace", SendMessageOptions.DontRequireReceiver);
					SendMessage("HideDragAll", SendMessageOptions.DontRequireReceiver);
				}
			}
			bAtk = false;
		}

		//有無被打過的范動作，如有則離開進行解除鎖定移動
		if (lastHit != null)
		{
			if(!bHit)
				bHit = true;
		}
		else
		{
			if(bHit)
			{
				//播放中的攻擊or技能Hit不會結束時，解除所有鎖定
				//玩家於解除鎖定動作之後，比砍招/技能的動作快結束則變成原地不動(目前用CrossFade處理)
				//CrossFade的動作過程中，只作換方向喔~
				if (lastAtk == null && !bAtkSkill)
				{
					SendMessage("UnFreezMove", SendMessageOptions.DontRequireReceiver);
					SendMessage("UnFreezFace", SendMessageOptions.DontRequireReceiver);
					SendMessage("HideDragAll", SendMessageOptions.DontRequireReceiver);

				}
			}
			bHit = false;
		}
	}

	#region 動作播放

	void DidJump()
	{
		// PlayNow interrupts whatever is playing; the state is kept so that Update and DidLand can
		// change its speed.
		lastJump = animation.CrossFadeQueued(anim_muso_01, 0.3f, QueueMode.PlayNow);
	}

	/// <summary>
	/// 用派生技進行攻擊
	/// </summary>
	void DidAttakSkill()
	{
		//如果正在進行平砍動作時，進行技能動作強制停止並播放技能動作
		if(lastAtk != null)
		{
			// A running normal attack is ended and its combo is reset, so the skill clip starts
			// from the wait pose.
			OnEventAttackEnd();
			ResetNormalAttack();
		}

		if(pSkillInfo != null && mapAtkPose.ContainsKey(pSkillInfo.m_vPose[0]))
		{
			// The skill's first pose id is mapped to a clip name for the current weapon.
			// CompleteOthers waits until other clips finish, and iCurrentMusoCount restarts at 0
			// for OnEventAttackNext.
			lastAtk = animation.CrossFadeQueued(mapAtkPose[pSkillInfo.m_vPose[0]], 0.1f, QueueMode.CompleteOthers);
			bAtkSkill = true;
			iCurrentMusoCount = 0;
		}
	}

	void DidFire()
	{
		// Presses are ignored during a skill chain or a hit.
		if(bAtkSkill || lastHit != null)
			return;
		
		if(lastAtk == null)
			ResetNormalAttack();
		
		// Example: a first press gives atkSeqNow 1 and plays step 1. A second press during that
		// clip raises atkSeqNow to 2, so the next OnEventAttackNext plays step 2. Presses beyond
		// atkSeqMax are capped.
		atkSeqNow = atkSeq+1;
		if(atkSeqNow > atkSeqMax)
		{
			atkSeqNow = atkSeqMax;
		}
		
		if(atkSeqNow == 1)
		{
			// atkSeqNow equals 1 while a clip is still running only after the combo was reset. The
			// press is then dropped, so a new combo starts only once the clip ends.
			if (lastAtk != null)
			{
				atkSeq = 0;
				atkSeqNow = 0;
				return;
			}

			atkSeq = 1;
			bAtkSkill = false;
			PlayAttack(atkSeq);
		}
	}
	/// <summary>
	/// 重置連貫攻擊順位
	/// </summary>
	void ResetNormalAttack()
	{
		atkSeq = 0;
		atkSeqNow = 0;
	}

	//落地時恢復跳躍之動作速度
	void DidLand()
	{
		// Assumes a jump has set lastJump.
		lastJump.speed = 1.0f;
	}
	public void CameraShake(int iMode, float fFadeIn, float fDuration, float fFadeOut, float fAmp, float fFreq)
	{
		// The camera is looked up by name on each call; if it or its SmoothFollow is missing, the
		// shake is skipped.
		GameObject camera = GameObject.Find("Main Camera");
		if(camera)
		{
			SmoothFollow follow = camera.GetComponent<SmoothFollow>();
			if(follow)
			{
				follow.DoShake(iMode, fFadeIn, fDuration, fFadeOut, fAmp, fFreq);
			}
		}
	}

	/// <summary>
	/// 打在定位點kill延遲於招式之間
	/// </summary>
	/// <param name="evt">播放的動畫參數</param>
	void OnEventAttackPoint(AnimationEvent evt)
	{
		// Forwards the event to any receiver on this object; having no receiver is allowed.
		SendMessage("OnAttack", evt, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 打在技能攻擊
	/// </summary>
	/// <param name="evt">播放的動畫參數</param>
	void OnEventAttackSkill(AnimationEvent evt)
	{
		SendMessage("OnFireSkillAll", SendMessageOptions.DontRequireReceiver);
		OnEventAttackSound(evt);
	}

	/// <summary>
	/// 打在普通攻擊
	/// </summary>
	/// <param name="evt">播放的動畫參數</param>
	void OnEventAttack(AnimationEvent evt)
	{
		SendMessage("OnFireAll", SendMessageOptions.DontRequireReceiver);
		OnEventAttackSound(evt);
	}

	/// <summary>
	/// 打在技能最後一擊攻擊
	/// </summary>
	/// <param name="evt">播放的動畫參數</param>
	void OnEventAttackLast(AnimationEvent evt)
	{
		SendMessage("OnFireLastAll", SendMessageOptions.DontRequireReceiver);
		OnEventAttackSound(evt);
	}

	void OnEventAttackSound(AnimationEvent evt)
	{
		// The frame data is looked up by the event's clip string, time and integer. If none is
		// found the sound is skipped; otherwise its SP2 field names the sound.
		BscFrameData frame_data = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
		if(frame_data == null)
			return;
		PlayMySound(frame_data.SP2);
	}

	/// <summary>
	/// 攻擊時若需要鎖定動作
	/// </summary>
	void OnEventAttackLockMove()
	{
		SendMessage("FreezMove", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 攻擊時解除動作鎖定
	/// </summary>
	void OnEventAttackUnLockMove()
	{
		SendMessage("UnFreezMove", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 攻擊時若需要鎖定動作的方向
	/// </summary>
	void OnEventAttackLockFace()
	{
		SendMessage("FreezFace", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 攻擊時解除動作鎖定的方向
	/// </summary>
	void OnEventAttackUnLockFace()
	{
		SendMessage("UnFreezFace", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// 播放連擊技
	/// </summary>
	void OnEventAttackNext()
	{
		if(bAtkSkill)
		{
			// Example with three skill poses: the first event raises the count to 1 and plays pose
			// 1, the second plays pose 2, and the third reaches 3, which is not below 3, so it
			// returns and the last clip runs out.
			if (pSkillInfo == null || (++iCurrentMusoCount) >= pSkillInfo.m_vPose.Count)
				return;
			// The root is moved to where APControl reached before the next clip restarts
			// APControl's motion from the root.
			ProcessArtMove();
			animation.Stop();
			lastAtk = animation.CrossFadeQueued(mapAtkPose[pSkillInfo.m_vPose[iCurrentMusoCount]], 0.0f, QueueMode.PlayNow);
			bAtkSkill = true;
		}
		else
		{
			// The combo continues only while the step is no higher than the one requested;
			// otherwise the counters go back to 0 and the current clip plays out.
			atkSeq++;
			if(atkSeq <= atkSeqNow)
			{
				ProcessArtMove();
				PlayAttack(atkSeq);
			}
			else
			{
				ResetNormalAttack();
			}
		}
	}

	/// <summary>
	/// 攻擊動作結束時（大家做想做的事）~~
	/// </summary>
	void OnEventAttackEnd()
	{
		// The root takes the attack's displacement first, then the pose cuts straight to wait and
		// both locks are released.
		ProcessArtMove();
		animation.Stop();
		animation.CrossFade(anim_wait, 0.0f);
		bAtkSkill = false;
		OnEventAttackUnLockMove();
		OnEventAttackUnLockFace();
	}

	/// <summary>
	/// 在每個動作設定事件來控制鏡頭的運動
	/// </summary>
	/// <param name="evt">播放的動畫參數</param>
	void OnEventCameraShake(AnimationEvent evt)
	{
		BscFrameData event_info = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
		// IP1 and FP1 to FP5 are passed in order as mode, fade in, duration, fade out, amplitude
		// and frequency.
		CameraShake(event_info.IP1, event_info.FP1, event_info.FP2, event_info.FP3, event_info.FP4, event_info.FP5);
	}

	/// <summary>
	/// 設定連招動作
	/// </summary>
	/// <param name="id">連招順位</param>
	void PlayAttack(int id)
	{
		// Stops every clip so that the new step starts at once with no blend.
		animation.Stop();
		
		switch (id)
		{
			case 1:
            	lastAtk = animation.CrossFadeQueued(anim_atk_01, 0.0f, QueueMode.PlayNow);
                break;
			case 2:
            	lastAtk = animation.CrossFadeQueued(anim_atk_02, 0.0f, QueueMode.PlayNow);
                break;
			case 3:
				lastAtk = animation.CrossFadeQueued(anim_atk_03, 0.0f, QueueMode.PlayNow);
                break;
			case 4:
				lastAtk = animation.CrossFadeQueued(anim_atk_04, 0.0f, QueueMode.PlayNow);
                break;
			case 5:
				lastAtk = animation.CrossFadeQueued(anim_atk_05, 0.0f, QueueMode.PlayNow);
				// Steps 5 and 6 mark the attack as the last one in the combo.
				bAtkLast = true;
                break;
			case 6:
				lastAtk = animation.CrossFadeQueued(anim_atk_06, 0.0f, QueueMode.PlayNow);
				bAtkLast = true;
                break;
			default:
                break;
		}
		if(lastAtk)
		{
			// The base speed 1.3 is multiplied by the attack speed when the component is present.
			// Example: an AttackSpeed of 1.2 gives 1.56.
			lastAtk.speed = 1.3f;
			CCharacterAttr charAttr = this.GetComponent<CCharacterAttr>();
			if(charAttr)
			{
				lastAtk.speed *= charAttr.AttackSpeed;
			}
		}
	}
	/// <summary>
	/// 設定攻擊點位移的處理
	/// (角色移動依照APControl作運算處理，動作結束後全部回歸主角身上)
	/// </summary>
	void ProcessArtMove()
	{	//控制攻擊傳址時的方向
		Transform t = APControl;
		// Only the distance to APControl is used. The root moves that far along its own forward
		// direction, not toward APControl.
		Vector3 vTmp = t.position - this.gameObject.transform.position;
		float fDistance = vTmp.magnitude;
		
		// Example: the root is at the origin facing +z and APControl is about 1.58 away. The
		// target (0, 0, 1.58) lies inside the square, so the root moves there and APControl is
		// snapped back onto it.
		Vector3 pos = this.gameObject.transform.position + this.gameObject.transform.forward * fDistance;
		Vector2 pos2d = new Vector2(pos.x, pos.z);
		if(rectBoundary.Contains(pos2d))
		{
			this.gameObject.transform.position = pos;
			t.position = this.gameObject.transform.position;			
		}
		else
		{
			// Outside the square, APControl is first put on the root and then the root goes to
			// APControl's old position. Because APControl is a child, it moves along with the
			// root.
			vTmp = t.position;
			t.position = this.gameObject.transform.position;
			this.gameObject.transform.position = vTmp;
		}
	}
	/// <summary>
	/// latemove for fix the mouse cause animation error
	/// </summary>
	void LateUpdate()
	{
		//動畫開始時需要先處理APControl
		//在各招式動畫一開始時，BOX都會被重新定位，然後做移動座標運算
		//因每招位移都固定已經改為magic number來處理....|||
		if(bLatePosition)
		{
			// Re-syncs the root and restarts the stored step after the animation pass for this
			// frame.
			ProcessArtMove();
			animation.Stop();
			PlayAttack(iLastAtkSeq);
			bLatePosition = false;
		}
		
		//最後一個處理是：判斷APControl於場景中是否隔著牆進行碰撞
		//動作播到一半插牆被碰到了，則將角色滑回來
		CheckCollider();

		//每個幀都會時時更新角色位置
		lastPositionAP = APControl.position;
	}

	/// <summary>
	/// 偵測APControl播放技能時是否進行碰撞
	/// </summary>
	void CheckCollider()
	{
		if(pathFinder == null)
		{
			return;
		}
		//檢查三個角色疊圖之APBox控制器有無碰到牆壁
		Transform t = APControl;
		// Both APControl and a point 0.3 ahead of it must be blocked for the wall to count.
		bool bPointObstacle = pathFinder.CheckObstacle(t.position);
		bool bAheadObstacle = pathFinder.CheckObstacle(t.position + base.transform.forward * 0.3f);
		
		//播放技能招式中碰撞到
		if(bPointObstacle && bAheadObstacle)
		{
			if(lastAtk != null)
			{
				//找出APControl移動的幅度值，進行扣除鎖定座標
				Vector3 v = t.position - lastPositionAP;
				// The root is pulled back by however far APControl moved since the last
				// LateUpdate, which cancels that frame's advance into the wall.
				transform.position -= v;
				//APControl的碰撞移動時間判定, APControl碰撞盒卡在牆外
				if(hitAPTimer <= 0.0f)
				{
					// The timer is reloaded only after it has run out, so contact on every frame
					// does not keep extending it.
					hitAPTimer = hitAPTimerMax;
				}
			}
			return;
		}
	}

	#endregion
	
	//--------------------------------------------------------------------------------------------
	void CameraFocusYou()
	{
		PlayMySFX("buff_mon", 2.0f);
		// Only queued if the weapon defines that pose.
		if(anim_muso_03 != string.Empty)
		{
			animation.CrossFadeQueued(anim_muso_03);
		}
	}

	//--------------------------------------------------------------------------------------------
	void OnHitWithEvent(AnimationEvent evt)
	{
		//受到攻擊時，會有基本受擊動作、前後位移、Hit效果等等
		if(bDead)
			return;
		
		// Dead characters get no hit sound, effect or reaction.
		OnEventHitSound(evt);
		OnEventHitSFX(evt);
		OnHit();
	}

	void OnHurtWithEvent(CHurtInfo hurt_info)
	{
		if(bDead || hurt_info == null)
			return;
		if(hurt_info.m_bHurt == false)
			return;
		
		//做Hurt的動作
		if(hitTimer <= 0.0f)
		{//第一次受到攻擊時才啟動
			//播打中動作
			if(lastAtk != null)
			{
				// A running attack or skill is cancelled: its displacement is applied, and the
				// combo and skill flag are reset.
				ProcessArtMove();
				animation.Stop();
				ResetNormalAttack();
				bAtkSkill = false;
			}
			lastHit = animation.CrossFadeQueued(anim_hit, 0.0f, QueueMode.PlayNow);

			//設定倒數計時器
			hitTimer = hitTimerMax;
			if(hurt_info.m_fDistance > 0.0f)	//後退
			{
				// Distance is turned into a speed so that Update covers m_fDistance in
				// hitBackTimerMax seconds.
				hitBackDistance = hurt_info.m_fDistance / hitBackTimerMax;
				
				hitBackDir = hurt_info.m_AttackerPos - this.transform.position;
				hitBackDir = hitBackDir.normalized;
				hitBackTimer = hitBackTimerMax;
			}
		}
	}
	void OnHit()
	{
		if(bDead)
			return;
	}

	void OnDead()
	{
		// Set first so that hit and hurt callbacks stop at once, before the attack is ended.
		bDead = true;
		if(lastAtk != null)
		{
			OnEventAttackEnd();
			ResetNormalAttack();
			bAtkSkill = false;
		}
		
		// PlayNow cuts to the death clip.
		animation.CrossFadeQueued(anim_dead, 0.1f, QueueMode.PlayNow);
		PlayMySound("voice_male_09");
	}
	void OnResurrect()
	{
		// Clears the death flag so that hits are handled again and Update returns to the normal
		// wait clip.
		if(bDead)
			bDead = false;
		
		PlayMySFX("respown", 3.0f, true);
		PlayMySound("effect_revival_01");
		if(anim_muso_03 != string.Empty)
		{
			animation.CrossFadeQueued(anim_muso_03);
		}
	}
	void OnSFXInvincible()
	{
	}
	void OnSFXHealth()
	{
		// The health, skill, knight and level-up effects differ only in effect name and duration.
		PlayMySFX("potion_r", 2.0f, true);
	}
	void OnSFXSkill()
	{
		PlayMySFX("potion_o", 2.0f);
	}
	void OnSFXKnight()
	{
		PlayMySFX("potion_g", 2.0f);
	}
	void OnSFXLevelUp()
	{
		PlayMySFX("level_up", 3.0f, true);
		PlayMySound("effect_lvup_01", 1);
	}
}
