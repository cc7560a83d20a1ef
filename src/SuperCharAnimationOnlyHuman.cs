//------------------------------------------------------------------------------------
using UnityEngine;
using System;
//------------------------------------------------------------------------------------
class SuperCharAnimationOnlyHuman : AnimationHandler
{  
    
    //attack anim per weapon
	public String		    queuedAtk = String.Empty;
	/// <summary>
	/// DidFire caps the buffered press count atkSeqNow at this value.
	/// </summary>
	public int              atkSeqMax = 3;

    public AnimationState      lastJump;
    
    //===============
    //internals
    public bool                bAtk;
    /// <summary>
    /// lastAtk is set by PlayAttack and lastHit by OnHurtWithEvent. IsAnimationPlaying and Update
    /// use these fields' boolean conversion.
    /// </summary>
    public AnimationState      lastAtk;
    public AnimationState      lastHit;
	public bool                bAtkSkill;
    public bool                bAtkLast;
    public bool                bAtkOff;
    public int                 atkSeqNow;
    public int                 atkSeq;
    //===============
    //parameters
    #region calc parameter
        public String[]        anim_name = new String[]{String.Empty, String.Empty,
                                                        String.Empty, String.Empty};
    #endregion
    //---------------------
    public float     landBounceTime = 0.6f;
    //------------------------------------------------------------------------------------
    public bool IsAnimationPlaying()
    {
        return lastAtk || lastHit;
    }

    /// <summary>
    /// Only the SKILL_01 skill pose id counts as a skill.
    /// </summary>
    public bool IsSkill(int pose_id)
    {
        if (pose_id == (int)GameConst.SKL_POSE_ID.SKILL_01) {
            return true;
        }
        return false;
    }

    #region weapon Type
    public int                  iWeaponType = (int)GameConst.WEAPON_TYPE.WEAPON_SWORD;

    /// <summary>
    /// Types below sword or above 5 are ignored, keeping the previous type and clip names. A valid
    /// type rebuilds every clip name and state.
    /// </summary>
    public void ChangeWeaponType(int type)
    {
        if (type < (int)GameConst.WEAPON_TYPE.WEAPON_SWORD || type > 5) {
            return;
        }
        iWeaponType = type;
        ResetAnimation();
    }
    #endregion
    #region change Weapon
    private String            anim_wait = String.Empty;
    private String            anim_wait_dead = String.Empty;
    private String            anim_move = String.Empty;
    private String            anim_hit = String.Empty;
    private String            anim_dead = String.Empty;
    private String            anim_atk_01 = String.Empty;
    private String            anim_atk_02 = String.Empty;
    private String            anim_atk_03 = String.Empty;
    private String            anim_atk_04 = String.Empty;
    private String            anim_skill = String.Empty;
    
    //effect related
    public    GameObject      lastHitPrefab;
	public    GameObject      lastHitSFX;

    //link ref
	public    GameObject      charObj;

    //-------------------
    float hitTimer = 0;
    /// <summary>
    /// After a hit reaction, further hurt reactions are skipped until hitTimer, which Update counts
    /// down, has run out from this 5 s.
    /// </summary>
    float hitTimerMax = 5f;
    //-------------------

