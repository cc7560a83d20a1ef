/*
 * Runs the fat character's combo of up to three attack steps and its skill attack, and tells the
 * components on this object when to freeze movement or facing. DidFire counts presses in
 * atkSeqNow. Near its end, each combo clip fires OnEventAttackNext, which plays the next step only
 * if enough presses were counted, so the chain length follows the presses. Clip events added in
 * Start send OnFireAll, OnFireLastAll and OnFireSkillAll for the hits, and PlayAttack requests a
 * rush step. Update watches lastAtk to send the freeze and unfreeze messages.
 */
using UnityEngine;

class SuperFatAnimation : MonoBehaviour
{
	public AnimationState lastJump;
	public float landBounceTime = 0.6f;

	/// <summary>
	/// bAtk, bAtkSkill and bAtkLast record which freezes Update has sent, so each unfreeze goes out
	/// once.
	/// </summary>
	public bool bAtk;
	public AnimationState lastAtk;
	public bool bAtkSkill;
	public bool bAtkLast;
	public bool bAtkOff;
	public string queuedAtk = string.Empty;
	/// <summary>
	/// atkSeqNow counts presses in the current combo, capped at atkSeqMax; atkSeq is the step now
	/// playing.
	/// </summary>
	public int atkSeqNow;
	public int atkSeq;
	public int atkSeqMax = 3;
	
	public GameObject lastHitPrefab;
	public GameObject lastHitSFX;
	/// <summary>
	/// Index 0 is the skill clip and 1 to 3 are the combo steps, matching PlayAttack's ids.
	/// </summary>
	public string[] anim_name = {string.Empty, string.Empty, string.Empty, string.Empty};
	
	void Start()
	{
		anim_name[0]="mon_skill_000_all";
		anim_name[1]="mon_atk_000";
		anim_name[2]="mon_atk_001";
		anim_name[3]="mon_atk_002";		
		
		AnimationEvent atkevt00;  
		atkevt00 = new AnimationEvent();  
		atkevt00.time = 0.6f;  
		atkevt00.functionName = "OnEventAttackSkill";  

		AnimationEvent atkevt00b;  
		atkevt00b = new AnimationEvent();  
		atkevt00b.time = 1.2f;  
		atkevt00b.functionName = "OnEventAttackSkill";  

		// The skill fires twice, at 0.6 and 1.2 seconds, so one skill deals two rounds of
		// OnFireSkillAll.
		animation[anim_name[0]].clip.AddEvent(atkevt00);  		
		animation[anim_name[0]].clip.AddEvent(atkevt00b);  		
		AnimationEvent atkevt01;  
		atkevt01 = new AnimationEvent();  
		atkevt01.time = 0.8f;  
		atkevt01.functionName = "OnEventAttack";  
		
		// In each combo step the next-step check comes after the hit: at 1, 0.6 and 1 seconds for
		// steps 1 to 3.
		AnimationEvent atkevtNext;  
		atkevtNext = new AnimationEvent();  
		atkevtNext.time = 1f;  
		atkevtNext.functionName = "OnEventAttackNext";  
		animation[anim_name[1]].clip.AddEvent(atkevt01); 		
		animation[anim_name[1]].clip.AddEvent(atkevtNext); 		
		
		AnimationEvent atkevt02;  
		atkevt02 = new AnimationEvent();  
		atkevt02.time = 0.4f;  
		atkevt02.functionName = "OnEventAttack";  

		
		AnimationEvent atkevtNext2;  
		atkevtNext2 = new AnimationEvent();  
		atkevtNext2.time = 0.6f;  
		atkevtNext2.functionName = "OnEventAttackNext";  
		animation[anim_name[2]].clip.AddEvent(atkevt02); 		
		animation[anim_name[2]].clip.AddEvent(atkevtNext2); 		
		
		AnimationEvent atkevt03;  
		atkevt03 = new AnimationEvent();  
		atkevt03.time = 0.8f;  
		atkevt03.functionName = "OnEventAttackLast";  
		

		AnimationEvent atkevtNext3;  
		atkevtNext3 = new AnimationEvent();  
		atkevtNext3.time = 1f;  
		atkevtNext3.functionName = "OnEventAttackNext";  

		AnimationEvent atkevtSFX3;  
		atkevtSFX3 = new AnimationEvent();  
		atkevtSFX3.time = 0.7f;  
		atkevtSFX3.functionName = "OnEventAttackLastSFX";  
		
		// The check on step 3 always ends the combo, because atkSeq becomes 4 and atkSeqNow never
		// exceeds 3.
		animation[anim_name[3]].clip.AddEvent(atkevt03); 		
		animation[anim_name[3]].clip.AddEvent(atkevtNext3); 		
		animation[anim_name[3]].clip.AddEvent(atkevtSFX3); 		
		
		// Setup animations
		animation.wrapMode = WrapMode.Loop;
		
		AnimationState maState;
		maState = animation[anim_name[0]];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
		
		maState = animation[anim_name[1]];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
		
		maState = animation[anim_name[2]];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
		
		maState = animation[anim_name[3]];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
	}

