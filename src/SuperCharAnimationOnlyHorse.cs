//------------------------------------------------------------------------------------
using UnityEngine;
using System;
using System.Collections.Generic;
//------------------------------------------------------------------------------------
class SuperCharAnimationOnlyHorse : AnimationHandler
{  
    //attack anim per weapon
	public String		    queuedAtk = String.Empty;
	public int              atkSeqMax = 3;
	/// <summary>
	/// Maps each horse skill pose id to its clip name for the current weapon type. It is rebuilt on
	/// every ResetAnimation.
	/// </summary>
	Dictionary<int, String> mapAtkPose = new Dictionary<int,String>();

    //refer
	MainController             controlleMain;

    /// <summary>
    /// Holds the jump clip queued by DidJump. Update sets its speed to 0 to hold a pose mid-jump,
    /// and DidLand sets it back to 1.
    /// </summary>
    public AnimationState      lastJump;

    //===============
    //internals
    public bool                bAtk;
    /// <summary>
    /// Set by PlayMyTake and PlayAttack. PlayMyTake only plays while this field tests false.
    /// </summary>
    public AnimationState      lastAtk;
	public bool                bAtkSkill;
    public bool                bAtkLast;
    public bool                bAtkOff;
    /// <summary>
    /// OnEventAttackNext compares these two fields. atkSeq is the combo step now playing and
    /// atkSeqNow is the step it may advance to; both go back to 0 once atkSeq catches up.
    /// </summary>
    public int                 atkSeqNow;
    public int                 atkSeq;
    private int                iSoundCount;
    //===============
    //parameters
    #region calc parameter
        public String[]        anim_name = new String[]{String.Empty, String.Empty,
                                                        String.Empty, String.Empty};
    #endregion
    //---------------------
    public float     landBounceTime = 0.6f;
    //------------------------------------------------------------------------------------
    #region weapon type setting
    public int                 iWeaponType = (int)GameConst.WEAPON_TYPE.WEAPON_SWORD;

    /// <summary>
    /// Stores the type without any range check, then rebuilds every clip name and state from the
    /// pose table, so the new weapon's clips apply at once.
    /// </summary>
    public void ChangeWeaponType(int iType)
    {
        iWeaponType = iType;
        
        ResetAnimation();		
    }
    #endregion
    #region change Weapon
    /// <summary>
    /// These names stay empty until ResetAnimation runs. Start triggers that through
    /// ChangeWeaponType.
    /// </summary>
    private String            anim_wait = String.Empty;
    private String            anim_move = String.Empty;
    private String            anim_skill_1 = String.Empty;
    private String            anim_skill_2 = String.Empty;
    private String            anim_skill_3 = String.Empty;
   
	/// <summary>
	/// When set, OnSFXHorseRun and OnSFXHorseUnique play the effect names stored here instead of
	/// the built-in defaults.
	/// </summary>
	public    HorseSkillEntry    pHorseSkillInfo;
    
    //effect related
    public    GameObject      lastHitPrefab;
	public    GameObject      lastHitSFX;

    //link ref
	public    GameObject      charObj;

	/// <summary>
	/// A null argument is ignored, so any skill set earlier stays in place.
	/// </summary>
	public void SetHorseSkill(HorseSkillEntry skill_info)
	{
		if (skill_info == null) {
			return;
		}
		pHorseSkillInfo = skill_info;
	   
		return;
	}
	