    public void ResetAnimation()
    {
		// Idle and move both look up pose 3, so they resolve to the same clip name.
		anim_wait = CommonData.m_pPoseTable.GetPoseName(3, iWeaponType);
		anim_wait_dead = CommonData.m_pPoseTable.GetPoseName(4, iWeaponType);

		anim_move = CommonData.m_pPoseTable.GetPoseName(3, iWeaponType);
		anim_hit = CommonData.m_pPoseTable.GetPoseName(204, iWeaponType);
		anim_dead = CommonData.m_pPoseTable.GetPoseName(205, iWeaponType);

		anim_atk_01 = CommonData.m_pPoseTable.GetPoseName((int)GameConst.ATK_POSE_ID.ATK_01, iWeaponType);
		anim_atk_02 = CommonData.m_pPoseTable.GetPoseName((int)GameConst.ATK_POSE_ID.ATK_02, iWeaponType);
		anim_atk_03 = CommonData.m_pPoseTable.GetPoseName((int)GameConst.ATK_POSE_ID.ATK_03, iWeaponType);
		anim_atk_04 = CommonData.m_pPoseTable.GetPoseName((int)GameConst.ATK_POSE_ID.ATK_04, iWeaponType);

		anim_skill = CommonData.m_pPoseTable.GetPoseName((int)GameConst.SKL_POSE_ID.SKILL_01, iWeaponType);

		// Animation events are registered only for the four attack clips, not for the hit or death
		// clips.
		AnimationManager.InitAnimationEvent(anim_atk_01, this.animation);
		AnimationManager.InitAnimationEvent(anim_atk_02, this.animation);
		AnimationManager.InitAnimationEvent(anim_atk_03, this.animation);
		AnimationManager.InitAnimationEvent(anim_atk_04, this.animation);

		// Clips without their own setting loop. The attack, hit and death states are then moved to
		// layer 1, disabled and set to play once, so they only start when queued and run over the
		// layer-0 clips that Update cross-fades.
		animation.wrapMode = UnityEngine.WrapMode.Loop;
		AnimationState atk_01_state = animation[anim_atk_01];
		atk_01_state.layer = 1;
		atk_01_state.enabled = false;
		atk_01_state.wrapMode = UnityEngine.WrapMode.Once;
		AnimationState atk_02_state = animation[anim_atk_02];
		atk_02_state.layer = 1;
		atk_02_state.enabled = false;
		atk_02_state.wrapMode = UnityEngine.WrapMode.Once;
		AnimationState atk_03_state = animation[anim_atk_03];
		atk_03_state.layer = 1;
		atk_03_state.enabled = false;
		atk_03_state.wrapMode = UnityEngine.WrapMode.Once;
		AnimationState atk_04_state = animation[anim_atk_04];
		atk_04_state.layer = 1;
		atk_04_state.enabled = false;
		atk_04_state.wrapMode = UnityEngine.WrapMode.Once;

		AnimationState hit_state = animation[anim_hit];
		hit_state.layer = 1;
		hit_state.enabled = false;
		hit_state.wrapMode = UnityEngine.WrapMode.Once;
		AnimationState dead_state = animation[anim_dead];
		dead_state.layer = 1;
		dead_state.enabled = false;
		dead_state.wrapMode = UnityEngine.WrapMode.Once;
    }
       
    #endregion
    //-------------------
    //animation state
    bool bDead = false;
 
	// Use this for initialization
	void Start () {
        // Start clears any death flag, so a fresh instance begins alive.
        bDead = false;

		animation.animateOnlyIfVisible = false;
        
		int iUseWeaponType = (int)GameConst.WEAPON_TYPE.WEAPON_SWORD;

        GameObject mc_obj = GameObject.FindGameObjectWithTag("main_control");
        if (mc_obj) {
            MainController mainController = mc_obj.GetComponent<MainController>();
            CCharacterAttr cAttr = null;

            // With no charObj assigned, the root of the hierarchy supplies the CCharacterAttr that
            // decides between the player's and the friend's weapon type.
            if (charObj == null) {
                charObj = transform.root.gameObject;
            }
            cAttr = charObj.GetComponent<CCharacterAttr>();
            
            if (!cAttr || cAttr.IsPC) {
                iUseWeaponType = mainController.GetPlayer().GetCurrentWeaponType();
            }
            else {
                iUseWeaponType = mainController.GetFriend().GetCurrentWeaponType();
            }
        }
        ChangeWeaponType(iUseWeaponType);

        // This handler sets up its effects and sounds here in Start, after the weapon's clips are
        // built.
        InitSFX();
        InitSound(2);
	}
   

    #region change weapon
	// Update is called once per frame
	void Update () 
    {
        UpdateSoul();

        if (hitTimer > 0) {
            hitTimer -= Time.deltaTime;
        }

        // The controller is read from charObj (the root by default) when available, falling back
        // to this object's own SuperCharController.
        if (charObj == null) {
            charObj = transform.root.gameObject;
        }

        SuperCharController controller = GetComponent<SuperCharController>();
        if (charObj) {
            controller = charObj.GetComponent<SuperCharController>();
        }

        float moveSpeed = controller.GetSpeed();
        if (moveSpeed > 0.1f) {
            base.animation.CrossFade(anim_move);
        }
        else {
            // Movement wins even when dead. The dead idle clip is used only when bDead is set and
            // speed is at or below 0.1.
            if (bDead) {
                base.animation.CrossFade(anim_wait_dead);
            }
            else {
                base.animation.CrossFade(anim_wait);
            }

        }

        if (controller.IsJumping() && lastJump.time > landBounceTime) {
            lastJump.speed = 0.0f;
        }

        // Keeps the public flags in line with lastAtk. While lastAtk tests false, the skill,
        // attack and last-step flags are all cleared.
        if(lastAtk)
        {
            if(!bAtk)  bAtk = true;
        }
        else
        {
            if(bAtkSkill) bAtkSkill = false;
            if(bAtk) bAtk = false;
            if(bAtkLast) bAtkLast = false;
        }
    }
        
