using UnityEngine;
using System.Collections.Generic;

// The battle: makes the saved player's fighter, routes each new touch to the HUD's buttons and carries out the
// player's actions (attack, skill, mounting, weapon change, items), the combo and the gauges.
public class MainController : MonoBehaviour
{
	public static bool pvp = false;

	public int comboValue = 0;

	// The monsters' AI tables, loaded in Awake.
	public AITable pAITable = new AITable();
	public AIBehaviorTable pAIBehaviorTable = new AIBehaviorTable();
	public AIStateTable pAIStateTable = new AIStateTable();
	public AISummonTable pAISummonTable = new AISummonTable();

	// The level fought (the Selected_Level pref) and its wave now fought, from 1 (0: none).
	public int m_iLevel = 0;
	public int m_iWave = 0;

	private const int FRIEND_AI = 901;	// the companion's AI
	private Dictionary<int, CMonsterEntry> m_mapMonster = new Dictionary<int, CMonsterEntry>();
	private List<CLevelEntry> m_vLevel = null;	// the level's wave groups
	private Dictionary<CCharacterAttr, CMonsterEntry> m_mapEnemy = new Dictionary<CCharacterAttr, CMonsterEntry>();	// the enemies alive and their monster kind (none for a PvP enemy)

	private const float COMBO_TIME = 3f;	// a combo ends this long after its last hit

	private CMainPlayer m_PC = null;
	private CNPCPlayer m_pFriend = null;	// the companion, when a friend is saved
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

		pAITable.ParseText(_Text("ai"));
		pAIBehaviorTable.ParseText(_Text("ai_behavior"));
		pAIStateTable.ParseText(_Text("ai_state"));
		pAISummonTable.ParseText(_Text("ai_summon"));
		foreach (CMonsterEntry monster in CommonData.ParseRows<CMonsterEntry>(_Text("monster")))
			m_mapMonster[monster.m_iID] = monster;
		m_iLevel = MPlayerPrefab.GetInt("Selected_Level", 0);
		m_vLevel = CommonData.ParseRows<CLevelEntry>(_Text("level")).FindAll(row => row.m_iLevel == m_iLevel);

