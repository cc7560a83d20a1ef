using UnityEngine;

// A camera showing a player's model in an area of the screen, or (the effect viewer) the shop
// effect of the weapon in hand. The camera renders only while this component is enabled.
public class MPlayerViewer : MonoBehaviour
{
	public Rect m_rArea = new Rect(0, 0, 512, 768);		// the screen area, 1024x768 layout, bottom-left origin
	public Vector3 m_vOffset = new Vector3(0, 1.5f, 6);	// the camera's place from the model, in the model's frame
	public float m_fLookHeight = 1f;					// the point looked at, above the model's feet

	public Material m_SFXMaterial = null;

	private CPlayer m_pPlayer = null;

	public Rect AreaRect
	{
		get
		{
			return m_rArea;
		}
	}

	public void SetPlayer(CPlayer player)
	{
		m_pPlayer = player;
		_Follow();
	}

	// The effect's material, by the item table's shop effect (its Resources path).
	public void SetSFXMaterial(string sfx_name)
	{
		m_SFXMaterial = (Material)Resources.Load(sfx_name, typeof(Material));
	}

	void OnEnable()
	{
		if (GetComponent<Camera>())
			GetComponent<Camera>().enabled = true;
	}

	void OnDisable()
	{
		if (GetComponent<Camera>())
			GetComponent<Camera>().enabled = false;
	}

	void LateUpdate()
	{
		_Follow();
	}

	// Keeps the camera in front of the model (the horse in knight mode), looking at it.
	private void _Follow()
	{
		if (m_pPlayer == null || !m_pPlayer.ReadyUse)
			return;
		Transform model = m_pPlayer.IsKnightMode ? m_pPlayer.KnightModel.transform : m_pPlayer.PCModel.transform;
		Vector3 target = model.position + Vector3.up * m_fLookHeight;
		transform.position = model.position + model.rotation * m_vOffset;
		transform.rotation = Quaternion.LookRotation(target - transform.position);
	}
}