    #endregion

    #region Event Define

    void DidJump()
    {
    }

    void DidAttakSkill()
    {
    }

    /// <summary>
    /// Buffers attack presses. The first press moves atkSeqNow from 0 to 1 and, if lastAtk tests
    /// false, starts step 1. Further presses raise atkSeqNow to 2, then 3 (capped by atkSeqMax),
    /// and OnEventAttackNext consumes them. If lastAtk tests true when the count reaches 1, both
    /// counters reset and nothing plays.
    /// </summary>
    void DidFire()
    {        
        atkSeqNow++;
        if (atkSeqNow > atkSeqMax) {
            atkSeqNow = atkSeqMax;
        }

        if (atkSeqNow == 1) {
            if (lastAtk) {
                atkSeq = 0;
                atkSeqNow = 0;                
                return;
            }

            atkSeq = 1;
            PlayAttack(atkSeq);
        }
    }

    void ResetNormalAttack()
    {
        atkSeq = 0;
        atkSeqNow = 0;
    }

    void DidLand()
    {
        lastJump.speed = 1.0f;
    }
  
    void OnEventAttackPoint(AnimationEvent evt)
    {
        SendMessageToChar("OnAttack", evt, SendMessageOptions.DontRequireReceiver);
    }
    void OnEventAttackSkill(AnimationEvent evt)
    {
        SendMessageToChar("OnFireSkillAll", SendMessageOptions.DontRequireReceiver);
        
        OnEventAttackSound(evt);
    }

    void OnEventAttack(AnimationEvent evt)
    {    
        SendMessageToChar("OnFireAll", SendMessageOptions.DontRequireReceiver);
        
        OnEventAttackSound(evt);
    }

    void OnEventAttackLast(AnimationEvent evt)
    {
        SendMessageToChar("OnFireLastAll", SendMessageOptions.DontRequireReceiver);
		
        OnEventAttackSound(evt);        
    }

    void OnEventAttackSound(AnimationEvent evt)
    {
		BscFrameData data = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
		if (data == null) {
			return ;
		}
		
		PlayMySound(data.SP2);
    }    

    /// <summary>
    /// Freezes both movement and facing, and marks the last step. The unlock below releases both
    /// and clears bAtkSkill.
    /// </summary>
    void OnEventAttackLockMove()
    {
        SendMessage("FreezMove", SendMessageOptions.DontRequireReceiver);
        SendMessage("FreezFace", SendMessageOptions.DontRequireReceiver);

        bAtkLast = true;
    }

    void OnEventAttackUnLockMove()
    {
        SendMessage("UnFreezMove", SendMessageOptions.DontRequireReceiver);
        SendMessage("UnFreezFace", SendMessageOptions.DontRequireReceiver);
        bAtkSkill = false;
    }

    /// <summary>
    /// Same chaining as the horse handler, but without moving the character forward between steps.
    /// </summary>
    void OnEventAttackNext()
    {        
        if (atkSeq < atkSeqNow) {
            atkSeq++;
            PlayAttack(atkSeq);
        }
        else {            
            atkSeq = 0;
            atkSeqNow = 0;
        }
    }

    void OnEventCameraShake(AnimationEvent evt)
    {
    }

