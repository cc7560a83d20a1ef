using UnityEngine;

// The battle: makes the saved player's fighter, routes each new touch to the HUD's buttons and carries out the
// player's actions (attack, skill, mounting, weapon change, items), the combo and the gauges.
public class MainController : MonoBehaviour
{
	public static bool pvp = false;

	public int comboValue = 0;

	// The monsters' AI: [enemies] loads these tables.
	public AITable pAITable = new AITable();
	public AIBehaviorTable pAIBehaviorTable = new AIBehaviorTable();
	public AIStateTable pAIStateTable = new AIStateTable();
	public AISummonTable pAISummonTable = new AISummonTable();

	private const float COMBO_TIME = 3f;	// a combo ends this long after its last hit

	private CMainPlayer m_PC = null;
	private CNPCPlayer m_pFriend = null;	// the companion: [enemies] makes it
	private HUDController m_pHUD = null;
	private PauseController m_pPause = null;
	private float m_fComboTime = 0f;
	private bool m_bDead = false;

	void Awake()
	{
		while (CommonData.ReadyToUse == false)
		{
		}
		MPlayerPrefab.CheckInit();

		m_PC = new GameObject("MainPlayer").AddComponent<CMainPlayer>();
		m_PC.LoadData();
		m_PC.SetEnterFightState();
		m_PC.SwitchSingleMode();
		m_PC.PCModel.tag = "Player";

		// [enemies]: the companion into m_pFriend (CommonData.UseFriend, not in pvp), the PvP enemy from the
		// PvpEnemy_* prefs (pvp), and the monsters of the level MPlayerPrefab "Selected_Level" names.
	}

	void Start()
	{
		GameObject obj = GameObject.Find("Controller");
		if (obj)
			m_pHUD = obj.GetComponent<HUDController>();
		obj = GameObject.Find("PauseController");
		if (obj)
			m_pPause = obj.GetComponent<PauseController>();
		_FollowMainPC();

		// [hud]: the HUD's wave number, silver and reward rate.
	}

	void Update()
	{
		_CheckTouch();

		// Mounted, the knight gauge runs down; empty, the player gets off the horse.
		if (m_PC.IsKnightMode)
		{
			m_PC.AddKnightGauge(-m_PC.KnightGaugeDeclineSpeed * Time.deltaTime);
			if (m_PC.KnightGauge <= 0)
				DoSwitch();
		}

		if (comboValue > 0)
		{
			m_fComboTime += Time.deltaTime;
			if (m_fComboTime > COMBO_TIME)
				comboValue = 0;
		}

		// The HUD hears of a death once (it opens the shop); coming back to life clears it.
		if (m_PC.HP > 0)
		{
			m_bDead = false;
		}
		else if (!m_bDead)
		{
			m_bDead = true;
			if (m_pHUD)
				m_pHUD.PlayerDead();
		}
	}