    /// <summary>
    /// Idle and run names come from the general state pose ids, and the three skill names from the
    /// horse pose ids, all for iWeaponType. The names must be filled in before InitAnimationEvent
    /// and SetAnimationState use them.
    /// </summary>
    public void ResetAnimation()
    {
		anim_wait = CommonData.m_pPoseTable.GetPoseName((int)GameConst.STATE_POSE_ID.WAIT, iWeaponType);
		anim_move = CommonData.m_pPoseTable.GetPoseName((int)GameConst.STATE_POSE_ID.RUN, iWeaponType);
		
		anim_skill_1 = CommonData.m_pPoseTable.GetPoseName((int)GameConst.HORSE_POSE_ID.SKILL_01, iWeaponType);
		anim_skill_2 = CommonData.m_pPoseTable.GetPoseName((int)GameConst.HORSE_POSE_ID.SKILL_02, iWeaponType);
		anim_skill_3 = CommonData.m_pPoseTable.GetPoseName((int)GameConst.HORSE_POSE_ID.SKILL_03, iWeaponType);

		AnimationManager.InitAnimationEvent(anim_skill_1, this.animation);
		AnimationManager.InitAnimationEvent(anim_skill_2, this.animation);
		AnimationManager.InitAnimationEvent(anim_skill_3, this.animation);

		// Dictionary.Add throws on a key that is already present. Without this Clear, a second
		// ResetAnimation (for example on a weapon change) would throw at the first Add.
		mapAtkPose.Clear();
		mapAtkPose.Add((int)GameConst.HORSE_POSE_ID.SKILL_01, anim_skill_1);
		mapAtkPose.Add((int)GameConst.HORSE_POSE_ID.SKILL_02, anim_skill_2);
		mapAtkPose.Add((int)GameConst.HORSE_POSE_ID.SKILL_03, anim_skill_3);

		// The looping idle and run clips get 0 as the second argument and the three one-shot skill
		// clips get 1. Update cross-fades between the looping pair every frame.
		SetAnimationState(anim_wait, 0, WrapMode.Loop, false);
		SetAnimationState(anim_move, 0, WrapMode.Loop, false);
		
		SetAnimationState(anim_skill_1, 1, WrapMode.Once, false);
		SetAnimationState(anim_skill_2, 1, WrapMode.Once, false);
		SetAnimationState(anim_skill_3, 1, WrapMode.Once, false);
    }
       
    #endregion
    //-------------------
    void Awake()
    {
        // Runs before Start. Start already plays an effect, and PlayMyTake plays a sound.
        InitSFX();
        InitSound(2);
    }

	// Use this for initialization
	void Start () {
		// With this off, the horse's clips and the animation events they raise keep running while
		// the horse is off screen.
		animation.animateOnlyIfVisible = false;
		
		// If no object carries this tag, iWeaponType keeps its current value, which defaults to
		// sword.
		GameObject mc_obj = GameObject.FindGameObjectWithTag("main_control");
		if (mc_obj) {
			controlleMain = mc_obj.GetComponent<MainController>();
			
			CCharacterAttr cAttr = this.GetComponent<CCharacterAttr>();
			// With no CCharacterAttr, or with a player-controlled one, the horse takes the
			// player's weapon type; otherwise it takes the friend's.
			if (!cAttr || cAttr.IsPC) {
				iWeaponType = controlleMain.GetPlayer().GetCurrentWeaponType();
			}
			else {
				iWeaponType = controlleMain.GetFriend().GetCurrentWeaponType();
			}
		}
		// Called even when the main controller was not found, so the clip names are always built
		// before PlayMyTake needs anim_skill_3.
		ChangeWeaponType(iWeaponType);		
        PlayMySFX("horse_rider", 6f, true);

		PlayMyTake();
	}   

    

	/// <summary>
	/// Depth-first search. Each child's tag is checked before the search descends into that child,
	/// and the first match wins. The starting transform itself is never checked, and the result is
	/// null when nothing matches.
	/// </summary>
	private GameObject FindTrailDummy(Transform transform, string tag)
	{
		foreach (Transform child in transform) {
			if (child.gameObject.tag == tag) {
				return child.gameObject;
			}
			GameObject dummy = FindTrailDummy(child, tag);
			if (dummy) {
				return dummy;
			}
		}
		return null;
	}

	/// <summary>
	/// Nothing happens without a descendant tagged mixed_trail_dummy. The first call builds the
	/// drag effect with the weapon effect under it, and hangs both under the dummy. Later calls
	/// only swap the weapon effect.
	/// </summary>
	public void BindDragSFX(string weapon_sfx, string drag_sfx, string skill_drag_sfx)
	{
		GameObject trailDummy = FindTrailDummy(transform, "mixed_trail_dummy");
		
		if (!trailDummy) {
			return;
		}
		
		
		if (!dragAtk) {
			dragAtk = CreateMySFX(drag_sfx);
			if (!dragAtk) {
				// A fallback effect name is used when the requested name yields no object.
				dragAtk = CreateMySFX("drag_atk_knight");
			}
			weaponSFX = CreateMySFX(weapon_sfx);
			if (!weaponSFX) {
				weaponSFX = CreateMySFX("weapon_sword_006_knight");
				// The fallback weapon effect is still created and parented, but left inactive.
				weaponSFX.SetActiveRecursively(false);
			}
			
			weaponSFX.transform.parent = dragAtk.transform;
			dragAtk.transform.parent = trailDummy.transform;
		}
		else {
			GameObject newWeaponSFX = CreateMySFX(weapon_sfx);
			if (newWeaponSFX) {
				// The new effect takes the old one's world position and rotation before the old
				// one is destroyed, so the swap keeps the same placement under dragAtk.
				newWeaponSFX.transform.position = weaponSFX.transform.position;
				newWeaponSFX.transform.rotation = weaponSFX.transform.rotation;
				GameObject.DestroyObject(weaponSFX);
				weaponSFX = newWeaponSFX;
				weaponSFX.transform.parent = dragAtk.transform;
			}
			else {
				// If the requested weapon effect cannot be created, the previous one stays
				// attached but is deactivated.
				weaponSFX.SetActiveRecursively(false);
			}
		}
	
		// The skill drag effect is created only once. A later call with a different skill_drag_sfx
		// leaves the existing one in place.
		if (!dragSkill) {
			dragSkill = CreateMySFX(skill_drag_sfx);
			if (!dragSkill) {
				dragSkill = CreateMySFX("drag_skill_knight");
			}
			dragSkill.transform.parent = trailDummy.transform;
		}

	}