    /// <summary>
    /// Ids 3 and 4 send DoRushLast, and only 4 sets bAtkLast. Afterwards, whatever lastAtk holds
    /// gets speed 1.3 scaled by the root's AttackSpeed; for example, 1.2 gives 1.56.
    /// </summary>
    void PlayAttack(int id)
    {            
        switch (id) {
        case 1:
            lastAtk = base.animation.CrossFadeQueued(anim_atk_01, 0.1f);
            base.SendMessage("DoRush", SendMessageOptions.DontRequireReceiver);
            break;
        case 2:
            lastAtk = base.animation.CrossFadeQueued(anim_atk_02, 0.1f);
            base.SendMessage("DoRush", SendMessageOptions.DontRequireReceiver);
            break;
        case 3:
            lastAtk = base.animation.CrossFadeQueued(anim_atk_03, 0.1f);
            base.SendMessage("DoRushLast", SendMessageOptions.DontRequireReceiver);
            break;
        case 4:
            lastAtk = base.animation.CrossFadeQueued(anim_atk_04, 0.1f);
            base.SendMessage("DoRushLast", SendMessageOptions.DontRequireReceiver);
            bAtkLast = true;
            break;
        default:
            break;
        }

        if (lastAtk) {
            lastAtk.speed = 1.3f;
            CCharacterAttr cAttr = transform.root.GetComponent<CCharacterAttr>();
            if (cAttr) {
                lastAtk.speed *= cAttr.AttackSpeed;
            }
        }
    }

    /// <summary>
    /// Messages go to charObj, which defaults to the hierarchy root, instead of this object.
    /// </summary>
    void SendMessageToChar(String str, SendMessageOptions smo)
    {
        if (charObj == null) {
            charObj = transform.root.gameObject;
        }
        if (charObj) {
            charObj.SendMessage(str, smo);
        }
    }

    void SendMessageToChar(String str, AnimationEvent evt, SendMessageOptions smo)
    {
        if (charObj == null) {
            charObj = transform.root.gameObject;
        }
        if (charObj) {
            charObj.SendMessage(str, evt, smo);
        }
    }

    //-----------------------
    void OnHitWithEvent(AnimationEvent evt)
    {
        // Ignored once dead; otherwise the hit sound and hit effect play, then OnHit runs.
        if (bDead) {
            return;
        }
        OnEventHitSound(evt);
        OnEventHitSFX(evt);
        OnHit();
    }

    void OnHurtWithEvent(CHurtInfo hurt_info)
    {
        // Ignored when dead, when there is no info, or when m_bHurt is false.
        if (bDead || hurt_info == null || hurt_info.m_bHurt == false) {
            return;
        }

        // Only once the cooldown has run out: a running attack is stopped and its combo reset, the
        // hit clip is queued, and the 5 s cooldown restarts. For example, hurts at 0 s and 3 s
        // give one reaction, and another hurt after 5 s reacts again.
        if (hitTimer <= 0) {
           
            if (lastAtk) {
                base.animation.Stop();
                ResetNormalAttack();
                bAtkSkill = false;
            }
            lastHit = base.animation.CrossFadeQueued(anim_hit, 0.1f);

            hitTimer = hitTimerMax;
        }        
        
    }

    void OnHit()
    {
        if (bDead) {
            return;
        }
    }

    void OnDead()
    {
        // The flag is set first, so later hits are ignored and Update switches to the dead idle
        // clip.
        bDead = true;

        base.animation.CrossFadeQueued(anim_dead, 0.1f);
        if (lastAtk) {
            ResetNormalAttack();
        }

        PlayMySound("voice_male_09");
    }

    void OnResurrect()
    {
        // Only clears the flag; no clip is started here.
        if (bDead) {
            bDead = false;
        }
    }
    //-----------------------
    void OnSFXInvincible()
    {
        // Unlike the horse handler, which forwards these effect notifications, the rider plays
        // them itself.
        PlayMySFX("respown", 3f);
        PlayMySound("effect_revival_01", 2);
    }

    void OnSFXHealth()
    {
        PlayMySFX("potion_r", 2f, true);
    }

    void OnSFXSkill()
    {
        PlayMySFX("potion_o", 2f);
    }

    void OnSFXKnight()
    {
        PlayMySFX("potion_g", 2f);
    }

    void OnSFXLevelUp()
    {
        PlayMySFX("level_up", 3f, true);
        PlayMySound("effect_lvup_01", 2);
    }
    /// <summary>
    /// Empty on the rider; the horse handler plays the run effect instead.
    /// </summary>
    void OnSFXHorseRun()
    {
    }
    //-----------------------
    #endregion
}
