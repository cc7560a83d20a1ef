/*
 * Moves the fat character with a CharacterController, steering from the left virtual joystick
 * relative to the main camera, with gravity and jumps. Fire1 and Fire2 become attack requests,
 * limited to one per hitTimerMax seconds. Requests, jumps and landings go out as messages to the
 * other components on the object, which answer with FreezMove, DoRush, OnFireAll and similar
 * messages handled here. The OnFire methods find targets by sphere cast and by distance to objects
 * tagged corpse, send them OnHit, and add the counts to the CurrentScore text.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
class SuperFatController : MonoBehaviour
{
    public GameObject hudObj;
    public int killCount;
    public float hitTimer;
    public float hitTimerMax=0.2f;
    // The speed when walking
    public float speed = 3.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public float smoothSpeed = 10.0f;
    public float smoothDirection = 10.0f;

    private float verticalSpeed = 0.0f;
    private Vector3 moveDirection = Vector3.zero;
    private float moveSpeed = 0.0f; // Does not get set to 0 when not moving, this allows is to moving in the air
    private bool grounded = false;
    private bool jumping = false;
    public bool canJump = true;
    /// <summary>
    /// Cleared by FreezMove and FreezFace, and restored by their UnFreez counterparts.
    /// </summary>
    public bool bMove=true;
    public bool bFace=true;

	public Vector3 rushDestPos;
	public bool rushRunning=false;
	public int rushMoveSpeed=0;
	
	public GameObject joystickPrefab;
	// A reference to the joysticks in the hierarchy
	public Joystick joystickLeft;
	public Joystick joystickRight;
	public Joystick joystickCenter;
	
	
	void FreezMove()
	{
		bMove=false;
		
	}
	
	/// <summary>
	/// Releasing movement or facing also turns both weapon trails off. Releasing movement ends a
	/// rush step that is still running, so the stick steers again.
	/// </summary>
	void UnFreezMove()
	{
		bMove=true;
		rushRunning=false;
		SwitchTrail(0, false);
		SwitchTrail(1, false);
	}
	
	void FreezFace()
	{
		bFace=false;
		
	}
	
	void UnFreezFace()
	{
		bFace=true;
		SwitchTrail(0, false);
		SwitchTrail(1, false);
	}	
	
	/// <summary>
	/// Id 0 is the skill trail and 1 is the attack trail. Only the first object with that tag is
	/// switched, and nothing happens if there is none.
	/// </summary>
	void SwitchTrail(int id, bool b)
	{
		string key = string.Empty;
		if(id==0)
		{
			key="trail_skill";
		}
		if(id==1)
		{
			key="trail_atk";
		}
		GameObject go = GameObject.FindGameObjectWithTag(key);
		if(go)
		{
			TrailRenderer trail = go.GetComponent<TrailRenderer>();
			trail.enabled = b;
		}
	}

    void Awake()
    {
        moveDirection = transform.TransformDirection(Vector3.forward);
		
		hudObj = GameObject.Find("CurrentScore");
		if(hudObj)
		{
			hudObj.guiText.text = string.Empty+killCount;
		}
		
		if(joystickPrefab)
		{
			// Instantiate the joysticks
			GameObject thumbSticks = Instantiate(joystickPrefab) as GameObject;
			thumbSticks.name = "Joystick Left";
			joystickLeft = thumbSticks.GetComponent<Joystick>();
			
			
			thumbSticks = Instantiate(joystickPrefab) as GameObject;
			thumbSticks.name = "Joystick Right";
			joystickRight = thumbSticks.GetComponent<Joystick>();
			
			thumbSticks = Instantiate(joystickPrefab) as GameObject;
			thumbSticks.name = "Joystick Center";
			joystickCenter = thumbSticks.GetComponent<Joystick>();

			// Set the joystick's GUI texture positon since it's not set in the prefab
			
			//right
			GUITexture moveGT = joystickRight.GetComponent<GUITexture>();
			// Mirrors the right stick. For example, with width 800, inset x 10 and size 100 it
			// gives 690, leaving the same 10-pixel gap on the right. The centre stick, at
			// 800-10-200 = 590, sits one width further in.
			float xr = Screen.width - moveGT.pixelInset.x - moveGT.pixelInset.width;
			moveGT.pixelInset = new Rect(xr, moveGT.pixelInset.y, moveGT.pixelInset.width, moveGT.pixelInset.height);
			
			moveGT = joystickCenter.GetComponent<GUITexture>();
			float xc = Screen.width - moveGT.pixelInset.x - moveGT.pixelInset.width*2;
			moveGT.pixelInset = new Rect(xc, moveGT.pixelInset.y, moveGT.pixelInset.width, moveGT.pixelInset.height);
		}
		
		SwitchTrail(0, false);
		SwitchTrail(1, false);
    }
	

    void UpdateSmoothedMovementDirection()
    {
        Transform cameraTransform = Camera.main.transform;
        Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
        forward.y = 0;
        forward = forward.normalized;
        // Forward (x,0,z) turned a quarter turn gives (z,0,-x); forward (0,0,1) gives right
        // (1,0,0).
        Vector3 right = new Vector3(forward.z, 0, -forward.x);

        Vector3 targetDirection = joystickLeft.position.x * right + joystickLeft.position.y * forward;
        // A centred stick keeps the old direction, so facing stays where the character last moved.
        if (targetDirection != Vector3.zero)
        {
            // Smoothly turn towards the target direction
            moveDirection = Vector3.Lerp(moveDirection, targetDirection, smoothDirection * Time.deltaTime);
            moveDirection = moveDirection.normalized;
        }

        // In the air, speed follows the stick half as fast.
        float curSmooth = smoothSpeed * Time.deltaTime;

        // Pick speed modifier
        if (!grounded)
            curSmooth *= 0.5f;

        // Smoothly change actual speed over time
        moveSpeed = Mathf.Lerp(moveSpeed, targetDirection.magnitude * speed, curSmooth);
    }

    void Update()
    {
        UpdateSmoothedMovementDirection();
		
		// rushUpdate runs after this zeroing, so a rush still moves the character during a frozen
		// attack.
		if(!bMove)
		{
			moveSpeed=0;
		}

		rushUpdate();
			
        // If grounded, we can set the vertical speed to 0
        if (grounded)
        {
            verticalSpeed = 0.0f;
			
            // Check for button presses
            if (canJump && Input.GetButton("Jump"))
            {
                verticalSpeed = jumpSpeed;
                jumping = true;
                // This code allows the controller to send the jump message once
                SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
            }
        }
		
		
        // Gravity applies even when grounded, so Move keeps pressing down and CollidedBelow stays
        // set.
        verticalSpeed -= gravity * Time.deltaTime;

        // Move the controller vertically and horizontally
        Vector3 verticalVelocity = new Vector3(0.0f, verticalSpeed, 0.0f);
        Vector3 horizontalVelocity = moveDirection * moveSpeed;
        Vector3 movementThisFrame = (verticalVelocity + horizontalVelocity) * Time.deltaTime;
		
        CharacterController controller = GetComponent<CharacterController>();
        CollisionFlags flags = controller.Move(movementThisFrame);

        grounded = (flags & CollisionFlags.CollidedBelow) != 0;
		
		if(bFace)
			transform.rotation = Quaternion.LookRotation(moveDirection);

        // This block allows the controller to send its jumping and landing messages only once
        if (grounded && jumping)
        {
            // Clearing jumping makes DidLand fire once per jump.
            jumping = false;
            SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
        }
		
		// cd
		if(hitTimer>0)
		{
			// DoFire and DoSkill act only at or below zero and reset the timer, so a held Fire1
			// sends DidFire at most every 0.2 seconds by default.
			hitTimer-=Time.deltaTime;
		}
		
		if (Input.GetButton("Fire1"))
		{
			DoFire();
		}
		if (Input.GetButton("Fire2"))
		{
			DoSkill();
		}
    }
	
	
	public void DoFire()
	{
		if(hitTimer<=0)
		{
			// Shows the attack trail and hides the skill trail; the unfreeze messages turn both
			// off again.
			SwitchTrail(0, false);
			SwitchTrail(1, true);
			
			SendMessage("DidFire", SendMessageOptions.DontRequireReceiver);
			hitTimer=hitTimerMax;
		}
	}
	
	public void DoSkill()
	{
		if(hitTimer<=0)
		{
			SwitchTrail(0, true);
			SwitchTrail(1, false);
			
			SendMessage("DidAttakSkill", SendMessageOptions.DontRequireReceiver);
			hitTimer=hitTimerMax;
		}
	}
	
	public void OnFire()
	{
		RaycastHit hit;
		Vector3 v = transform.position;
		Debug.Log(v);
		// With no hit, hit.transform is null and nothing is sent; OnHit goes to the root of what
		// was struck.
		Physics.SphereCast(v, 0.6f, transform.forward, out hit, 0.6f);
		Debug.Log(hit.transform);
		if(hit.transform)
		{
			hit.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnFireAll()
	{
		RaycastHit[] hit;
		Vector3 v = transform.position;
		// Starts 0.1 units behind and sweeps a 1.6-radius sphere 1.6 units forward; SphereCastAll
		// uses only the direction of the short vector. Every returned collider is counted.
		hit = Physics.SphereCastAll(v-transform.forward*0.1f, 1.6f, transform.forward*0.1f, 1.6f);
		killCount+=hit.Length;
		updateScore();
		foreach (RaycastHit h in hit)
		{
			if(h.transform)
			{
				h.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
			}
		}
		int ahit=0;
		// This pass over corpse-tagged objects within 1.6 units counts and messages on its own,
		// separately from the cast.
		GameObject[] gs = GameObject.FindGameObjectsWithTag("corpse");
		foreach (GameObject g in gs)
		{
			if(g.transform)
			{
				if((g.transform.position-transform.position).magnitude<1.6)
				{
					ahit++;
					g.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		killCount+=ahit;
		updateScore();
	}
	
	public void OnFireLastAll()
	{
		RaycastHit[] hit;
		Vector3 v = transform.position;
		// Reaches 2.6 units, but the tag pass below only takes corpses within 0.6 units.
		hit = Physics.SphereCastAll(v-transform.forward*0.1f, 1.6f, transform.forward*0.1f, 2.6f);
		killCount+=hit.Length;
		updateScore();
		foreach (RaycastHit h in hit)
		{
			if(h.transform)
			{
				h.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
			}
		}
		int ahit=0;
		GameObject[] gs = GameObject.FindGameObjectsWithTag("corpse");
		foreach (GameObject g in gs)
		{
			if(g.transform)
			{
				if((g.transform.position-transform.position).magnitude<0.6)
				{
					ahit++;
					g.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		killCount+=ahit;
		updateScore();
		//震动攻击
		CameraShake();
	}
	
	
	public void OnFireSkillAll()
	{
		int ahit=0;
		// Uses no cast, only corpses within 3.6 units.
		GameObject[] gs = GameObject.FindGameObjectsWithTag("corpse");
		foreach (GameObject g in gs)
		{
			if(g.transform)
			{
				if((g.transform.position-transform.position).magnitude<3.6)
				{
					g.transform.root.SendMessage("OnHit", SendMessageOptions.DontRequireReceiver);
					ahit++;
				}
			}
		}
		killCount+=ahit;
		updateScore();
	}
	
	public void CameraShake()
	{
		GameObject go = GameObject.Find("Main Camera");
		if(go)
		{
			// CompleteOthers with zero fade starts the shake after the camera's other clips
			// finish.
			go.animation.CrossFadeQueued("camera_shake", 0.0f, QueueMode.CompleteOthers);
		}
	}
	
	public void updateScore()
	{
		if(hudObj)
		{
			hudObj.guiText.text = string.Empty+killCount;
		}
	}
	
	
	public void OnDisable()
	{
		// Make the joysticks inactive so they don't appear in the next scene
		if (joystickLeft)
			joystickLeft.enabled = false;
		if (joystickRight)
			joystickRight.enabled = false;
		if (joystickCenter)
			joystickCenter.enabled = false;
	}
	
	public void OnEnable()
	{
		// Make the joysticks active
		if (joystickLeft)
			joystickLeft.enabled = true;
		if (joystickRight)
			joystickRight.enabled = true;
		if (joystickCenter)
			joystickCenter.enabled = true;
	}

    public float GetSpeed()
    {
        return moveSpeed;
    }

    public bool IsJumping()
    {
        return jumping;
    }

    public Vector3 GetDirection()
    {
        return moveDirection;
    }
	
	/// <summary>
	/// Fast rush: starts from speed 5 toward a point 2 units ahead.
	/// </summary>
	public void DoRushLast()
	{
		rushMoveSpeed=5;
		rushDestPos = transform.position+transform.forward*2;
		rushRunning=true;
		
	}
	
	public void DoRush()
	{
		rushMoveSpeed=1;
		rushDestPos = transform.position+transform.forward*2;
		rushRunning=true;
		
	}
	
	/// <summary>
	/// Example: with 2 units left, speed 3 and curSmooth 0.2, lerp(1, 6, 0.2) gives 2 for DoRush,
	/// and 5.2 for DoRushLast.
	/// </summary>
	public void rushUpdate()
	{
		if(rushRunning)
		{
			moveSpeed = rushMoveSpeed;
			Vector3 dir = rushDestPos-transform.position;
			dir.y=0;
			
			// On the ending frame, speed is zeroed and then still eased: 0.9 units left gives
			// lerp(0, 2.7, 0.2) = 0.54.
			if (dir.magnitude<1.0f)
			{
				rushRunning=false;
				moveSpeed = 0;
			}
				 
			if (dir != Vector3.zero)
	        {
	            // Smoothly turn towards the target direction
	            moveDirection = Vector3.Lerp(moveDirection, dir, smoothDirection * Time.deltaTime);
	            moveDirection = moveDirection.normalized;
	
	            float curSmooth = smoothSpeed * Time.deltaTime;
	
	            moveSpeed = Mathf.Lerp(moveSpeed, dir.magnitude * speed, curSmooth);
	        }
		}
	}
	
	
}