	void Update()
	{
		SuperFatController controller = GetComponent<SuperFatController>();
		float speed = controller.GetSpeed();
		if (speed > 0.1f) {
			animation.CrossFade("mon_bmove_000");
		} else {
			animation.CrossFade("mon_bwait_000");
		}
		
		// Do special idle stuff
		if (controller.IsJumping() && lastJump.time > landBounceTime) {
			lastJump.speed = 0;
		}
		
		// On the first frame lastAtk tests true, movement freezes unless a skill runs; the last
		// step also resends FreezFace every frame.
		if (lastAtk)
		{
			if(!bAtk)
			{
				bAtk=true;
				if(!bAtkSkill)
				{
					controller.SendMessage("FreezMove", SendMessageOptions.DontRequireReceiver);
				}
			}
			if(bAtkLast)
			{
				controller.SendMessage("FreezFace", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// Once lastAtk tests false, each flag is cleared and its unfreeze is sent a single
			// time.
			if(bAtkSkill)
			{
				bAtkSkill=false;
			}
			if(bAtk)
			{
				bAtk=false;
				controller.SendMessage("UnFreezMove", SendMessageOptions.DontRequireReceiver);
			}
			if(bAtkLast)
			{
				bAtkLast=false;
				controller.SendMessage("UnFreezFace", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void DidJump ()
	{
		lastJump = animation.CrossFadeQueued(anim_name[0], 0.3f, QueueMode.PlayNow);
	}
	
	void DidAttakSkill ()
	{
		// CompleteOthers makes the skill wait until other playing clips finish.
		if(!lastAtk)
		{
			lastAtk = animation.CrossFadeQueued(anim_name[0], 0.3f, QueueMode.CompleteOthers);
			bAtkSkill=true;
		}
	}
	
	void DidFire()
	{
		// Example: three presses during step 1 leave atkSeqNow at 3, so the events chain steps 2
		// and 3.
		atkSeqNow++;//count
		if(atkSeqNow>atkSeqMax)
			atkSeqNow=atkSeqMax;
		if(atkSeqNow==1)
		{
			// A first press while an attack state still tests true is dropped by resetting both
			// counters.
			if(!lastAtk)
			{
				atkSeq=1;
				PlayAttack(atkSeq);
			}
			else
			{
				atkSeq=0;
				atkSeqNow=0;
			}
		}
	}

	void DidLand ()
	{
		lastJump.speed = 1;
	}
	
	
	void OnEventAttackSkill()
	{
		SendMessage("OnFireSkillAll", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnEventAttackLast()
	{
		SendMessage("OnFireLastAll", SendMessageOptions.DontRequireReceiver);
	}
	
		
	void OnEventAttack()
	{
		SendMessage("OnFireAll", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnEventAttackLastSFX()
	{
		// A new effect is made only after the previous one is destroyed, and each one lasts 0.5
		// seconds.
		if(lastHitPrefab)
		{
			if(!lastHitSFX)
			{
				lastHitSFX = (GameObject)Instantiate(lastHitPrefab);
				Destroy(lastHitSFX, 0.5f);
			}
		}
		if(lastHitSFX)
		{
			lastHitSFX.transform.position = transform.position;
			lastHitSFX.transform.position += transform.forward*2.0f;
			lastHitSFX.transform.position += new Vector3(0f, 0.2f, 0);
		}
	}
	
	void OnEventAttackNext()
	{
		// Trace: one press gives atkSeqNow 1; at step 1's event atkSeq becomes 2, which is above
		// 1, so both counters reset.
		atkSeq++;
		if(atkSeq<=atkSeqNow)
		{
			PlayAttack(atkSeq);
		}
		else
		{
			atkSeq=0;
			atkSeqNow=0;
		}
	}
	
	/// <summary>
	/// Steps 1 and 2 request a short rush. Step 3 requests the fast rush and sets bAtkLast so that
	/// facing freezes. Other ids play nothing.
	/// </summary>
	void PlayAttack(int id)
	{
		switch(id)
		{
			case 1 : 
					lastAtk = animation.CrossFadeQueued(anim_name[1], 0.3f, QueueMode.PlayNow);
					SendMessage("DoRush", SendMessageOptions.DontRequireReceiver);
					break;
			case 2 : 
					lastAtk = animation.CrossFadeQueued(anim_name[2], 0.3f, QueueMode.PlayNow);
					SendMessage("DoRush", SendMessageOptions.DontRequireReceiver);
					break;
			case 3 : 
					lastAtk = animation.CrossFadeQueued(anim_name[3], 0.3f, QueueMode.PlayNow);
					SendMessage("DoRushLast", SendMessageOptions.DontRequireReceiver);
					bAtkLast=true;
					break;
		}
		
	}
}