    /// <summary>
    /// All three are null until the first BindDragSFX call that finds the trail dummy.
    /// </summary>
    private GameObject dragAtk;
    private GameObject dragSkill;
	private GameObject weaponSFX;

    // Update is called once per frame
	void Update () {
		
        // Speed above 0.1 cross-fades to run; anything else cross-fades to idle. For example, 0.05
        // gives idle.
        SuperCharController controller = GetComponent<SuperCharController>();
		float moveSpeed = controller.GetSpeed();
		if (moveSpeed > 0.1f) {
            base.animation.CrossFade(anim_move);
        }
		else {
			base.animation.CrossFade(anim_wait);
		}

        // With landBounceTime 0.6, once the queued jump clip passes 0.6 s while the controller
        // still reports a jump, the clip freezes until DidLand resumes it.
        if (controller.IsJumping() && lastJump.time > landBounceTime) {
            lastJump.speed = 0.0f;
        }

		// PlayMyTake starts this 1.5 s countdown. When it runs out, movement is unlocked, but only
		// if the controller's bMove is false at that moment.
		if (bPlayMyTake) {
			fPlayMyTakeTimer -= Time.deltaTime;
			if (fPlayMyTakeTimer < 0) {
				bPlayMyTake = false;
				if (!controller.bMove) {
					OnEventAttackUnLockMove();
				}
			}
		}
	}
    #region Event Define

    void DidJump()
    {
        // anim_name[0] is the jump clip. Indices 1 to 3 are the combo steps that PlayAttack
        // queues.
        lastJump = base.animation.CrossFadeQueued(anim_name[0], 0.3f);
    }

	private bool bPlayMyTake;
	private float fPlayMyTakeTimer;

	/// <summary>
	/// Plays the third skill clip with a sound, only when no attack state is stored.
	/// QueueMode.CompleteOthers makes the clip wait until the other clips finish.
	/// </summary>
	void PlayMyTake()
	{
		if (!lastAtk) {
			PlayMySound("voice_horse_02", 2);
			lastAtk = base.animation.CrossFadeQueued(anim_skill_3, 0.1f, QueueMode.CompleteOthers);
			bPlayMyTake = true;
			fPlayMyTakeTimer = 1.5f;
		}
	}

    /// <summary>
    /// The jump, attack and fire notifications raised by the horse's clips are passed on to the
    /// rider found by FindDriver.
    /// </summary>
    void DidAttakSkill()
    {
        SendMessageToHuman("DidAttakSkill", SendMessageOptions.DontRequireReceiver);
    }

    void DidFire()
    {
        SendMessageToHuman("DidFire", SendMessageOptions.DontRequireReceiver);
    }

    void DidLand()
    {
        lastJump.speed = 1.0f;
    }

    /// <summary>
    /// This parameterless overload only fires the skill. The AnimationEvent overload below also
    /// plays that frame's sound. Plain SendMessage targets this horse's own object, not the rider.
    /// </summary>
    void OnEventAttackSkill()
    {
        SendMessage("OnFireSkillAll", SendMessageOptions.DontRequireReceiver);
    }

    void OnEventAttackPoint(AnimationEvent evt)
    {
        SendMessage("OnAttack", evt, SendMessageOptions.DontRequireReceiver);
    }
    void OnEventAttackSkill(AnimationEvent evt)
    {              
        SendMessage("OnFireSkillAll", SendMessageOptions.DontRequireReceiver);

        OnEventAttackSound(evt);
    }

    void OnEventAttack(AnimationEvent evt)
    {
        SendMessage("OnFireAll", SendMessageOptions.DontRequireReceiver);
		
        OnEventAttackSound(evt);
    }

