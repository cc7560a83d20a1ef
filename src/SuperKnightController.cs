using UnityEngine;

/// <summary>
/// Knight prototype movement: the Horizontal and Vertical axes move it over the ground through its
/// CharacterController, Jump lifts it. DidJump and DidLand go to SuperKnightAnimation by SendMessage.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class SuperKnightController : MonoBehaviour
{
	public float speed = 3.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;

	private float verticalSpeed = 0.0f;
	private Vector3 moveDirection = Vector3.forward;
	private float moveSpeed = 0.0f;
	private bool grounded = false;
	private bool jumping = false;

	void Update()
	{
		Vector3 targetDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		// The heading holds when the axes are released.
		if (targetDirection != Vector3.zero)
			moveDirection = targetDirection.normalized;
		moveSpeed = targetDirection.magnitude * speed;

		if (grounded)
		{
			verticalSpeed = 0.0f;
			if (Input.GetButton("Jump"))
			{
				verticalSpeed = jumpSpeed;
				jumping = true;
				SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			}
		}
		verticalSpeed -= gravity * Time.deltaTime;

		Vector3 movement = (new Vector3(0.0f, verticalSpeed, 0.0f) + moveDirection * moveSpeed) * Time.deltaTime;
		CollisionFlags flags = GetComponent<CharacterController>().Move(movement);
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
		transform.rotation = Quaternion.LookRotation(moveDirection);

		if (grounded && jumping)
		{
			jumping = false;
			SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
		}
	}

	public float GetSpeed()
	{
		return moveSpeed;
	}

	public bool IsJumping()
	{
		return jumping;
	}
}
