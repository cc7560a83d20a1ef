/*
 * Moves a CharacterController each frame and resolves its attacks against tagged targets in the
 * scene. Update turns camera-relative input from the on-screen joystick, keyboard axes or gamepad
 * into a smoothed direction and speed. A rush in progress can override that speed, then gravity is
 * added and the body is moved and turned. Update also counts down the timed states (invincible,
 * armor break, super armor), the attack and skill cooldowns, and the camera-release timer. The
 * attack entry points pick targets by distance or by the shape test in CheckInRange and pass them
 * to _ExecuteHit, which sends damage messages and adds to hitCount; updateScore reports that count
 * and resets it. bMixed chooses between a skill that starts a super rush with repeated area hits
 * and a skill that only sends a message and takes invincibility from SuperCharAnimation.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(CharacterController))]
class SuperCharController : MonoBehaviour
{
	/// <summary>
	/// Filled on first use by the pHorseSkillInfo getter. It supplies the range and damage factors
	/// used by OnAttackSuper.
	/// </summary>
	HorseSkillEntry m_pHorseSkillInfo = null;

	private HorseSkillEntry pHorseSkillInfo
	{
		get
		{
			// Lazy lookup. The entry comes from SuperCharAnimationOnlyHorse on the same object if
			// it has one, and otherwise from the fixed key in CommonData's table, so that table
			// must hold the key. Once set, the entry is never looked up again.
			if (m_pHorseSkillInfo == null)
			{
				SuperCharAnimationOnlyHorse pScript = GetComponent<SuperCharAnimationOnlyHorse>();
				if(pScript)
				{
					m_pHorseSkillInfo = pScript.pHorseSkillInfo;
				}

				if (m_pHorseSkillInfo == null)
				{
					m_pHorseSkillInfo = CommonData.m_pHorseSkillTable.m_mapEntry[40001];
				}
			}
			return m_pHorseSkillInfo;
		}
	}

	public Joystick joystickLeft;
	public Joystick joystickRight;
	public Joystick joystickCenter;
	
	public GameObject objMain;
	public int hitCount = 0;
	
	public MainController controlleMain;
	
	private GameObject dragAtk_trail;
	private GameObject dragSkill_trail;

	public bool bMixed = false;
	/// <summary>
	/// Final top speed is built in two steps. Awake multiplies by 0.66 when bMixed is false, and
	/// Start multiplies by CCharacterAttr.MoveSpeed. With MoveSpeed 2 and bMixed false: 1.5 * 0.66
	/// * 2 = 1.98.
	/// </summary>
	private float max_speed = 1.5f;

	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public float smoothSpeed = 10.0f;
	public float smoothDirection = 10.0f;
	public bool canJump = true;

	/// <summary>
	/// The attack and skill cooldowns count down in Update. DoFire and DoSkill only act once their
	/// timer is at or below zero.
	/// </summary>
	private float AttackTimer = 0;
	private float AttackTimerMax = 0.2f;
	private float SkillTimer = 0;
	private float SkillTimerMax = 0.2f;

	/// <summary>
	/// Sets how often bMixed movement and super rushes call OnAttackSuper.
	/// </summary>
	private float hitRushTimer = 0;
	private float hitRushTimerMax = 0.3f;

	/// <summary>
	/// Set by DoCameraFree, which detaches the camera's follow target. When Update counts it below
	/// zero, the follow target is set back to this transform.
	/// </summary>
	private float cameraFreeTimer = 0;
	private float cameraFreeTimerMax = 0.5f;

	public Vector3 rushDestPos = Vector3.zero;
	public bool rushRunning = false;
	public float rushTimer = 0;
	public float rushMaxTime = 1.3f;
	public float rushMoveSpeed = 0;
	public bool rushSuper = false;
	/// <summary>
	/// DoRushSuper sets this false. rushUpdate sets it back to true on the one frame where the rush
	/// re-aims, so the re-aim happens only once per super rush.
	/// </summary>
	bool bRushSuperSFX = true;

	private float verticalSpeed = 0.0f;
	private float moveSpeed = 0.0f;

	private Vector3 moveDirection = Vector3.zero;
	private bool grounded = false;
	private bool jumping = false;

	private Transform transformAP = null;
	
	public bool bMove = true;
	public bool bFace = true;

	/// <summary>
	/// Set by resetInit. On the next Update, both drag trails and the super effect are switched off
	/// once.
	/// </summary>
	public bool bInit = true;

	Vector3 vAtkHintScale;
	public bool bAtkHint = false;
	public GameObject hintAtkMarkPrefab;
	
	void Awake()
	{
		bDead = false;

		// When bMixed is false, the turn rate is forced to 45, which replaces any value set in the
		// Inspector.
		if( !bMixed )
			smoothDirection = 45f;

		if( !bMixed )
		{
			max_speed = max_speed*0.66f;
		}

		vAtkHintScale = new Vector3(20f, 20, 20);
		// Starts from the current facing so that Quaternion.LookRotation in the first Update has a
		// non-zero direction.
		moveDirection = transform.TransformDirection(Vector3.forward);

		objMain = GameObject.FindGameObjectWithTag("main_control");
		if(objMain)
		{
			controlleMain = objMain.GetComponent<MainController>();
		}

		resetInit();

		// A built-in animation event used for rush and area skill hits. Its stringParameter is
		// what FightingFomula uses to choose the damage and hurt pose.
		evt_super = new AnimationEvent();
		evt_super.time = 0.5f;
		evt_super.intParameter = 1;
		evt_super.stringParameter = "horse_skill_atk01";
	}

	/// <summary>
	/// Depth-first search. Each child's tag is checked before its own children are searched, and
	/// the first match wins. The transform passed in is not checked itself.
	/// </summary>
	GameObject FindTrailDummy(Transform transform, string tag)
	{
		for (int i = 0; i != transform.GetChildCount(); ++i)
		{
			Transform t = transform.GetChild(i);
			if(t.gameObject.tag == tag)
				return t.gameObject;

			GameObject obj = FindTrailDummy(t, tag);
			if(obj)
				return obj;
		}
			
		return null;
	}
	
	/// <summary>
	/// Runs after Awake, so the MoveSpeed scaling here is applied on top of the 0.66 factor from
	/// Awake.
	/// </summary>
	void Start()
	{
		GameObject ctrlObj = GameObject.Find("Controller");
		if(ctrlObj)
		{
			HUDController pHCtrl = ctrlObj.GetComponent<HUDController>();

			if(pHCtrl && pHCtrl.JoysticObject)
			{
				joystickLeft = pHCtrl.JoysticObject.GetComponent<Joystick>();

				if (joystickLeft)
				{
					joystickLeft.enabled = true;
				}
			}
		}

		CCharacterAttr pCharAttr = GetComponent<CCharacterAttr>();
		if(pCharAttr)
		{
			max_speed = max_speed*pCharAttr.MoveSpeed;
		}
	}

	public void resetInit()
	{
		bInit = true;
	}

	void UpdateSmoothedMovementDirection()
	{
		// While dead or paused, only the speed is cleared. moveDirection keeps its value, so the
		// character keeps facing the same way.
		if( bDead || controlleMain.IsPauseInput )
		{
			moveSpeed = 0f;
			return;
		}

		// Put the camera into that math!
		Transform cameraTransform = Camera.main.transform;
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		// Turns the flattened camera forward into a perpendicular in the XZ plane. A forward of
		// (0,0,1) gives a right of (1,0,0).
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		
		Vector3 targetDirection = Vector3.zero;

		// RTS 摇杆  
		if (joystickLeft)
		{
			targetDirection = ( (joystickLeft.position.x) * right) +
				( (joystickLeft.position.y) * forward);
		}
		
		// 键盘
		if (targetDirection == Vector3.zero)
		{
			targetDirection = ((Input.GetAxis("Horizontal")) * right) +
				(Input.GetAxis("Vertical") * forward);
		}
		
		if (targetDirection == Vector3.zero && CommonData.UseJoystick && CDaemon<CGamePadController>.Instance.IsJoystickConnect())
		{
			// Gamepad y is subtracted rather than added, so its sign is the opposite of the
			// keyboard's Vertical axis.
			targetDirection = ((CGamePadController.stick.x) * right) - (CGamePadController.stick.y * forward);
		}
		
		if (targetDirection == Vector3.zero && CommonData.UseJoystick && CDaemon<CGamePadController>.Instance.IsJoystickConnect())
		{
			targetDirection = ((CGamePadController.dPad.x) * right) - (CGamePadController.dPad.y * forward);
		}

		// Smooth the speed based on the current target direction
		if( targetDirection != Vector3.zero )
		{
			// The blend factor is smoothDirection * deltaTime, which Lerp clamps at 1. With 45 and
			// a 0.02 s frame the factor is 0.9, so turning is nearly instant. Normalizing keeps
			// the vector at unit length for the speed multiply.
			moveDirection = Vector3.Lerp( moveDirection, targetDirection, smoothDirection * Time.deltaTime );
			moveDirection = moveDirection.normalized;
		}
		
		// Choose target speed

		float dltSmoothSpeed = smoothSpeed*Time.deltaTime;
		// In the air, speed changes at half the rate.
		if(!grounded)
			dltSmoothSpeed = dltSmoothSpeed*0.5f;
		
		// Stick deflection only decides moving or stopped, so partial tilt does not slow the
		// character. With smoothSpeed 10 and a 0.02 s frame, speed rises from 0 to 0.2 of
		// max_speed in the first frame.
		float nLen = targetDirection.magnitude;
		if(nLen > 0)
			nLen = 1;

		moveSpeed = Mathf.Lerp( moveSpeed, nLen*max_speed, dltSmoothSpeed);
	}

	float invincibleTimer = 0;
	float armorbreakTimer = 0;
	float superarmorTimer = 0;

	bool bDead = false;
	void Update()
	{
		// While dead, HP is polled each frame. Once it is above zero again, the character revives
		// with 3 seconds of invincibility and OnResurrect is sent.
		if( bDead )
		{
			CCharacterAttr pCharAttr = GetComponent<CCharacterAttr>();
			if(pCharAttr)
			{
				if(pCharAttr.HP > 0)
				{
					bDead = false;
					SetInvincibleTime(3f);
					SendMessage("OnResurrect", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// Each timed state ends on the first frame its timer drops below zero.
		if( bInvincible )
		{
			invincibleTimer -= Time.deltaTime;
			if(invincibleTimer < 0)
			{
				bInvincible = false;
			}
		}

		if( bArmorBreak )
		{
			armorbreakTimer -= Time.deltaTime;
			if(armorbreakTimer < 0)
			{
				bArmorBreak = false;
			}
		}

		if( bSuperArmor )
		{
			superarmorTimer -= Time.deltaTime;
			if(superarmorTimer < 0)
			{
				bSuperArmor = false;
			}
		}
		
		if(bInit)
		{
			bInit = false;
			
			HideDragAll();
			SuperSFX(false);
		}

		// The order sets speed priority: input smoothing first, then the freeze and death
		// overrides, then rushUpdate, which can still set speed after those overrides.
		UpdateSmoothedMovementDirection();
		//-----------------------------------------
		if( !bMove )
			moveSpeed = 0;

		if(bDead)
			moveSpeed = 0;
		
		// For bMixed, freezing also pauses any rush, because its timer and destination check are
		// not updated.
		if (bMixed && !bMove)
		{
		}
		else
		{
			rushUpdate();
		}

		// Apply gravity 重力作用  
		if (grounded)
			verticalSpeed = 0;

		verticalSpeed -= gravity * Time.deltaTime;

		// Calculate actual motion
		Vector3 movement = moveDirection*moveSpeed + new Vector3(0, verticalSpeed, 0);
		// Horizontal and vertical motion are added together first and then scaled by frame time
		// together.
		movement *= Time.deltaTime;
		
		// Move the controller
		CharacterController controller = GetComponent<CharacterController>();
		CollisionFlags flags = controller.Move(movement);
		
		// Set rotation to the move direction
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;

		if(bFace)
		{
			// Faces moveDirection, which keeps its last value when there is no input.
			transform.rotation = Quaternion.LookRotation(moveDirection);
		}
		
		if (grounded && jumping)
		{
			jumping = false;
			SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
		}

		if(AttackTimer > 0)
			AttackTimer = AttackTimer - Time.deltaTime;

		if(SkillTimer > 0)
			SkillTimer = SkillTimer - Time.deltaTime;

		if(hitRushTimer > 0)
			hitRushTimer = hitRushTimer - Time.deltaTime;

		// Once the release time runs out, the camera's SmoothFollow target is set back to this
		// character.
		if(cameraFreeTimer > 0)
		{
			cameraFreeTimer -= Time.deltaTime;
			if(cameraFreeTimer < 0)
			{
				GameObject objMainCamera = GameObject.Find("Main Camera");
				if (objMainCamera)
				{
					SmoothFollow pSF = objMainCamera.GetComponent<SmoothFollow>();
					if (pSF)
					{
						pSF.target = gameObject.transform;
					}
				}
			}
		}

		// A super rush hits around the character every 0.05 s. Otherwise, bMixed movement above
		// speed 1 hits every 0.3 s, which takes most of the 1.5 * MoveSpeed top speed.
		if (rushSuper)
		{
			if(hitRushTimer <= 0)
			{
				OnAttackSuper(transform.forward);
				hitRushTimer = 0.05f;
			}
		}
		else 
		if (bMixed && moveSpeed > 1 && hitRushTimer <= 0)
		{
			OnAttackSuper(transform.forward);
			hitRushTimer = hitRushTimerMax;
		}

		// The child named APControl is looked up again every frame. It is used as the attack
		// origin in CheckInRange and as the attacker position sent in hurt info.
		UpdateAP();
	}
	
	public void rushUpdate()
	{
		if (rushRunning)
		{
			// A super rush runs at a fixed speed of 4. Other rushes use the speed chosen by DoRush
			// or DoRushLast.
			if(rushSuper)
				moveSpeed = 4;
			else
				moveSpeed = rushMoveSpeed;

			rushTimer = rushTimer-Time.deltaTime;
			// With rushMaxTime 1.3, this runs about 0.1 s into a super rush. The destination is
			// re-aimed to 3.3 ahead of the current facing and the timer is restarted, so the rush
			// gets a second full leg.
			if(rushTimer < 1.2f && !bRushSuperSFX)
			{
				SendMessage("OnSFXHorseRun", SendMessageOptions.DontRequireReceiver);
				bRushSuperSFX = true;

				DoRushSuperReDir(transform.forward);
				rushTimer = rushMaxTime;
			}

			Vector3 dif = rushDestPos - transform.position;
			dif.y = 0;
			// The rush ends when the horizontal distance to the destination is under 1.3, or when
			// time runs out. A DoRush target 2 ahead therefore stops after about 0.7 units, and a
			// super rush target 3.3 ahead after about 2 units.
			if (dif.magnitude < 1.3 || rushTimer < 0)
			{
				rushRunning = false;
				moveSpeed = 0;

				if(rushSuper)
				{
					rushSuper = false;
					SuperEnd();
				}
			}
		}
	}

	void UpdateAP()
	{
		Transform srcTransAP = null;
		Transform[] children = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in children)
		{
			if( child.name == "APControl" )
			{
				srcTransAP = child;
				break;
			}
		}

		transformAP = srcTransAP;
	}

	bool bInvincible = false;
	public void SetInvincibleTime(float time)
	{
		bInvincible = true;
		invincibleTimer = time;;
	}

	public bool IsInvincible()
	{
		// When bMixed is false, an active attack skill in SuperCharAnimation also counts as
		// invincible. That component must be present.
		if (!bMixed)
		{
			SuperCharAnimation pScript = GetComponent<SuperCharAnimation>();
			if( pScript.bAtkSkill )
				return true;
		}

		return bInvincible;
	}
	
	bool bArmorBreak = false;
	public void SetArmorBreak(float time)
	{
		bArmorBreak = true;
		armorbreakTimer = time;
	}
	public bool IsArmorBreak()
	{
		return bArmorBreak;
	}

	bool bSuperArmor = false;
	public void SetSuperArmor(float time)
	{
		bSuperArmor = true;
		superarmorTimer = time;
	}
	public bool IsSuperArmor()
	{
		return bSuperArmor;
	}

	public float GetSpeed()
	{
		return moveSpeed;
	}
	
	public void SetSpeed(float speed)
	{
		moveSpeed = speed;
	}
	
	public bool IsJumping()
	{
		return jumping;
	}
	
	public Vector3 GetDirection()
	{
		return moveDirection;
	}
	
	public void FreezMove()
	{
		bMove = false;
	}
	
	public void UnFreezMove()
	{
		bMove = true;
	}

	public void FreezFace()
	{
		bFace = false;
	}
	
	public void UnFreezFace()
	{
		bFace = true;
	}
	
	public void ShowDragSkill()
	{
		SwitchTrail(0, true);
	}
	
	public void ShowDragAtk()
	{
		SwitchTrail(1, true);
	}
	
	public void HideDragAll()
	{
		SwitchTrail(0, false);
		SwitchTrail(1, false);
	}
	
	/// <summary>
	/// Id 0 is the skill trail and id 1 is the attack trail. Any other id does nothing.
	/// </summary>
	public void SwitchTrail(int id, bool b)
	{
		GameObject dummy = null;
		if(id == 0)
		{
			// Id 0 is the skill trail and id 1 the attack trail; each is cached after the first find.
			if(dragSkill_trail == null)
				dragSkill_trail = FindTrailDummy(transform, "trail_skill");
			dummy = dragSkill_trail;
		}
		else if(id == 1)
		{
			if(dragAtk_trail == null)
				dragAtk_trail = FindTrailDummy(transform, "trail_atk");
			dummy = dragAtk_trail;
		}

		// A missing dummy is skipped. A dummy that is found must have a TrailRenderer, but
		// XMotionTrail is optional.
		if (dummy)
		{
			TrailRenderer trailRender = dummy.GetComponent<TrailRenderer>();
			trailRender.enabled = b;

			XMotionTrail xmt = dummy.GetComponent<XMotionTrail>();
			if(xmt)
				xmt.m_turnOn = b;
		}
	}
	
	public void CameraShake()
	{
		GameObject objMainCamera = GameObject.Find("Main Camera");
		if (objMainCamera)
		{
			SmoothFollow pSF = objMainCamera.GetComponent<SmoothFollow>();
			if (pSF)
			{
				pSF.DoShake();
			}
		}
	}
	
	void DoCameraFree()
	{
		DoCameraFree(cameraFreeTimerMax);
	}
	
	/// <summary>
	/// The timer is set only when the camera object exists, so the follow target is restored only
	/// after a release that actually happened.
	/// </summary>
	void DoCameraFree(float time)
	{
		GameObject objMainCamera = GameObject.Find("Main Camera");
		if (objMainCamera)
		{
			SmoothFollow pSF = objMainCamera.GetComponent<SmoothFollow>();
			if (pSF)
			{
				pSF.target = null;
			}
			
			cameraFreeTimer = time;
		}
	}
	
	/// <summary>
	/// hitCount builds up across _ExecuteHit calls. This reports it with the current skill flag
	/// (always false for bMixed), shakes the camera and clears it. It does nothing when there were
	/// no hits.
	/// </summary>
	public void updateScore()
	{
		if(controlleMain && hitCount > 0)
		{
			if (bMixed)
				controlleMain.UpdateComboCount(hitCount, false);
			else
			{
				SuperCharAnimation pScripts = GetComponent<SuperCharAnimation>();
				controlleMain.UpdateComboCount(hitCount, pScripts.bAtkSkill);
			}
			
			CameraShake();
			
			hitCount = 0;
		}
	}

	/// <summary>
	/// The joysticks are switched off and on together with this component, so disabling it also
	/// stops their input.
	/// </summary>
	public void OnDisable()
	{
		if(joystickLeft)
			joystickLeft.enabled = false;
		if(joystickRight)
			joystickRight.enabled = false;
		if(joystickCenter)
			joystickCenter.enabled = false;
	}

	public void OnEnable()
	{
		if(joystickLeft)
			joystickLeft.enabled = true;
		if(joystickRight)
			joystickRight.enabled = true;
		if(joystickCenter)
			joystickCenter.enabled = true;
	}
	
	/// <summary>
	/// Returns true only when the 0.2 s cooldown had run out and the attack started.
	/// </summary>
	public bool DoFire()
	{
		if(bDead)
			return false;

		if (AttackTimer <= 0)
		{
			ShowDragAtk();
			SendMessage("DidFire", SendMessageOptions.DontRequireReceiver);
			
			AttackTimer = AttackTimerMax;
			return true;
		}

		return false;
	}
	
	public bool DoSkill()
	{
		if(bDead)
			return false;
		
		if (SkillTimer <= 0)
		{
			ShowDragSkill();
			// For bMixed the skill is a super rush straight ahead. Otherwise it only sends a
			// message, and the skill logic is left to whatever receives DidAttakSkill.
			if (bMixed)
			{
				DoRushSuper( transform.forward );
			}
			else
			{
				SendMessage("DidAttakSkill", SendMessageOptions.DontRequireReceiver);
			}
			
			SkillTimer = SkillTimerMax;
			return true;
		}

		return false;
	}

	/// <summary>
	/// A strong rush: speed 1.7 toward a point 2 ahead. It ends through rushUpdate's distance or
	/// timer check.
	/// </summary>
	public void DoRushLast()
	{
		if(bDead)
			return;

		rushMoveSpeed = 1.7f;
		rushDestPos = transform.position + transform.forward * 2.0f;
		rushRunning = true;
		rushTimer = rushMaxTime;
	}
	
	/// <summary>
	/// Same target as DoRushLast but at speed 0.3.
	/// </summary>
	public void DoRush()
	{
		if(bDead)
			return;

		rushMoveSpeed = 0.3f;
		rushDestPos = transform.position + transform.forward * 2.0f;
		rushRunning = true;
		rushTimer = rushMaxTime;
	}

	/// <summary>
	/// Only turns the body and moves the destination. The rush flags and timer are left as they
	/// are.
	/// </summary>
	public void DoRushSuperReDir( Vector3 dir )
	{
		if( dir != Vector3.zero )
			transform.forward = dir;

		rushDestPos = transform.position + transform.forward * 3.3f;
	}

	public void DoRushSuper( Vector3 dir )
	{
		if(bDead)
			return;

		if( dir != Vector3.zero )
			transform.forward = dir;

		rushDestPos = transform.position + transform.forward * 3.3f;
		rushRunning = true;
		rushSuper = true;
		// Clearing hitRushTimer makes the first OnAttackSuper happen on the very next Update.
		hitRushTimer = 0;
		rushTimer = rushMaxTime;
		
		SuperStart();

		bRushSuperSFX = false;
		SendMessage("OnSFXHorseUnique", SendMessageOptions.DontRequireReceiver);
		SendMessage("PlayMyTake", SendMessageOptions.DontRequireReceiver);
	}
	
	public void SuperStart()
	{
		SuperTrail(true);
		HideDragAll();
	}
	
	public void SuperEnd()
	{
		SuperTrail(false);
	}	

	/// <summary>
	/// Searches the whole scene by tag and uses the first match, so the trail need not be a child
	/// of this character.
	/// </summary>
	public void SuperTrail(bool b)
	{
		GameObject dummy = GameObject.FindGameObjectWithTag("trail_super");
		if(dummy)
		{
			TrailRenderer trailRender = dummy.GetComponent<TrailRenderer>();
			trailRender.enabled = b;
		}
	}	
	
	public void SuperSFX(bool b)
	{
		GameObject dummy = GameObject.FindGameObjectWithTag("sfx_super");
		if(dummy)
		{
			dummy.SetActiveRecursively(b);
		}
	}

	/// <summary>
	/// Characters and msobj targets are hit within m_fAtkRange, measured as full 3D distance. They
	/// take the rush factor during a super rush and the hit factor otherwise. bsobj objects within
	/// 0.5 are destroyed instead, and that does not add to hitCount.
	/// </summary>
	public void OnAttackSuper( Vector3 dir )
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag("corpse");
		foreach(GameObject gObj in targets)
		{
			if (gObj.transform)
			{
				Vector3 dif = gObj.transform.position - transform.position;

				if (dif.magnitude < pHorseSkillInfo.m_fAtkRange)
				{
					if(rushSuper)
						_ExecuteHit(gObj, evt_super, pHorseSkillInfo.m_fRushFactor);
					else
						_ExecuteHit(gObj, evt_super, pHorseSkillInfo.m_fHitFactor);
				}
			}
		}

		targets = GameObject.FindGameObjectsWithTag("msobj");
		foreach (GameObject gObj in targets)
		{
			Vector3 dif = gObj.transform.position - transform.position;

			if (dif.magnitude < pHorseSkillInfo.m_fAtkRange)
			{
				if(rushSuper)
					_ExecuteHit(gObj, evt_super, pHorseSkillInfo.m_fRushFactor);
				else
					_ExecuteHit(gObj, evt_super, pHorseSkillInfo.m_fHitFactor);
			}
		}	

		targets = GameObject.FindGameObjectsWithTag("bsobj");
		foreach (GameObject gObj in targets)
		{
			Vector3 dif = gObj.transform.position - transform.position;
			if (dif.magnitude < 0.5f)
			{
				if(rushSuper)
					_ExecuteBreakSobj(gObj, evt_super, pHorseSkillInfo.m_fRushFactor);
				else
					_ExecuteBreakSobj(gObj, evt_super, pHorseSkillInfo.m_fHitFactor);
			}
		}
		
		updateScore();
	}

	public void OnAttack(AnimationEvent evt)
	{
		if (controlleMain == null)
			return;

		// Here, every battle unit should consult their own animation handler.
		BscFrameData animEvent = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
		List<GameObject> targets = new List<GameObject>();
		// A PvP enemy only attacks the main player. Others attack all corpse and msobj tagged
		// objects, and only they report a score.
		if (GetComponent<CCharacterAttr>().IsPvpEnemy)
			targets.Add(controlleMain.GetMainPC());
		else
		{
			targets.AddRange(GameObject.FindGameObjectsWithTag("corpse"));
			targets.AddRange(GameObject.FindGameObjectsWithTag("msobj"));
		}
		foreach (GameObject gObj in targets)
		{
			if (gObj == null)
				continue;
			// Check for geometry restrictions.
			if (CheckInRange(gObj.transform.position, animEvent.IP1, animEvent.FP1, animEvent.FP2, animEvent.FP3, animEvent.FP4, animEvent.FP5))
				_ExecuteHit(gObj, evt);
		}
		
		if (!GetComponent<CCharacterAttr>().IsPvpEnemy)
			updateScore();
	}

	bool CheckInRange(Vector3 positionTarget, int type, float fp1, float fp2, float fp3, float fp4, float fp5)
	{
		// Offsets start at the APControl child when one is found, and otherwise at this transform.
		Transform srcTransAP = transform;
		if (transformAP)
		{
			srcTransAP = transformAP;
		}

		// Debug aid: a marker is placed at every target tested and removed after 5 seconds.
		if(bAtkHint && hintAtkMarkPrefab)
		{
			GameObject obj = (GameObject)Instantiate(hintAtkMarkPrefab);
			obj.transform.position = positionTarget;
			Destroy(obj, 5);
		}
		
		float DF1 = fp1;
		float DF2 = fp2;
		float DF3 = fp3;
		float DF5 = fp5;

		// fp1 and fp2 shift the centre forward and right, and fp5 is the radius or length. Only
		// fp5 is scaled for non-player attackers.
		if(!GetComponent<CCharacterAttr>().IsPC)
		{
			DF5 *= GetComponent<CCharacterAttr>().MonsterAttackRangeScale;
		}
		
		if (type == 10)		// Circle
		{
			Vector3 kCenter = srcTransAP.position;
			kCenter += transform.forward * DF1;
			kCenter += transform.right * DF2;

			if(bAtkHint)
			{
				GameObject objAtkCircle = GameObject.FindGameObjectWithTag("AtkCircle");
				if (objAtkCircle)
				{
					objAtkCircle.transform.position = kCenter;
					objAtkCircle.transform.localScale = vAtkHintScale * DF5;
				}

				GameObject objAtkMark = GameObject.FindGameObjectWithTag("AtkMarkPC");
				if (objAtkMark)
				{
					objAtkMark.transform.position = kCenter + transform.forward*0.15f;
					objAtkMark.transform.forward = transform.forward;
				}

				GameObject objAtkMark2 = GameObject.FindGameObjectWithTag("AtkMarkPC2");
				if (objAtkMark2)
				{
					objAtkMark2.transform.position = kCenter;
					objAtkMark2.transform.forward = transform.forward;
				}
			}

			Vector3 dif = positionTarget - kCenter;
			if (dif.magnitude < DF5)
			{
				Vector3 dirOutPut = dif.normalized;
				
				// The angle is measured from forward. It is 0 to 180 on the right side and 180 to
				// 360 on the left, because of the 360 minus step below. A target straight to the
				// left gives 90, and since it is nearer to -right, it becomes 270.
				float resDir = Mathf.Acos ( Vector3.Dot(dirOutPut, transform.forward) ) * 180.0f / Mathf.PI;
				
				Vector3 rightN = transform.right*-1;
				float fAngleLeft = Mathf.Acos (Vector3.Dot(dirOutPut, rightN)) * 180.0f / Mathf.PI;
				float fAngleRight = Mathf.Acos (Vector3.Dot(dirOutPut, transform.right)) * 180.0f / Mathf.PI;
				if ( fAngleLeft < fAngleRight )
					resDir = 360-resDir;
				
				// DF3 is the start angle and fp4 is the sweep. When the arc passes 360 it wraps:
				// with DF3 300 and fp4 120, angles of 300 and up or of 60 and under pass.
				if (DF3 + fp4 <= 360)
				{
					if (resDir >= DF3 && resDir <= DF3 + fp4)
						return true;
				}
				else
				{
					if (resDir >= DF3 || resDir <= fp4-(360-DF3) )
						return true;
				}
			}
		}
		else if (type == 11) // rect
		{				
			float rectWdithAngle3 = DF3;
			// A width of zero falls back to 0.3.
			if( rectWdithAngle3 == 0 )
				rectWdithAngle3 = 0.3f;

			Vector3 kCenter = srcTransAP.position;
			kCenter += transform.forward * DF1;
			kCenter += transform.right * DF2;
			
			if(bAtkHint)
			{
				GameObject objAtkRect = GameObject.FindGameObjectWithTag("AtkRect");
				if (objAtkRect)
				{
					objAtkRect.transform.position = kCenter + transform.forward * DF5*0.5f;
					objAtkRect.transform.localScale = new Vector3(vAtkHintScale.x*rectWdithAngle3*0.5f, vAtkHintScale.y*DF5*0.5f, vAtkHintScale.z*DF5*0.5f);
					objAtkRect.transform.forward = transform.forward;
				}

				GameObject objAtkMark = GameObject.FindGameObjectWithTag("AtkMarkPC");
				if (objAtkMark)
				{
					objAtkMark.transform.position = kCenter + transform.forward * 0.15f;
					objAtkMark.transform.forward = transform.forward;
				}

				GameObject objAtkMark2 = GameObject.FindGameObjectWithTag("AtkMarkPC2");
				if (objAtkMark2)
				{
					objAtkMark2.transform.position = kCenter;
					objAtkMark2.transform.forward = transform.forward;
				}
			}

			Vector3 targetPos = positionTarget - kCenter;
			Vector3 vL = Vector3.Project(targetPos, transform.forward); 
			float DisL = vL.magnitude;

			Vector3 vW = Vector3.Project(targetPos, transform.right);
			float DisW = vW.magnitude;

			Vector2 vF = new Vector2(transform.forward.x, transform.forward.z);;
		    Vector2 vT = new Vector2(targetPos.x, targetPos.z); ;
			float fDot = Vector2.Dot(vF, vT);

			// The rectangle starts at the centre and reaches DF5 ahead, half its width to each
			// side, and the dot test rejects targets behind it. With width 1 and length 2, a
			// target 1.5 ahead and 0.4 to the side is hit, but one 0.6 to the side is missed.
			if ( DisW < rectWdithAngle3 * 0.5f && DisL < DF5 && fDot > 0)
			{
					return true;
			}
		}

		return false;
	}
	
	public void OnFire()
	{
		RaycastHit hit;

		Vector3 pos = transform.position;
		Debug.Log(pos);

		// Reaches only 0.3 past the sphere's 0.3 radius. Only the first thing hit gets OnHit, sent
		// to its root object.
		Physics.SphereCast(pos, 0.3f, transform.forward, out hit, 0.3f);
		Debug.Log(hit.transform);
		if (hit.transform) {
			hit.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnFireAll()
	{
	    RaycastHit[] hitList;
		Vector3 pos = transform.position;
		// The cast starts 0.03 behind the character and sweeps 0.5 forward, then tagged targets
		// within 0.5 also get OnHit. These hits bypass _ExecuteHit, so hitCount is not raised
		// here.
		hitList = Physics.SphereCastAll(pos-transform.forward*0.03f, 0.5f, transform.forward*0.03f, 0.5f);
		updateScore();
		foreach (RaycastHit hit in hitList) 
		{
				if ( hit.transform != null ) 
				{
						hit.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
				}
		}

		GameObject[] Targets = GameObject.FindGameObjectsWithTag("corpse");
		foreach(GameObject target in Targets)
		{
			if (target.transform)
			{
				Vector3 dif = target.transform.position - transform.position;
				if (dif.magnitude < 0.5)
					target.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		Targets = GameObject.FindGameObjectsWithTag("msobj");
		foreach(GameObject target in Targets)
		{
			Vector3 dif = target.transform.position - transform.position;
			if (dif.magnitude < 0.5)
				target.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
		}
		
		updateScore();	
	}
	
	public void OnFireLastAll()
	{
	    RaycastHit[] hitList;
		Vector3 pos = transform.position;
		// A longer 0.9 sweep, but the tagged-target radius is only 0.2.
		hitList = Physics.SphereCastAll(pos-transform.forward*0.03f, 0.5f, transform.forward*0.03f, 0.9f);
		updateScore();
		foreach (RaycastHit hit in hitList) 
		{
				if ( hit.transform != null ) 
				{
						hit.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
				}
		}
		
		GameObject[] Targets = GameObject.FindGameObjectsWithTag("corpse");
		foreach(GameObject target in Targets)
		{
			if (target.transform)
			{
				Vector3 dif = target.transform.position - transform.position;
				if (dif.magnitude < 0.2)
					target.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
			}
		}

		Targets = GameObject.FindGameObjectsWithTag("msobj");
		foreach(GameObject target in Targets)
		{
			Vector3 dif = target.transform.position - transform.position;
			if (dif.magnitude < 0.2)
				target.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
		}
		
		updateScore();	
	}	
	
	/// <summary>
	/// Hits tagged targets within 0.6 through _ExecuteHit at factor 1, so invincibility and HP
	/// checks apply.
	/// </summary>
	public void OnFireSkillAll()
	{
		GameObject[] Targets = GameObject.FindGameObjectsWithTag("corpse");	
		foreach(GameObject target in Targets)
		{
			if (target.transform)
			{
				Vector3 dif = target.transform.position - transform.position;
				if (dif.magnitude < 0.6)
					_ExecuteHit(target, evt_super);
			}
		}

		Targets = GameObject.FindGameObjectsWithTag("msobj");
		foreach(GameObject target in Targets)
		{
			Vector3 dif = target.transform.position - transform.position;
			if (dif.magnitude < 0.6)
				_ExecuteHit(target, evt_super);
		}
		
		updateScore();
	}

	public void OnFireAllSuper( Vector3 dir )
	{
		RaycastHit[] hitList;
		Vector3 pos = transform.position;
		// Sweeps a 0.7 sphere along dir. Then tagged targets within 0.5 of the character are also
		// hit.
		hitList = Physics.SphereCastAll(pos, 0.7f, dir, 0.7f);
		updateScore();
		foreach (RaycastHit hit in hitList) 
		{
			if ( hit.transform != null ) 
			{
				_ExecuteHit(hit.transform.gameObject, evt_super);
			}
		}

		GameObject[] Targets = GameObject.FindGameObjectsWithTag("corpse");
		foreach(GameObject target in Targets)
		{
			if (target.transform)
			{
				Vector3 dif = target.transform.position - transform.position;
				if (dif.magnitude < 0.5)
					_ExecuteHit(target, evt_super);
			}
		}
		
		Targets = GameObject.FindGameObjectsWithTag("msobj");
		foreach(GameObject target in Targets)
		{
			Vector3 dif = target.transform.position - transform.position;
			if (dif.magnitude < 0.5)
				_ExecuteHit(target, evt_super);
		}
		
		updateScore();
	}
	
	AnimationEvent evt_super;
	
	void _ExecuteHit(GameObject target, AnimationEvent evt)
	{
		_ExecuteHit(target, evt, 1f);
	}
	
	/// <summary>
	/// A target is skipped if it is null, has no CCharacterAttr, has no HP left, or reports
	/// invincible through NPCAnimation or SuperCharController.
	/// </summary>
	void _ExecuteHit(GameObject target, AnimationEvent evt, float factor)
	{
		if (target == null)
			return;

		CCharacterAttr attacker = GetComponent<CCharacterAttr>();
		CCharacterAttr defender = target.GetComponent<CCharacterAttr>();
		//if One without the attribute component.
		//here we decide that it is no attacking to be acted.
		if (defender == null)
			return;
		
		if(defender.HP <= 0)
			return;

		NPCAnimation pScript = target.GetComponent<NPCAnimation>();
		if(pScript!= null)
		{
			if(pScript.IsInvincible())
				return;
		}

		SuperCharController pSCC = target.GetComponent<SuperCharController>();
		if(pSCC != null)
		{
			if(pSCC.IsInvincible())
				return;
		}
		
		//play sound
		SendMessage("OnEventHitSound", evt, SendMessageOptions.DontRequireReceiver);

		int damage = FightingFomula.ComputerDamage(evt.stringParameter, attacker, defender);
		CHurtInfo pInfo = FightingFomula.ComputerHurtPose(evt.stringParameter, defender, attacker, bMixed);
		if (transformAP)
			pInfo.m_AttackerPos = transformAP.position;
		else
			pInfo.m_AttackerPos = transform.position;

		// The factor scales the damage and the result is cut to an int. For example, 37 at factor
		// 1.5 gives 55.
		if(factor != 1f)
		{
			damage = (int)(damage * factor);
		}
		
		// This checks the armor break state of this character, the attacker, and when it is on,
		// the hit always causes a hurt reaction.
		if(IsArmorBreak())
		{
			pInfo.m_bHurt = true;
		}

		// Messages go to the target's root object in this order: damage, then the hit event, then
		// the hurt info.
		target.transform.root.SendMessage("OnApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		target.transform.root.SendMessage("OnHitWithEvent", evt, SendMessageOptions.DontRequireReceiver);
		target.transform.root.SendMessage("OnHurtWithEvent", pInfo, SendMessageOptions.DontRequireReceiver);

		hitCount++;
	}

	void _ExecuteBreakSobj(GameObject target, AnimationEvent evt, float factor)
	{
		if (target == null)
			return;

		//play sound
		SendMessage("OnEventHitSound", evt, SendMessageOptions.DontRequireReceiver);
		
		// For bMixed, a sound plays at the object's position and it is taken out of PathFinder's
		// obstacles before it is destroyed.
		if(bMixed)
		{
			SuperCharAnimationOnlyHorse pScript = GetComponent<SuperCharAnimationOnlyHorse>();
			if (pScript)
			{
				pScript.PlayMySFX("hit_sobj", 1f, target.transform.position);
			}
			
			GameObject obj = GameObject.Find("PathFind");
			if(obj)
			{
				
				PathFinder pF = obj.GetComponent<PathFinder>();
				pF.RemoveObstacle(target);
			}
		}

		Destroy(target);
	}

	void OnDead()
	{
		// bDead stops input and speed, and Update keeps polling HP so it can revive the character.
		// A PvP enemy, with the player object it belongs to, is destroyed after 5 seconds.
		bDead = true;

		CCharacterAttr pCharAttr = GetComponent<CCharacterAttr>();
		if(pCharAttr.IsPvpEnemy)
		{
			Destroy(gameObject, 5);
			CPlayer player = (GetComponent(typeof(AnimationHandler)) as AnimationHandler).playerObject;
			if (player != null)
			{
				Destroy(player.gameObject, 5);
			}
		}
	}
}
