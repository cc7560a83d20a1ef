/*
 * Runs the combat AI for a monster, a friendly companion or a PvP opponent on the same GameObject
 * as its CCharacterAttr. Init must run before the first FixedUpdate, because FixedUpdate reads
 * pAttr without a null check. Init looks up an AI entry by id in tables on MainController, builds
 * the state-change list and the optional summon entry, then picks a first behavior. Each
 * FixedUpdate applies state changes and summons, then either counts down a cooldown or steps
 * through the current behavior's actions while the target is within fAttackRange. When the actions
 * run out, _StartCDTime begins a cooldown, and _ChangeAIBehavior then picks the next behavior and
 * relocks a target. Animation events drive OnAttackFlush, which tests hit shapes and sends damage
 * messages to the target's root object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//玩家属性的AI从这里发出，这样和怪物AI在一起，方便维护
public class NPCAI : MonoBehaviour
{

    private MainController pMainController;
    private AIBehaviorTable pAIBehaviorTable;
    private GameObject pTarget;
    private CCharacterAttr pTargetAttr;
    private CCharacterAttr pAttr;

    private NPCAnimation pNPCAnime;
    private NPCWalkAround pNPCWalkAround;
    private SuperCharAnimation pCharAnime;
    private SuperCharAnimationOnlyHuman pDriverAnime;

    /// <summary>
    /// AI table row chosen in Init. Its m_vBehavior list is scanned in order for each new behavior,
    /// and its m_fWaitTime is added to every cooldown.
    /// </summary>
    private AIEntry pAIEntry;
    private AIBehaviorEntry pCurrentBehavior;
    /// <summary>
    /// Index into pCurrentBehavior.m_vAction. Setting it to the list's Count marks the behavior as
    /// used up.
    /// </summary>
    private int iCurrentAction;

    /// <summary>
    /// fTotalCDTime is the entry's wait time plus the behavior's own CD time. fCDTimePass only
    /// grows while bCDTime is set.
    /// </summary>
    private float fTotalCDTime;
    private float fCDTimePass;
    /// <summary>
    /// Watchdog timer. It only advances while iCurrentAction is still 0, so it limits how long a
    /// behavior may wait before its first action.
    /// </summary>
    private float fAIExecuteTime;
    private bool bCDTime = false;

    /// <summary>
    /// Seconds since the last weapon swap, counted for friends and PvP opponents. A swap is only
    /// considered once this passes 10.
    /// </summary>
    private float fUseWeaponTime;

    /// <summary>
    /// Each AIState pairs a state-table entry with an m_bDoing flag, so a buff is applied once on
    /// entering its condition and reverted once on leaving it.
    /// </summary>
    private List<AIState> vAIStateChange = new List<AIState>();

    //召唤相关
    private AISummonEntry pAISummonEntry;
    /// <summary>
    /// Accumulates fixed time between summons. The overshoot is kept when a summon fires.
    /// </summary>
    private float fSummonTime;

    //攻击范围
    private float fAttackRange = 0.4f;


    private GameObject pPlayer;
    /// <summary>
    /// Lazily cached main character. Unity's bool conversion is false for destroyed objects, so a
    /// destroyed cached player is fetched again.
    /// </summary>
    private GameObject Player
    {
        get
        {
            if (!pPlayer)
            {
                pPlayer = pMainController.GetMainPC();
            }
            return pPlayer;
        }
    }
    private GameObject pFriend;
    /// <summary>
    /// Same lazy cache for the companion's model. It stays null while MainController reports no
    /// friend.
    /// </summary>
    private GameObject Friend
    {
        get
        {
            if (!pFriend && pMainController.GetFriend() != null)
            {
                pFriend = pMainController.GetFriend().PCModel;
            }
            return pFriend;
        }
    }

    /// <summary>
    /// Distance from the player beyond which a friend stops chasing a monster and returns.
    /// LockTarget overwrites the default of 1 from the misc table.
    /// </summary>
    private float fComeBackDistance = 1.0f;

    public GameObject Target
    {
        get
        {
            return pTarget;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Order matters: state buffs and summons run even during cooldown, the cooldown return blocks
    /// all actions, and the watchdog runs before any action is tried.
    /// </summary>
    void FixedUpdate()
    {
        if (pAttr.HP == 0)
        {
            return;
        }
        //AI状态改变
        _UpdateAIState();

        //召唤怪兽
        _UpdateSummon();

        if (bCDTime)
        {
            // When the cooldown ends, a new behavior is chosen with first = false. That allows a
            // weapon swap and relocks the target.
            fCDTimePass += Time.fixedDeltaTime;
            if (fCDTimePass >= fTotalCDTime)
            {
                _ChangeAIBehavior(false);
            }
            return;
        }

        if (iCurrentAction == 0)
        {
            //一次AI执行不能超过3秒，不然卡住了
            fAIExecuteTime += Time.deltaTime;
            if (fAIExecuteTime > 3.0f)
            {
                _ChangeAIBehavior(false);
                return;
            }
        }

        if (pAttr.IsFriend)
        {
            fUseWeaponTime += Time.deltaTime;

            if (pTarget && pTargetAttr)
            {
                //跑的太远就回去
                float playerDistance = (Player.transform.position - transform.position).magnitude;
                // A friend targeting the player has only been following it, so it searches for an
                // enemy instead.
                if (pTargetAttr.IsPC)
                {
                    //目标为主角，则索敌
                    LockTarget();
                }
                else if (pTargetAttr.IsMonster && playerDistance > fComeBackDistance)
                {
                    //主角在回跑
                    _SetTarget(Player, (int)WalkAround.eType.follow);
                    _StartCDTime();
                }
                else if (pTargetAttr.HP > 0)
                {
                    // Measured from APControl when the character animation has one, not from the
                    // root transform.
                    Vector3 targetDis = _ComputerTargetDistance();
                    float attackRangeSqr = fAttackRange * fAttackRange;
                    if (targetDis.sqrMagnitude < attackRangeSqr)
                    {
                        _DoAction();
                    }
                }
                else if ((pCharAnime && !pCharAnime.IsAnimationPlaying()) || (pDriverAnime && !pDriverAnime.IsAnimationPlaying()))
                {
                    //玩家死亡了，又在等死
                    _StartCDTime();
                }
            }
            else
            {
                //没有目标则开始CD时间计算
                _StartCDTime();
            }
        }
        else if (pAttr.IsPvpEnemy)
        {
            fUseWeaponTime += Time.deltaTime;
            Vector3 targetDis = _ComputerTargetDistance();
            float attackRangeSqr = fAttackRange * fAttackRange;
            if (targetDis.sqrMagnitude < attackRangeSqr)
            {
                _DoAction();
            }
            else
            {
                _StartCDTime();
            }
        }
        else
        {
            // Monsters only act when alive and free of a pending attack, hit or on-stage pose.
            // Otherwise the behavior just waits, and the 3-second watchdog can still expire.
            if (pTarget && !pNPCAnime.Dead &&
                pNPCAnime.lastAtk == null && pNPCAnime.lastHit == null && !pNPCAnime.IsOnStage && pNPCAnime.lastOnstage == null)
            {
                //判断目标是否追踪到了
                Vector3 targetDis = pTarget.transform.position - transform.position;
                float attackRangeSqr = fAttackRange * fAttackRange;
                if (targetDis.sqrMagnitude < attackRangeSqr)
                {
                    // Re-issues the target to the walker so the monster turns toward it before the
                    // attack message is sent.
                    FaceToTarget();
                    _DoAction();
                }
            }
        }

    }

    //根据条件更新改变AI状态
    private void _UpdateAIState()
    {
        // States change a monster's walk and attack speed, so only monsters go on.
        if (vAIStateChange.Count == 0 || !pAttr.IsMonster)
        {
            return;
        }
        // Each state is tested against the HP percentage and the target distance. Only transitions
        // act, because the m_bDoing flag skips states already in the matching mode.
        foreach (var state in vAIStateChange)
        {
            if (state.m_pAIStateEntry.CheckCondition(_ComputerHPRate(), _ComputerTargetDistance().magnitude))
            {
                if (state.m_bDoing)
                    continue;

                state.m_bDoing = true;
                // Attribute 2 scales attack speed and 4 scales move speed. m_iParam is in
                // ten-thousandths, so 15000 gives 1.5. Other attribute values only flip the flag.
                switch (state.m_pAIStateEntry.m_iAttr)
                {
                    case 2:
                        pNPCAnime.UpdateAtkSpeed(state.m_pAIStateEntry.m_iParam * 0.0001f);
                        if (state.m_pAIStateEntry.m_bEffect && pAttr.HP > 0)
                            pNPCAnime.PlayMySFX("buff_mon");
                        break;
                    case 4:
                        // The move-speed factor multiplies the monster's base move scale. For
                        // example, a base of 1.2 with param 5000 gives a real speed of 0.6.
                        pNPCWalkAround.UpdateRealSpeed(pAttr.MonsterMoveScale * state.m_pAIStateEntry.m_iParam * 0.0001f);
                        if (state.m_pAIStateEntry.m_bEffect && pAttr.HP > 0)
                            pNPCAnime.PlayMySFX("buff_mon");
                        break;
                }
            }
            else
            {
                if (!state.m_bDoing)
                    continue;

                state.m_bDoing = false;
                // Leaving the condition restores attack speed to 1.0 and move speed to the base
                // move scale, not to any earlier buffed value.
                switch (state.m_pAIStateEntry.m_iAttr)
                {
                    case 2:
                        pNPCAnime.UpdateAtkSpeed(1.0f);
                        break;
                    case 4:
                        pNPCWalkAround.UpdateRealSpeed(pAttr.MonsterMoveScale);
                        break;

                }
            }
        }
    }

    //判断是否召唤怪兽
    private void _UpdateSummon()
    {
        if (pAISummonEntry == null)
        {
            return;
        }
        // Subtracting keeps the remainder. With m_fTime 5, a counter of 5.02 becomes 0.02, and at
        // most one summon fires per step.
        fSummonTime += Time.fixedDeltaTime;
        if (fSummonTime > pAISummonEntry.m_fTime)
        {
            fSummonTime -= pAISummonEntry.m_fTime;
            // m_bInside summons at this character's position. Otherwise Vector3.zero is passed to
            // MainController.
            if (pAISummonEntry.m_bInside)
            {
                pMainController.SummonMonster(pAISummonEntry.m_iMonsterID, pAISummonEntry.m_iMonsterAI, pAISummonEntry.m_iNumber, transform.position);
            }
            else
            {
                pMainController.SummonMonster(pAISummonEntry.m_iMonsterID, pAISummonEntry.m_iMonsterAI, pAISummonEntry.m_iNumber, Vector3.zero);
            }
        }
    }

    /// <summary>
    /// Returns false when the MainController component is missing, the AI id is not in the AI
    /// table, or this object has no CCharacterAttr.
    /// </summary>
    public bool Init(int ai_id)
    {
        GameObject Controller = GameObject.FindWithTag("main_control");
        if (Controller)
        {
            pMainController = Controller.GetComponent<MainController>();
            if (pMainController == null)
            {
                return false;
            }
            if (!pMainController.pAITable.m_mapEntry.ContainsKey(ai_id))
            {
                return false;
            }

            pAttr = GetComponent<CCharacterAttr>();
            if (pAttr == null)
            {
                return false;
            }

            pAIBehaviorTable = pMainController.pAIBehaviorTable;
            pAIEntry = pMainController.pAITable.m_mapEntry[ai_id];

            //AI状态改变准备
            foreach (int eStateID in pAIEntry.m_vAIStateID)
            {
                // State ids missing from the state table are skipped without error.
                if (pMainController.pAIStateTable.m_mapEntry.ContainsKey(eStateID))
                {
                    AIState state = new AIState();
                    state.m_pAIStateEntry = pMainController.pAIStateTable.m_mapEntry[eStateID];
                    vAIStateChange.Add(state);
                }
            }

            // A summon id of 0 or less means this AI never summons.
            if (pAIEntry.m_iSummonID > 0 && pMainController.pAISummonTable.m_mapEntry.ContainsKey(pAIEntry.m_iSummonID))
            {
                pAISummonEntry = pMainController.pAISummonTable.m_mapEntry[pAIEntry.m_iSummonID];
            }
        }
        if (pAttr.IsFriend || pAttr.IsPvpEnemy)
        {
            // Friends and PvP opponents animate through SuperCharAnimation, or fall back to a
            // SuperCharAnimationOnlyHuman on a child. Monsters use NPCAnimation and NPCWalkAround
            // instead.
            pCharAnime = GetComponent<SuperCharAnimation>();
            if (!pCharAnime)
            {
                pDriverAnime = GetComponentInChildren<SuperCharAnimationOnlyHuman>();
            }

            if (pAttr.IsPvpEnemy)
            {
                _SetTarget(Player, (int)WalkAround.eType.listen);
            }
        }
        else//MONSTER
        {
            pNPCAnime = GetComponent<NPCAnimation>();
            pNPCWalkAround = GetComponent<NPCWalkAround>();
        }

        // Passing true lets behaviors filter on the first pick, and it also blocks a weapon swap
        // on this call.
        _ChangeAIBehavior(true);
        return true;
    }

    /// <summary>
    /// Refreshes pTargetAttr and hands the same target to the walker again, which for friends is
    /// the WalkAround component.
    /// </summary>
    private void FaceToTarget()
    {
        if (pTarget)
        {
            pTargetAttr = pTarget.GetComponent<CCharacterAttr>();
            if (pAttr.IsFriend)
            {
                GetComponent<WalkAround>().ChangeTarget(pTarget);
            }
            else
            {
                pNPCWalkAround.ChangeTarget(pTarget);
            }
        }

    }

    //1自己死的计算，2进入条件计算
    private void LockTarget()
    {
        // Monsters and PvP opponents only weigh the companion while it exists and has HP above 0.
        // Otherwise they always lock the player.
        if (pAttr.IsMonster || pAttr.IsPvpEnemy)
        {
            //怪物，优先查找玩家
            if (Friend && pMainController.GetFriend().HP > 0)
            {
                //70%几率先找玩家
                if (UnityEngine.Random.value < 0.7f)
                {
                    _SetTarget(Player, (int)WalkAround.eType.listen);
                }
                else
                {
                    //否则看谁近锁定谁
                    float csqr = (Friend.transform.position - transform.position).sqrMagnitude;
                    float psqr = (Player.transform.position - transform.position).sqrMagnitude;
                    if (psqr <= csqr)
                    {
                        _SetTarget(Player, (int)WalkAround.eType.listen);
                    }
                    else
                    {
                        _SetTarget(Friend, (int)WalkAround.eType.listen);
                    }
                }
            }
            else
            {
                _SetTarget(Player, (int)WalkAround.eType.listen);
            }
        }
        else if (pAttr.IsFriend)
        {
            //找离自己近的尸体
            GameObject[] corpses = GameObject.FindGameObjectsWithTag("corpse");
            // Misc parameters are in ten-thousandths, so a value of 30000 gives a search radius of
            // 3 units.
            float range = CommonData.m_pMiscTable.m_mapEntry[10003].m_Params[1] * 0.0001f;
            fComeBackDistance = CommonData.m_pMiscTable.m_mapEntry[10003].m_Params[3] * 0.0001f;
            Vector3 control_pos = transform.position;

            foreach (GameObject corpse in corpses)
            {
                CCharacterAttr attr = corpse.GetComponent<CCharacterAttr>();
                if (!attr || attr.HP == 0)
                {
                    continue;
                }
                Vector3 targetDis = corpse.transform.position - control_pos;
                if (targetDis.magnitude < range)
                {
                    _SetTarget(corpse, (int)WalkAround.eType.listen);
                    return;
                }
            }
            // With no corpse in range, the friend falls back to following the player.
            _SetTarget(Player, (int)WalkAround.eType.follow);
        }
        return;
    }

    /// <summary>
    /// Clearing both caches forces Player and Friend to be fetched again from MainController before
    /// targets are chosen.
    /// </summary>
    public void RelockTarget()
    {
        pPlayer = null;
        pFriend = null;
        LockTarget();
    }


    /// <summary>
    /// Friends and PvP opponents pass the walk mode to WalkAround. Monsters only change their
    /// NPCWalkAround target, and walk_mode is ignored for them.
    /// </summary>
    private void _SetTarget(GameObject target, int walk_mode)
    {
        pTarget = target;
        if (pTarget)
        {
            pTargetAttr = pTarget.GetComponent<CCharacterAttr>();
            if (pAttr.IsFriend || pAttr.IsPvpEnemy)
            {
                WalkAround wk = GetComponent<WalkAround>();
                wk.ChangeTarget(pTarget);
                wk.SetWalkMode(walk_mode);
            }
            else
            {
                pNPCWalkAround.ChangeTarget(pTarget);
            }
        }
    }

    //被动取消一个AI
    private void CancelAIBehavior()
    {
        // Cancelling only starts the cooldown. The next behavior is picked when that cooldown
        // expires in FixedUpdate.
        _StartCDTime();
    }


    //* 转换AI行为处理，第一步转为取得时间
    //* first是否第一次AI选择
    private void _ChangeAIBehavior(bool first)
    {
        bCDTime = false;
        fCDTimePass = 0;
        fAIExecuteTime = 0.0f;
        iCurrentAction = 0;
        pCurrentBehavior = null;
        foreach (int eBehaviorID in pAIEntry.m_vBehavior)
        {
            if (!pAIBehaviorTable.m_mapEntry.ContainsKey(eBehaviorID))
            {
                continue;
            }
            AIBehaviorEntry behavior = pAIBehaviorTable.m_mapEntry[eBehaviorID];
            if (behavior.CheckCondition(_ComputerHPRate(), _ComputerTargetDistance().magnitude, first))
            {
                pCurrentBehavior = behavior;
                break;
            }
        }
        if (pCurrentBehavior == null)
        {
            pCurrentBehavior = pAIBehaviorTable.m_pNullAI;
        }

        if (pCurrentBehavior != null)
        {
            // For example, a wait time of 1.0 and a behavior CD of 0.5 give a 1.5-second cooldown
            // after this behavior.
            fTotalCDTime = pAIEntry.m_fWaitTime + pCurrentBehavior.m_fCDTime;
            iCurrentAction = 0;
            // Range comes from the first action's pose while iCurrentAction is 0. A behavior with
            // no actions gets a range of 1.
            if (pCurrentBehavior.m_vAction.Count > 0)
            {
                _ComputerAttackRange();
            }
            else
            {
                fAttackRange = 1;
            }
            if (pAttr.IsFriend || pAttr.IsPvpEnemy)
            {
                //确定是否更换武器 ，第一次和不够10秒都不换
                if (fUseWeaponTime > 10.0f)
                {
                    float rate = CommonData.m_pMiscTable.m_mapEntry[10003].m_Params[2] * 0.0001f;
                    if (!first && rate > UnityEngine.Random.value)
                    {
                        // CPlayer changes weapon first, so the animation component then reads the
                        // already updated type and skill.
                        if ((pCharAnime && !pCharAnime.IsAnimationPlaying()) || (pDriverAnime && !pDriverAnime.IsAnimationPlaying()))
                        {
                            CPlayer cPlayer = ((AnimationHandler)GetComponent(typeof(AnimationHandler))).playerObject;
                            cPlayer.ChangeWeapon();
                            fUseWeaponTime = 0.0f;
                            //换武器
                            if (pCharAnime)
                            {
                                pCharAnime.ChangeWeapon(cPlayer.GetCurrentWeaponType(), cPlayer.GetCurrentWeaponSkill());
                            }
                            else if (pDriverAnime)
                            {
                                pDriverAnime.ChangeWeaponType(cPlayer.GetCurrentWeaponType());
                            }
                        }
                    }
                }
                // The walker gets the new range before LockTarget, so movement stops at the
                // distance this behavior needs.
                WalkAround wk = GetComponent<WalkAround>();
                wk.SetAttackRange(fAttackRange);
                LockTarget();
            }
            else
            {
                pNPCWalkAround.SetAttackRange(fAttackRange);
                LockTarget();
            }
        }
    }

    //攻击结束后，为这次攻击加上CD时间
    private void _StartCDTime()
    {
        bCDTime = true;
        fCDTimePass = 0;
        // Jumping the index to Count makes _DoAction treat the behavior as finished if it is
        // called before the next pick.
        iCurrentAction = pCurrentBehavior.m_vAction.Count;
        //如果设置了后自动远离敌人
        if (pCurrentBehavior.m_fGoBack > 0 && pTarget)
        {
            Vector3 targetDis = pTarget.transform.position - transform.position;
            // For example, with m_fGoBack 2 and the target 1.5 away, 2.25 < 4, so the character
            // backs off by 2.
            if (targetDis.sqrMagnitude < (pCurrentBehavior.m_fGoBack * pCurrentBehavior.m_fGoBack))
            {
                if (pAttr.IsFriend || pAttr.IsPvpEnemy)
                {
                    WalkAround wk = GetComponent<WalkAround>();
                    wk.FayAwayTarget(pCurrentBehavior.m_fGoBack);
                }
                else
                {
                    pNPCWalkAround.FayAwayTarget(pCurrentBehavior.m_fGoBack);
                }
            }
        }
    }



    //执行攻击
    private void _DoAction()
    {
        if (pCurrentBehavior == null)
        {
            return;
        }
        if (pAttr.IsFriend || pAttr.IsPvpEnemy)
        {
            // All actions have been used. Cooldown waits until whichever animation component
            // exists stops playing.
            if (iCurrentAction >= pCurrentBehavior.m_vAction.Count)
            {
                if ((pDriverAnime && !pDriverAnime.IsAnimationPlaying()) ||
                    (pCharAnime && !pCharAnime.IsAnimationPlaying()))
                {
                    _StartCDTime();
                }
            }
            else
            {
                int iSkillID = pCurrentBehavior.m_vAction[iCurrentAction];

                // If the action id is a skill for the current animation, it is triggered by
                // message and counts as exactly one action.
                if ((pDriverAnime && pDriverAnime.IsSkill(iSkillID)) ||
                    (pCharAnime && pCharAnime.IsSkill(iSkillID)))
                {
                    //放技能兼当前动作
                    SuperCharController scc = GetComponent<SuperCharController>();
                    if (scc)
                    {
                        scc.ShowDragSkill();
                    }
                    SendMessage("DidAttakSkill", SendMessageOptions.DontRequireReceiver);
                    iCurrentAction++;
                }
                else if (pCharAnime)
                {
                    //普通攻击不能UPDATE,1较直接执行时需要播放动画，2尚未开始播放，发出动画指令；3判断时为前一段播放，判断尚为执行点，此时忽略；4前一次动画已结束使用当前性状武器使用下一段动作，反复；
                    if (pCharAnime.atkSeq >= iCurrentAction)
                    {
                        SuperCharController scc = GetComponent<SuperCharController>();
                        if (scc)
                        {
                            scc.ShowDragAtk();
                        }
                        SendMessage("DidFire", SendMessageOptions.DontRequireReceiver);
                        iCurrentAction = pCharAnime.atkSeqNow;
                    }
                    else if (pCharAnime.atkSeq == 0 && iCurrentAction > 0)//攻击间的冲击在_StartCDTime前已等过；当动作完成后（如连击时）开始攻击的情况时于当前攻击启动时即会发生，因此需要条件判断；
                    {
                        _StartCDTime();
                    }
                }
                else if (pDriverAnime)
                {
                    //普通攻击不能UPDATE
                    if (pDriverAnime.atkSeq >= iCurrentAction)
                    {
                        SuperCharController scc = GetComponent<SuperCharController>();
                        if (scc)
                        {
                            scc.ShowDragAtk();
                        }
                        SendMessage("DidFire", SendMessageOptions.DontRequireReceiver);
                        iCurrentAction = pDriverAnime.atkSeqNow;
                    }
                    else if (pDriverAnime.atkSeq == 0 && iCurrentAction > 0)
                    {
                        _StartCDTime();
                    }
                }
            }
        }
        else
        {
            // Monsters step one pose per call. OnAttack receives the pose id, and the range is
            // recomputed only while another action remains.
            if (iCurrentAction >= pCurrentBehavior.m_vAction.Count)
            {
                _StartCDTime();
            }
            else
            {
                int iPoseID = pCurrentBehavior.m_vAction[iCurrentAction];
                SendMessage("OnAttack", iPoseID, SendMessageOptions.DontRequireReceiver);
                iCurrentAction++;
                if (iCurrentAction < pCurrentBehavior.m_vAction.Count)
                {
                    _ComputerAttackRange();
                }
            }
        }
    }

    //更新攻击范围    
    private void _ComputerAttackRange()
    {
        // Reads m_vAction at iCurrentAction, so callers only call this while the index is below
        // the list's Count. The weapon type defaults to 1 when no character animation component
        // exists.
        int nWeaponType = 1;
        if (pAttr.IsFriend || pAttr.IsPvpEnemy)
        {
            if (pCharAnime)
            {
                nWeaponType = pCharAnime.iWeaponType;
            }
            else if (pDriverAnime)
            {
                nWeaponType = pDriverAnime.iWeaponType;
            }
        }
        else
        {
            nWeaponType = pNPCAnime.iWeaponType;
        }
        string pose_name = CommonData.m_pPoseTable.GetPoseName(pCurrentBehavior.m_vAction[iCurrentAction], nWeaponType);
        // For example, a pose range of 0.5 with scale 1.2 and param 1.0 gives 0.6. A product of 20
        // is clamped to 10, and 0.05 is raised to 0.1.
        fAttackRange = AnimationManager.GetPoseAttackRange(pose_name) * pAttr.MonsterAttackRangeScale * pCurrentBehavior.m_fAttackRangeParam;
        fAttackRange = Mathf.Clamp(fAttackRange, 0.1f, 10.0f);
    }

    //计算血量比例
    private int _ComputerHPRate()
    {
        // Truncated integer percentage, so 37 HP of 120 gives 30.83, which becomes 30.
        return (int)((float)pAttr.HP / (float)pAttr.MaxHP * 100.0f);
    }

    //计算锁定目标距离
    private Vector3 _ComputerTargetDistance()
    {
        // With no target the result stays zero, so distance conditions see 0.
        Vector3 targetDis = Vector3.zero;
        if (pTarget)
        {
            Vector3 myPos;
            if (pCharAnime && pCharAnime.APControl)
            {
                myPos = pCharAnime.APControl.position;
            }
            else
            {
                myPos = transform.position;
            }
            targetDis = pTarget.transform.position - myPos;
        }
        return targetDis;
    }

    //检测当前目标是否在攻击范围内
    private bool CheckInRange(Vector3 positionTarget, int type, float fp1, float fp2, float fp3, float fp4, float fp5)
    {
        Transform pMyTransform = transform;
        // Arc test: the centre is shifted by the front and right offsets, and the target must be
        // closer than fp5 times the range scale.
        if (type == (int)(_EHIT_RANGE_TYPE.HRT_ARC_EX))
        {
            float offsetFront = fp1;
            float offsetRight = fp2;
            float attackRangeA = fp3;
            float attackRangeR = fp4;
            //换算到世界长度
            float attackRangeL = fp5 * pAttr.MonsterAttackRangeScale;
            if (attackRangeR == 0f || attackRangeR == 360f)
                attackRangeR = 180f;
            attackRangeR *= 0.5f;//半角
            //根据目标计算相对于怪物的中心点
            Vector3 myPosition = pMyTransform.position;
            myPosition += transform.forward * offsetFront;
            myPosition += transform.right * offsetRight;

            Vector3 disPosition = positionTarget - myPosition;
            if (disPosition.magnitude < attackRangeL)
            {
                //方向向量
                Vector3 disdir = disPosition.normalized;
                //计算与怪物前方向量的夹角
                float angle = Mathf.Acos(Vector3.Dot(disdir, transform.forward)) * Mathf.Rad2Deg;
                //1正前,2正后,3正左,4正右 = 0~360
                float totalangle = angle;
                Vector3 dir = transform.right * -1.0f;
                float otherBack = Mathf.Acos(Vector3.Dot(disdir, dir)) * Mathf.Rad2Deg;
                float otherForward = Mathf.Acos(Vector3.Dot(disdir, transform.right)) * Mathf.Rad2Deg;
                if (otherBack < otherForward)
                    totalangle = 360.0f - totalangle;
                //计算是否在这个夹角范围内

                if (fp3 + fp4 <= 360f)
                {
                    if (totalangle >= fp3 && totalangle <= (fp3 + fp4))
                    {
                        return true;
                    }
                }
                else
                {
                    if (totalangle >= fp3 || totalangle <= fp4 - (360.0f - fp3))
                    {
                        return true;
                    }
                }
            }
        }
        else if (type == (int)(_EHIT_RANGE_TYPE.HRT_FAN_EX))
        {
            //偏移量是玩家的X，Y坐标偏移
            float offsetFront = fp1;
            float offsetRight = fp2;
            float attackRangeH = fp3;
            float attackRangeA = fp4;
            //换算到世界长度
            float attackRangeL = fp5 * pAttr.MonsterAttackRangeScale;
            if (attackRangeH == 0f)
                attackRangeH = 0.3f;

            Vector3 myPosition = pMyTransform.position;
            myPosition += transform.forward * offsetFront;
            myPosition += transform.right * offsetRight;
            Vector3 disTargetPos = positionTarget - myPosition;
            Vector3 disFontTarget = Vector3.Project(disTargetPos, transform.forward);
            float disFont = disFontTarget.magnitude;
            Vector3 disRightTarget = Vector3.Project(disTargetPos, transform.right);
            float disRight = disRightTarget.magnitude;
            //矩阵计算，一半宽，长度在攻击范围内，目标在攻击方向上
            Vector2 dirFront = new Vector2(transform.forward.x, transform.forward.z);
            Vector2 dirTarget = new Vector2(disTargetPos.x, disTargetPos.z);
            float dirLength = Vector2.Dot(dirFront, dirTarget);

            // For example, a width of 1, a length of 3 and a target 0.4 right and 2 ahead gives
            // 0.4 < 0.5 and 2 < 3, so it is a hit.
            if (disRight < (attackRangeH * 0.5f) && disFont < attackRangeL && dirLength > 0)
            {
                return true;
            }
        }
        return false;
    }


    //刷新攻击目标
    void OnAttackFlush(AnimationEvent evt)
    {
        // Monsters and PvP opponents test both the companion and the player on every attack frame.
        // Other characters only test their current target.
        if (pAttr.IsMonster || pAttr.IsPvpEnemy)
        {
            _AttackFlush(evt, Friend);
            _AttackFlush(evt, Player);
        }
        else
        {
            _AttackFlush(evt, pTarget);
        }

        BscFrameData data = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
        // The same frame data may flag self-destruction, which is sent after the hits have been
        // applied.
        if (data.IP5 == (int)(frameflag.killoneself))
        {
            SendMessage("OnKillOneself", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnHitWithEvent(AnimationEvent evt)
    {
    }

    /// <summary>
    /// Damage received during cooldown, or with m_bHurt false such as under super armor, keeps the
    /// current behavior. Otherwise it interrupts the behavior and reselects one at once.
    /// </summary>
    void OnHurtWithEvent(CHurtInfo hurt_info)
    {
        if (bCDTime)
        {
            return;
        }
        if (hurt_info == null)
        {
            return;
        }
        if (!hurt_info.m_bHurt)
        {
            return;
        }
        //AI改变
        _ChangeAIBehavior(false);
    }

    bool _AttackFlush(AnimationEvent evt, GameObject target)
    {
        if (target)
        {
            bool inrange = true;
            BscFrameData data = AnimationManager.GetAnimationEvent(evt.stringParameter, evt.time, evt.intParameter);
            // Frame data with no valid hit shape counts as in range, so the hit always lands.
            if (data.IP1 > (int)_EHIT_RANGE_TYPE.HRT_INVALID)
            {
                //检测目标位置
                inrange = CheckInRange(target.transform.position, data.IP1, data.FP1, data.FP2, data.FP3, data.FP4, data.FP5);
            }
            if (inrange)
            {
                _ExecuteHit(target, evt);//自己写的碰撞
            }
            return inrange;
        }
        return false;
    }

    void _ExecuteHit(GameObject target, AnimationEvent evt)
    {
        if (target == null)
        {
            return;
        }
        //玩家无敌时无效
        SuperCharController control = target.GetComponent<SuperCharController>();
        // Invincible targets ignore the hit entirely, so no damage and no messages are sent.
        if (control && control.IsInvincible())
        {
            return;
        }

        CCharacterAttr srcAttr = GetComponent<CCharacterAttr>();
        CCharacterAttr destAttr = target.GetComponent<CCharacterAttr>();
        if (destAttr == null)
        {
            return;
        }
        //目标已死返回
        if (destAttr.HP <= 0)
        {
            return;
        }
        //计算伤害
        int nDamage = FightingFomula.ComputerDamage(evt.stringParameter, srcAttr, destAttr);
        CHurtInfo hurt = FightingFomula.ComputerHurtPose(evt.stringParameter, destAttr, srcAttr, false);
        hurt.m_AttackerPos = transform.position;
        //目标处于霸体状态不伴随受击动作
        if (control && control.IsSuperArmor())
        {
            // Super armor keeps the damage but suppresses the hurt reaction, which also stops the
            // target's own AI from reselecting in OnHurtWithEvent.
            hurt.m_bHurt = false;
        }
        //防御减免后的伤害，
        target.transform.root.SendMessage("OnApplyDamage", nDamage, SendMessageOptions.DontRequireReceiver);
        target.transform.root.SendMessage("OnHitWithEvent", evt, SendMessageOptions.DontRequireReceiver);
        target.transform.root.SendMessage("OnHurtWithEvent", hurt, SendMessageOptions.DontRequireReceiver);
    }
}
