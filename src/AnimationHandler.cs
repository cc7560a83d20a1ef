using UnityEngine;

// Base of the character animations: the player object, effects and sounds, and the damage the character takes.
public class AnimationHandler : MonoBehaviour
{
	public CPlayer playerObject = null;

	private Transform m_tSFXRoot = null;		// where effects play: the APControl child, else the character
	private AudioSource[] m_vChannel = null;	// the sound channels 1..n
	private GameObject m_pSoul = null;			// the soul shown while the player's skill is ready

	private Transform SFXRoot
	{
		get
		{
			return m_tSFXRoot ? m_tSFXRoot : transform;
		}
	}

	protected void InitSFX()
	{
		m_tSFXRoot = null;
		foreach (Transform child in GetComponentsInChildren<Transform>())
		{
			if (child.name == "APControl")
			{
				m_tSFXRoot = child;
				break;
			}
		}
	}

	protected void InitSound(int channel_count)
	{
		m_vChannel = new AudioSource[channel_count];
		for (int i = 0; i != channel_count; ++i)
			m_vChannel[i] = gameObject.AddComponent<AudioSource>();
	}

	public void PlayMySFX(string sfx, float time)
	{
		PlayMySFX(sfx, time, false);
	}

	// The effect plays where the character is for time seconds; a following one moves with it.
	public void PlayMySFX(string sfx, float time, bool follow)
	{
		GameObject obj = CreateMySFX(sfx);
		if (!obj)
			return;
		if (follow)
			obj.transform.parent = SFXRoot;
		Destroy(obj, time);
	}

	public void PlayMySFX(string sfx, float time, Vector3 position)
	{
		GameObject obj = CreateMySFX(sfx);
		if (!obj)
			return;
		obj.transform.position = position;
		Destroy(obj, time);
	}

	// The effect prefab SFX/<sfx> placed at the character; null for no name.
	public GameObject CreateMySFX(string sfx)
	{
		if (string.IsNullOrEmpty(sfx))
			return null;
		GameObject obj = (GameObject)Instantiate(Resources.Load("SFX/" + sfx, typeof(GameObject)));
		obj.name = sfx;
		obj.transform.position = SFXRoot.position;
		obj.transform.rotation = transform.rotation;
		return obj;
	}

	public void PlayMySound(string sound)
	{
		PlayMySound(sound, 0);
	}

	// Sound/<sound>, when sound is on: channel 0 plays over whatever sounds, channel n (1..) cuts its last sound.
	public void PlayMySound(string sound, int channel)
	{
		if (string.IsNullOrEmpty(sound) || m_vChannel == null || m_vChannel.Length == 0 || !PlaySound.IsSoundEnabled)
			return;
		AudioClip clip = (AudioClip)Resources.Load("Sound/" + sound, typeof(AudioClip));
		if (channel <= 0)
		{
			m_vChannel[0].PlayOneShot(clip);
			return;
		}
		AudioSource source = m_vChannel[Mathf.Min(channel, m_vChannel.Length) - 1];
		source.clip = clip;
		source.Play();
	}

	protected void SetAnimationState(string anim, int layer, WrapMode wrap_mode, bool enable)
	{
		AnimationState state = animation[anim];
		state.layer = layer;
		state.wrapMode = wrap_mode;
		state.enabled = enable;
	}

	// The soul burns around the player's character while its skill can be cast (the gauge its mode needs is there).
	protected void UpdateSoul()
	{
		CPlayer pc = playerObject;
		bool ready = pc != null
			&& (pc.IsKnightMode ? pc.AngerGauge >= pc.AngerGaugeSuperSkillCost : pc.AngerGauge == pc.AngerGaugeMax);
		if (ready && !m_pSoul)
		{
			m_pSoul = CreateMySFX("soul");
			m_pSoul.transform.parent = SFXRoot;
		}
		else if (!ready && m_pSoul)
		{
			Destroy(m_pSoul);
			m_pSoul = null;
		}
	}

	protected void OnEventHitSound(AnimationEvent evt)
	{
		PlayMySound("effect_hit_01");
	}

	protected void OnEventHitSFX(AnimationEvent evt)
	{
		PlayMySFX("hit_01", 1f);
	}

	// A hit's damage off the character's HP (its player's, when it has one); at 0 the character dies.
	void OnApplyDamage(int damage)
	{
		CCharacterAttr attr = GetComponent<CCharacterAttr>();
		if (attr == null || attr.HP <= 0)
			return;
		int hp = Mathf.Max(0, attr.HP - damage);
		if (playerObject != null)
			playerObject.SetHP(hp);
		else
			attr.m_Attr[GlobeVar.PAR_HP] = hp;
		Debug.Log("[Battle] " + name + " takes " + damage + ", HP " + attr.HP);
		if (attr.HP <= 0)
			SendMessage("OnDead", SendMessageOptions.DontRequireReceiver);
	}
}