		// The companion, a saved friend, beside the player (not in PvP); then the level's first wave.
		if (CommonData.UseFriend && !pvp && MPlayerPrefab.HasKey("Friend_Name"))
			m_pFriend = _CreateNPC("Friend_", string.Empty, FRIEND_AI, new Vector3(1f, 0f, -1f));
		_NextWave();
	}

	static string _Text(string name)
	{
		return ((TextAsset)Resources.Load(name, typeof(TextAsset))).text;
	}

	// A companion or PvP enemy from its saved keys (CNPCPlayer.LoadData), walked and fought by its AI.
	CNPCPlayer _CreateNPC(string prefix, string suffix, int ai_id, Vector3 position)
	{
		CNPCPlayer npc = new GameObject(prefix + "Player" + suffix).AddComponent<CNPCPlayer>();
		npc.LoadData(prefix, suffix);
		npc.PCModel.name = prefix + "Model" + suffix;
		npc.PCModel.transform.position = position;
		npc.PCModel.AddComponent<WalkAround>();
		npc.PCModel.AddComponent<NPCAI>().Init(ai_id);
		return npc;
	}

	// The level's next wave: its monsters round the player, its PvP enemies (from the PvpEnemy_*_<slot> prefs) ahead.
	void _NextWave()
	{
		m_iWave++;
		_ShowWave();
		foreach (CLevelEntry row in m_vLevel)
		{
			if (row.m_iWave != m_iWave)
				continue;
			if (row.m_iPvpSlot > 0)
				m_mapEnemy[_CreateNPC("PvpEnemy_", "_" + row.m_iPvpSlot, row.m_iAI, GetMainPC().transform.position + new Vector3(0f, 0f, 3f)).PCModel.GetComponent<CCharacterAttr>()] = null;
			else
				SummonMonster(row.m_iMonsterID, row.m_iAI, row.m_iNumber, Vector3.zero);
		}
		Debug.Log("[Battle] level " + m_iLevel + " wave " + m_iWave + ": " + m_mapEnemy.Count + " enemies");
	}

	// An enemy dead (or gone) is a kill: a monster's silver and EXP, times the server's bonuses for the battle, to the
	// player (silver to the HUD too; a level gained plays the fighter's level_up), into Record_Total_Kill, and
	// Record_PvP_Kill in PvP or Record_Orz_Kill in the Orz arena (level 10002 not continued). The wave's enemies all
	// killed, the next wave comes while the level has one.
	void _CheckWave()
	{
		foreach (CCharacterAttr enemy in new List<CCharacterAttr>(m_mapEnemy.Keys))
		{
			if (enemy && enemy.HP > 0)
				continue;
			CMonsterEntry monster = m_mapEnemy[enemy];
			int silver = monster == null ? 0 : Mathf.RoundToInt(monster.m_iSilver * _SilverBonus());
			int exp = monster == null ? 0 : Mathf.RoundToInt(monster.m_iExp * _ExpBonus());
			m_mapEnemy.Remove(enemy);
			_AddRecord("Record_Total_Kill");
			if (pvp)
				_AddRecord("Record_PvP_Kill");
			else if (m_iLevel == 10002 && MPlayerPrefab.GetInt("Selected_Continue", 0) == 0)
				_AddRecord("Record_Orz_Kill");
			Debug.Log("[Battle] " + enemy.name + " killed, silver " + silver + ", EXP " + exp);
			m_PC.AddGameMoney(silver);
			if (m_pHUD)
				m_pHUD.AddSilver(silver);
			if (m_PC.AddExp(exp))
			{
				Debug.Log("[Battle] level up to " + m_PC.LV);
				GetMainPC().SendMessage("OnSFXLevelUp", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (m_mapEnemy.Count == 0 && m_vLevel.Exists(row => row.m_iWave == m_iWave + 1))
			_NextWave();
	}

	static void _AddRecord(string key)
	{
		MPlayerPrefab.SetInt(key, MPlayerPrefab.GetInt(key, 0) + 1);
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

		// The HUD: the wave, no silver yet, and the silver bonus of the game server's event for this battle (again
		// when ServerActionChecker's answer comes).
		_ShowWave();
		if (m_pHUD)
		{
			m_pHUD.SetReward(0, _SilverBonus());
			ServerActionChecker.Instance.fnCallback = delegate(bool active)
			{
				if (m_pHUD)
					m_pHUD.SetRewardRate(_SilverBonus() * 100 - 100);
			};
		}
	}

	// The HUD's wave label: the onslaught (in PvP the opponent's, else the story's saved one), the wave fought and the
	// arena star.
	void _ShowWave()
	{
		if (m_pHUD)
			m_pHUD.SetWaveNumber(pvp ? PvpPage.targetOnslaught : MPlayerPrefab.GetInt("Level_1_Onslaught", 1), m_iWave, !pvp && m_iLevel >= 10002);
	}

	// The silver and EXP multipliers of the server's event for the battle's kind (1 without one).
	float _SilverBonus()
	{
		ServerActionChecker checker = ServerActionChecker.Instance;
		return _Bonus(new[] { checker.Use_Pvp_Silver_Bonus, checker.Use_Arena02_Silver_Bonus, checker.Use_Arena_Silver_Bonus, checker.Use_Camelot_Silver_Bonus },
			new[] { checker.Pvp_Silver_Bonus, checker.Arena02_Silver_Bonus, checker.Arena_Silver_Bonus, checker.Camelot_Silver_Bonus });
	}

	float _ExpBonus()
	{
		ServerActionChecker checker = ServerActionChecker.Instance;
		return _Bonus(new[] { checker.Use_Pvp_Exp_Bonus, checker.Use_Arena02_Exp_Bonus, checker.Use_Arena_Exp_Bonus, checker.Use_Camelot_Exp_Bonus },
			new[] { checker.Pvp_Exp_Bonus, checker.Arena02_Exp_Bonus, checker.Arena_Exp_Bonus, checker.Camelot_Exp_Bonus });
	}

	// The battle kind's multiplier of use / bonus, each given for PvP, the second arena (level 10002, Arena02), the
	// other arenas and the story (Camelot).
	float _Bonus(bool[] use, float[] bonus)
	{
		int kind = pvp ? 0 : m_iLevel == 10002 ? 1 : m_iLevel > 10002 ? 2 : 3;
		return use[kind] ? bonus[kind] : 1f;
	}

	void Update()
	{
		_CheckTouch();
		_CheckWave();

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

	// Each touch that begins this frame goes to the HUD button under it. The item buttons (4-6) and the shop button (8)
	// are the HUD's own GUI buttons and the stick's area (10) the Joystick's.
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
		foreach (CCharacterAttr enemy in m_mapEnemy.Keys)
			enemy.SendMessage("RelockTarget", SendMessageOptions.DontRequireReceiver);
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

	// number monsters of the monster table's kind, each started with the AI: within 1 of position, or on a ring 3 round
	// the player when it is zero.
	public void SummonMonster(int monster_id, int ai_id, int number, Vector3 position)
	{
		CMonsterEntry monster = m_mapMonster[monster_id];
		for (int i = 0; i != number; ++i)
		{
			GameObject obj = (GameObject)Instantiate(Resources.Load(monster.m_sPrefab, typeof(GameObject)));
			if (position == Vector3.zero)
				obj.transform.position = GetMainPC().transform.position + Quaternion.Euler(0f, 360f * i / number, 0f) * new Vector3(0f, 0f, 3f);
			else
				obj.transform.position = position + new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			CCharacterAttr attr = obj.GetComponent<CCharacterAttr>();
			attr.m_Attr = new int[GlobeVar.ROLE_TOTAL_PROPERTY_NUM];
			monster.m_Attr.CopyTo(attr.m_Attr, 0);
			attr.m_fMonsterMoveScale = monster.m_fMoveScale;
			attr.m_fMonsterAttackRangeScale = monster.m_fAttackRangeScale;
			NPCAI ai = obj.GetComponent<NPCAI>();
			if (ai)
				ai.Init(ai_id);
			m_mapEnemy[attr] = monster;
		}
	}
}
