/*
 * Drives a corpse enemy's animations. Each frame it picks a base-layer loop from the bDead flag
 * and the WalkAround component's IsMoving, while one-shot attack, hit and death clips on layer 1
 * play over that loop. Clip events added in Start call back into this object: the attack clips
 * forward OnAttackFlush, and the move clip steps the whole object forward.
 */
using UnityEngine;

class SuperCorpseAnimation : MonoBehaviour
{
	AnimationState lastJump;
	public float landBounceTime = 0.6f;

	//공격,사망 애니메이션 진행 상황
	public int bAtk = 0;
	public int bDead = 0;
	public int bHP = 10;

	AnimationState lastMove;
	float fAnimMoveSpeed = 1.0f;

	public GameObject prefab;
	public GameObject hitSFX;

	public bool isDead = false;

	void Start()
	{
		// Setup animations
		animation.wrapMode = WrapMode.Loop;
		// Both attack clips fire OnEventAttack at 0.7 seconds of clip time.
		AnimationEvent evtAtt01 = new AnimationEvent();  
		evtAtt01.time = 0.7f;  
		evtAtt01.functionName = "OnEventAttack";  
		animation["mon_atk_000"].clip.AddEvent(evtAtt01);  
		AnimationEvent evtAtt02 = new AnimationEvent();  
		evtAtt02.time = 0.7f;  
		evtAtt02.functionName = "OnEventAttack";  
		animation["mon_atk_001"].clip.AddEvent(evtAtt02);  
		
		// Layer 1 clips override the looping base layer while they play and then fall back to it.
		// They start disabled, so nothing plays until it is queued.
		AnimationState maState;		
		maState = animation["mon_atk_000"];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;		
		
		maState = animation["mon_atk_001"];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
		
		maState = animation["mon_hit_000"];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
		
		maState = animation["mon_dead_000"];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;	
		
		maState = animation["mon_hit_004"];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
		
		maState = animation["mon_hit_004_move"];
		maState.layer = 1;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Once;
		
		// The move clip sits on layer 2, above the one-shots, and runs at double speed, so its
		// event at 2 seconds of clip time comes 1 second into playback.
		maState = animation["mon_move_artmove"];
		maState.layer = 2;
		maState.enabled = false;
		maState.wrapMode = WrapMode.Loop;
		maState.speed = 2f;
		
		AnimationEvent evtMove01 = new AnimationEvent();  
		evtMove01.time = 2f;  
		evtMove01.functionName = "OnEventMoveEed";  
		animation["mon_move_artmove"].clip.AddEvent(evtMove01); 	
	}
	
	void OnEventMoveEed()
	{
		ProcessArtMove();
	}
	
	/// <summary>
	/// Moves the root forward by the distance to the first child named APControl. Only the length
	/// is used, not the child's direction; for example, a child 1.5 units away gives a 1.5-unit
	/// step along transform.forward. With no such child the distance stays 0 and nothing moves.
	/// </summary>
	void ProcessArtMove()
	{
		float dis=0;
		Transform[] trs = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform tr in trs)
		{
			if(tr.name == "APControl")
			{
				dis = ((tr.position - gameObject.transform.position)).magnitude;
				break;
			}
		}
		gameObject.transform.position += gameObject.transform.forward * dis;
	}
	
	/// <summary>
	/// Snaps the APControl child back onto the root; the distance is computed only for the log
	/// line.
	/// </summary>
	void RevertArtMove()
	{
		float dis=0;
		Transform[] trs = gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform tr in trs)
		{
			if(tr.name == "APControl")
			{
				Vector3 dir = (tr.position - gameObject.transform.position);
				dis = dir.magnitude;
				Debug.Log("RevertArtMove!!A="+tr.position+","+gameObject.transform.position+"---"+dir+"["+dis+"]");
				tr.position = gameObject.transform.position;
				break;
			}
		}
		
	}
	
	void LateUpdate()
	{
	}
	
	public void ChangeMoveAnimationSpeed(float speed)
	{
		fAnimMoveSpeed = speed;
	}
	
	void Update()
	{
		SuperCorpseController controller = GetComponent<SuperCorpseController>();
		WalkAround artmove = GetComponent<WalkAround>();
		bool bMove = artmove.IsMoving();
		
		// After OnDead, the base layer waits on mon_wait_002 under the layer-1 death clip until
		// the object is destroyed.
		if(bDead == 1)
		{
			animation.CrossFade("mon_wait_002");
		}
		else
		{
			if(bMove)
			{
				animation.CrossFade("mon_move_artmove");
			}
			else
			{
				animation.CrossFade("mon_bwait_000");
			}
		}
		
		// Do special idle stuff
		if (controller.IsJumping() && lastJump.time > landBounceTime) {
			lastJump.speed = 0;
		}
		if(hitSFX)
		{
			// Keeps hitSFX 0.6 units above this object.
			hitSFX.transform.position = transform.position;
			hitSFX.transform.position += new Vector3(0f, 0.6f, 0);
		}
	}
	
	void DidJump ()
	{
		if(bAtk==0)
		{
			lastJump = animation.CrossFadeQueued("mon_attack_000", 0.3f, QueueMode.PlayNow);
			bAtk=1;
		}
		else if(bAtk==1)
		{
			lastJump = animation.CrossFadeQueued("mon_attack_001", 0.3f, QueueMode.PlayNow);
			bAtk=0;
		}
	}
	
	void DidLand ()
	{
		lastJump.speed = 1;
	}
	
	/// <summary>
	/// Plays the death move at once and destroys the object 1 second later; from then on OnAttack
	/// returns early.
	/// </summary>
	void OnDead()
	{
		bDead = 1;
		animation.CrossFadeQueued("mon_hit_004_move", 0.3f, QueueMode.PlayNow);
		isDead = true;
		Destroy(gameObject, 1f);
	}
	
	void OnAttack()
	{
		if(isDead)
			return;
		
		// iAtk cycles 0, 1, 0, so successive attacks alternate between the two clips.
		if(iAtk==0)
		{
			animation.CrossFadeQueued("mon_atk_000", 0.1f, QueueMode.PlayNow);
		}
		else
		{
			animation.CrossFadeQueued("mon_atk_001", 0.1f, QueueMode.PlayNow);		
		}
		iAtk++;
		if(iAtk>1)
			iAtk=0;
	}
	
	int iAtk=0;
	
	void OnEventAttack()
	{
		SendMessage("OnAttackFlush", SendMessageOptions.DontRequireReceiver);
	}
}