	// Each touch that begins this frame goes to the HUD button under it. The shop button (8) is the HUD's own
	// GUI button and the stick's area (10) the Joystick's.
	void _CheckTouch()
	{
		if (!m_pHUD)
			return;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase != TouchPhase.Began)
				continue;
			switch (m_pHUD.CheckButton(touch.position.x, Screen.height - touch.position.y))
			{
			case 1: m_pHUD.OnAttackBtnClick(); break;
			case 2: m_pHUD.OnSkillBtnClick(); break;
			case 3: m_pHUD.OnKnightBtnClick(); break;
			case 4: m_pHUD.OnHealthItemBtnClick(); break;
			case 5: m_pHUD.OnSkillItemBtnClick(); break;
			case 6: m_pHUD.OnKnightItemBtnClick(); break;
			case 7: m_pHUD.OnChangeBtnClick(); break;
			}
		}
	}

	// The camera follows the fighter the player drives.
	void _FollowMainPC()
	{
		GameObject obj = GameObject.Find("Main Camera");
		if (obj && obj.GetComponent<SmoothFollow>())
			obj.GetComponent<SmoothFollow>().target = GetMainPC().transform;
	}

	public bool IsPauseInput
	{
		get
		{
			return m_pPause != null && (m_pPause.IsPauseGame || m_pPause.IsPauseInput);
		}
	}

	// The fighter the player drives: the horse when mounted, else the character.
	public GameObject GetMainPC()
	{
		return m_PC.IsKnightMode ? m_PC.KnightModel : m_PC.PCModel;
	}

	public CMainPlayer GetPlayer()
	{
		return m_PC;
	}

	public CNPCPlayer GetFriend()
	{
		return m_pFriend;
	}

	// Hits add to the combo and charge the anger gauge (not the skill's own hits) and, on foot, the knight gauge.
	public void UpdateComboCount(int hit_count, bool skill)
	{
		comboValue += hit_count;
		m_fComboTime = 0f;
		if (!skill)
			m_PC.AddAngreeGauge(hit_count * m_PC.AngerGaugeChargeSpeed);
		if (m_PC.IsSingleMode)
			m_PC.AddKnightGauge(hit_count * m_PC.KnightGaugeChargeSpeed);
	}

	public void DoAttack()
	{
		GetMainPC().GetComponent<SuperCharController>().DoFire();
	}

	// On foot the skill takes a full anger gauge, mounted the super skill's cost; it is paid when the skill starts.
	public void DoSkill()
	{
		float cost = m_PC.IsKnightMode ? m_PC.AngerGaugeSuperSkillCost : m_PC.AngerGaugeMax;
		if (m_PC.AngerGauge < cost)
			return;
		if (GetMainPC().GetComponent<SuperCharController>().DoSkill())
			m_PC.AddAngreeGauge(-cost);
	}

	// Mounts with a full knight gauge (the horse with its skill); mounted, gets off.
	public void DoSwitch()
	{
		if (m_PC.IsKnightMode)
		{
			m_PC.SwitchSingleMode();
		}
		else if (m_PC.KnightGauge >= m_PC.KnightGaugeMax)
		{
			m_PC.SwitchKnightMode();
			m_PC.KnightModel.GetComponent<SuperCharAnimationOnlyHorse>().SetHorseSkill(m_PC.GetKnightSkill());
		}
		else
		{
			return;
		}
		GetMainPC().tag = "Player";
		_FollowMainPC();
		if (m_pHUD)
			m_pHUD.PlayerSwitchMode();
	}

	public void DoChangeWeapon()
	{
		m_PC.ChangeWeapon();
	}

	// Each item spends one of the equipped kind: the health item heals fully, the others fill their gauge.
	public void DoUseHealthItem()
	{
		if (!_UseItem(m_PC.GetEquipHealthItem()))
			return;
		m_PC.AddHP(m_PC.MaxHP);
		GetMainPC().SendMessage("OnSFXHealth", SendMessageOptions.DontRequireReceiver);
	}

	public void DoUseSkillItem()
	{
		if (!_UseItem(m_PC.GetEquipAngryGaugeItem()))
			return;
		m_PC.AddAngreeGauge(m_PC.AngerGaugeMax);
		GetMainPC().SendMessage("OnSFXSkill", SendMessageOptions.DontRequireReceiver);
	}

	public void DoUseKnightItem()
	{
		if (!_UseItem(m_PC.GetEquipKnightGaugeItem()))
			return;
		m_PC.AddKnightGauge(m_PC.KnightGaugeMax);
		GetMainPC().SendMessage("OnSFXKnight", SendMessageOptions.DontRequireReceiver);
	}

	bool _UseItem(int item_id)
	{
		int count = m_PC.GetItemCount(item_id);
		if (count <= 0)
			return false;
		m_PC.m_mapItem[item_id] = count - 1;
		return true;
	}

	// Saves the player and goes back to the main page through the loading page; the next battle is no PvP one
	// unless the PvP page says so again.
	public void ExitGame()
	{
		pvp = false;
		MPlayerPrefab.SetString("NextLoadingPage", "MainPage");
		m_PC.SaveData();
		CommonData.LoadScene("LoadingPage");
	}

	public void SummonMonster(int monster_id, int ai_id, int number, Vector3 position)
	{
		throw new System.NotImplementedException("[enemies]");
	}
}