    void OnEventAttackLast(AnimationEvent evt)
    {
        SendMessage("OnFireLastAll", SendMessageOptions.DontRequireReceiver);
        OnEventAttackSound(evt);
    }

    /// <summary>
    /// Frame data is looked up by clip name, event time and int parameter. With no matching entry,
    /// no sound plays; otherwise the sound named in SP2 plays.
    /// </summary>
    void OnEventAttackSound(AnimationEvent evt)
    {
		BscFrameData data = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
		if (data == null) {
			return ;
		}
		
		PlayMySound(data.SP2);
    }    

    void OnEventAttackLockMove()
    {
        SendMessage("FreezMove", SendMessageOptions.DontRequireReceiver);
    }

    void OnEventAttackUnLockMove()
    {
        SendMessage("UnFreezMove", SendMessageOptions.DontRequireReceiver);
    }

    void OnEventAttackLockFace()
    {        
        SendMessage("FreezFace", SendMessageOptions.DontRequireReceiver);
    }

    void OnEventAttackUnLockFace()
    {
        SendMessage("UnFreezFace", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// For example, with atkSeq 1 and atkSeqNow 3, the horse steps forward, atkSeq becomes 2 and
    /// step 2 is queued. When atkSeq is no longer below atkSeqNow, both counters reset to 0.
    /// </summary>
    void OnEventAttackNext()
    {
        if (atkSeq < atkSeqNow) {
            atkSeq++;
            ProcessArtMove();
            PlayAttack(atkSeq);
        }
        else {     
            atkSeq = 0;
            atkSeqNow = 0;
        }
    }

    /// <summary>
    /// Moves forward for the finished step, stops every clip and snaps to idle with no fade, then
    /// releases both the move and face locks.
    /// </summary>
    void OnEventAttackEnd()
    {
        ProcessArtMove();
        base.animation.Stop();
        base.animation.CrossFade(anim_wait, 0.0f);
        
        OnEventAttackUnLockMove();
        OnEventAttackUnLockFace();
    }


    void OnEventCameraShake(AnimationEvent evt)
    {
		BscFrameData data = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
		if (data == null) {
			return ;
		}
		CameraShake(data.IP1, data.FP1, data.FP2, data.FP3, data.FP4, data.FP5);       
    }


    /// <summary>
    /// Ids 1 and 2 send DoRush and id 3 sends DoRushLast and sets bAtkLast. Any other id queues
    /// nothing and leaves lastAtk unchanged.
    /// </summary>
    void PlayAttack(int id)
    {           
        switch (id) {
        case 1:
            lastAtk = base.animation.CrossFadeQueued(anim_name[1], 0.1f);
            base.SendMessage("DoRush", SendMessageOptions.DontRequireReceiver);
            break;
        case 2:
            lastAtk = base.animation.CrossFadeQueued(anim_name[2], 0.1f);
            base.SendMessage("DoRush", SendMessageOptions.DontRequireReceiver);
            break;
        case 3:
            lastAtk = base.animation.CrossFadeQueued(anim_name[3], 0.1f);
            base.SendMessage("DoRushLast", SendMessageOptions.DontRequireReceiver);
            bAtkLast = true;
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// move forward next attack art
    /// </summary>
    void ProcessArtMove()
    {
        // Searches all transforms in this object and its children (the root included) for one
        // named APControl. The root moves along its forward axis by the straight-line distance to
        // that transform, and APControl is then placed back on the root. For example, an APControl
        // 2 units away moves the root 2 units forward. With no APControl, the distance is 0 and
        // nothing moves.
        Transform apControl = null;
		float dist = 0f;
        
		Transform[] children = this.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in children) {
			if (child.name == "APControl") {
				apControl = child;
				dist = (child.position - this.gameObject.transform.position).magnitude;
				break;
			}
		}

		this.gameObject.transform.position += this.gameObject.transform.forward * dist;

		if (apControl) {
			apControl.position = this.gameObject.transform.position;
		}
    }

    /// <summary>
    /// 處理鏡頭震動
    /// </summary>
    public void CameraShake(int iMode, float fFadeIn, float fDuration, float fFadeOut, float fAmp, float fFreq)
    {
        // The camera is found by name on every call, and the shake is skipped if there is no
        // camera or it has no SmoothFollow.
        GameObject camObj = GameObject.Find("Main Camera");
        if (camObj) {
            SmoothFollow smoothFollow = camObj.GetComponent<SmoothFollow>();
            if (smoothFollow) {
                smoothFollow.DoShake(iMode, fFadeIn, fDuration, fFadeOut, fAmp, fFreq);
            }
        }
    }

    /// <summary>
    /// All four overloads resolve the rider lazily through FindDriver and cache it in charObj. If
    /// no rider is found, the message is dropped and the lookup is tried again on the next call.
    /// </summary>
    void SendMessageToHuman(String str, SendMessageOptions smo)
    {
        if (charObj == null) {
            charObj = FindDriver();
        }
        if (charObj) {
            charObj.SendMessage(str, smo);
        }
    }

    void SendMessageToHuman(String str, AnimationEvent evt, SendMessageOptions smo)
    {
        if (charObj == null) {
            charObj = FindDriver();
        }
        if (charObj) {
            charObj.SendMessage(str, evt, smo);
        }
    }

    void SendMessageToHuman(String str, int param, SendMessageOptions smo)
    {
        if (charObj == null) {
            charObj = FindDriver();
        }
        if (charObj) {
            charObj.SendMessage(str, param, smo);
        }
    }

    void SendMessageToHuman(String str, CHurtInfo hurt_info, SendMessageOptions smo)
    {
        if (charObj == null) {
            charObj = FindDriver();
        }
        if (charObj) {
            charObj.SendMessage(str, hurt_info, smo);
        }
    }

    

    //-----------------------
    void OnHitWithEvent(AnimationEvent evt)
    {
        // Hit, hurt, death and resurrection notifications are only passed on to the rider.
        SendMessageToHuman("OnHitWithEvent", evt, SendMessageOptions.DontRequireReceiver);
    }

    void OnHurtWithEvent(CHurtInfo hurt_info)
    {
        SendMessageToHuman("OnHurtWithEvent", hurt_info, SendMessageOptions.DontRequireReceiver);
    }

    void OnEventHitSound(AnimationEvent evt)
    {
        SendMessageToHuman("OnEventHitSound", evt, SendMessageOptions.DontRequireReceiver);
    }

    void OnHit()
    {
        SendMessageToHuman("OnHit", SendMessageOptions.DontRequireReceiver);
    }

    void OnDead()
    {
        SendMessageToHuman("OnDead", SendMessageOptions.DontRequireReceiver);
    }

    void OnResurrect()
    {
        SendMessageToHuman("OnResurrect", SendMessageOptions.DontRequireReceiver);

        // Besides forwarding, the horse plays the same level-up effect and sound as OnSFXLevelUp.
        PlayMySFX("level_up", 3f, true);
        PlayMySound("effect_lvup_01", 2);
    }
    //-----------------------
    void OnSFXInvincible()
    {
        SendMessageToHuman("OnSFXInvincible", SendMessageOptions.DontRequireReceiver);
    }

    void OnSFXHealth()
    {
        SendMessageToHuman("OnSFXHealth", SendMessageOptions.DontRequireReceiver);
    }

    void OnSFXSkill()
    {
        SendMessageToHuman("OnSFXSkill", SendMessageOptions.DontRequireReceiver);
    }

    void OnSFXKnight()
    {
        SendMessageToHuman("OnSFXKnight", SendMessageOptions.DontRequireReceiver);
    }

    void OnSFXLevelUp()
    {
        PlayMySFX("level_up", 3f, true);
        PlayMySound("effect_lvup_01", 2);
    }

    void OnSFXHorseRun()
    {
        // The sound always plays. The effect comes from pHorseSkillInfo when one is set, otherwise
        // the default name is used.
        PlayMySound("effect_lighting_01", 2);
        if (pHorseSkillInfo != null) {
            PlayMySFX(pHorseSkillInfo.m_sRunSFX, 6f, true);
        }
        else {
            PlayMySFX("horse_run", 6f, true);
        }
    }

    void OnSFXHorseUnique()
    {
        if (pHorseSkillInfo != null) {
            PlayMySFX(pHorseSkillInfo.m_sUniqueSFX, 6f, true);
        }
        else {
            PlayMySFX("buff_unique", 6f, true);
        }
    }

    //-----------------------

    GameObject FindDriver()
    {
        // Only the direct children of this fixed bone are checked. The first child tagged
        // only_human is returned, or null if none is.
        Transform spine = this.transform.Find("Reference/horse_hips/horse_Pelvis/horse_Spine/horse_Spine1");
        foreach (Transform child in spine) {
            if (child.tag == "only_human") {
                return child.gameObject;
            }
        }
        return null;
    }

    #endregion
}
