/*
 * Builds and drives a player character made from equipped items, in a single mode with one avatar
 * or a knight mode where the avatar rides a horse. _LoadPart loads each slot's prefab from
 * Resources, keeps its mesh, material and bone-name lists in m_vParts, and destroys the prefab
 * instance. _CombineCharacterModel and _CombinHorseModel then merge those meshes into a
 * SkinnedMeshRenderer on an animated avatar. The mode switches rebuild the avatars and call
 * _CalculateAttr, which refills m_Attr. The same m_Attr array is then handed to the avatar's or
 * horse's CCharacterAttr. Gauges are kept as floats, and a truncated int copy of each is kept in
 * m_Attr for the getters.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPlayer : MonoBehaviour 
{
	/// <summary>
	/// Recreated by _CreateCharacterModel on every mode switch; in knight mode it becomes a child
	/// of the horse's spine bone, so moving the horse moves it.
	/// </summary>
	GameObject m_pCharacter = null;				// 角色模型
	GameObject m_pHorse = null;					// 馬模型

	/// <summary>
	/// One entry per equipment slot, the last two being the main and sub weapon. m_iItemID in each
	/// entry is the cache key that lets _LoadPart skip a reload when the same item is asked for
	/// again.
	/// </summary>
	SPart[] m_vParts = new SPart[GlobeVar.EQUIP_PART_NUM];			// 角色部位
	
	/// <summary>
	/// Compared against GlobeVar.PC_MODE values; ReadyUse treats 0 as not yet built.
	/// </summary>
	protected int m_iMode = 0;					// 戰鬥模式 0:無 1:一般  2:騎士
	protected bool m_bFighting = false;			// 戰鬥狀態
		

		
	/// <summary>
	/// Indexed by GlobeVar.PAR_ constants. Entries from PAR_ALL_PROPERTY_NUM upward are zeroed and
	/// rebuilt by _CalculateAttr, while lower entries such as level and current HP survive it.
	/// Because the array itself is assigned to CCharacterAttr, writes here are seen there too.
	/// </summary>
	public int[] m_Attr = new int[GlobeVar.ROLE_TOTAL_PROPERTY_NUM];			// 角色屬性
			
	public long m_lExp = 0;						// 目前經驗質
	
	
	/// <summary>
	/// Slot-indexed item IDs; index EQUIP_PART_NUM holds the horse item. _EquipWeapon tests
	/// EQUIP_PART_ITEM_TYPE_WEAPON_1 and then loads slot EQUIP_PART_NUM-2, so the two indexes must
	/// name the same main-weapon slot.
	/// </summary>
	public int[] m_iEquipID = new int[8];		// 裝備道具ID
	/// <summary>
	/// Holds an item ID, not a slot; main or sub is decided by comparing it with the weapon entries
	/// of m_iEquipID.
	/// </summary>
	public int m_iCurrentWeapon = 0;			// 目前武器
	
	
	/// <summary>
	/// The float keeps fractional charge between calls; AddAngreeGauge writes the truncated int
	/// into m_Attr[PAR_INIT_ANGRY].
	/// </summary>
	protected float m_fAngreGauge = 0;			// 目前憤怒條
	protected float m_fAngreGaugeChargeSpeed = 1; // 憤怒條加速度
	protected float m_fAngreGaugeSuperSkillCost = 10;	// 奧義技能消耗量
	
	/// <summary>
	/// Same float-plus-int scheme as the anger gauge, mirrored into m_Attr[PAR_INIT_KNIGHT].
	/// </summary>
	protected float m_fKnightGauge = 0;			// 目前騎士槽
	protected float m_fKnightGaugeChargeSpeed = 1;	// 騎士槽加速度
	protected float m_fKnightGaugeDeclineSpeed = 1;	// 騎士槽衰減速度
	
	
	/// <summary>
	/// _CheckSuitMode only ever sets this to true; only ReLoadAvatar turns it off again.
	/// </summary>
	private bool bSuitMode = false;				// 是否開啟套裝模式
	
	/// <summary>
	/// Each unit's DoEffect runs inside _CalculateAttr, after all flat bonuses and before the
	/// percentage multipliers.
	/// </summary>
	protected List<InfluenceUnit> m_vInfluenceManager = new List<InfluenceUnit>();	//被動技能管理器
	
	/// <summary>
	/// Added to six fixed attribute slots in _CalculateAttr; this class never writes to it.
	/// </summary>
	protected int[] m_FriendBonus = new int[6];						// 好友技能和該角色技能共鳴後get到的加成
	
	
	/// <summary>
	/// Mode 1 needs only the avatar; any other nonzero mode needs both the avatar and the horse.
	/// </summary>
	public bool ReadyUse	// 角色是否己經可以使用
	{
		get
		{
			if (m_iMode == 0)
				return false;
			else if (m_iMode == 1)
			{
				if (m_pCharacter) return true;
			}
			else 
			{
				if (m_pCharacter && m_pHorse) return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Empties the part lists but leaves each m_iItemID in place, so _LoadPart still returns early
	/// for those slots when given the same IDs.
	/// </summary>
	protected void Release() // 刪掉資料
	{		
		m_vInfluenceManager.Clear();
		
		for (int i = 0; i != m_vParts.Length; ++i)
		{
			// Slots that were never loaded still have null lists and are skipped.
			if (m_vParts[i].m_vCombineInstances == null) continue;
			
			m_vParts[i].m_vCombineInstances.Clear();
			m_vParts[i].m_vMaterials.Clear();		
			m_vParts[i].m_vBones.Clear();	
		}		
	}
		
	protected bool _IsSuitMode() // 是否為套裝模式
	{
		return bSuitMode;
	}	
	
	protected void _EnableSuitMode(bool b) // 設定套裝模式開關
	{
		bSuitMode = b;
	}	
	
	/// <summary>
	/// Inclusive range: 30901 and 30999 count as suit items, 31000 does not.
	/// </summary>
	protected bool _IsSuitItem(int iItemID) // 是否為套裝衣服
	{
		if ( iItemID >= 30901 && iItemID <= 30999 )
			return true;
		return false;
	}
	
	/// <summary>
	/// Scans only the non-weapon slots and stops at the first suit item. It never clears the flag,
	/// so once set it stays on until ReLoadAvatar resets it.
	/// </summary>
	protected void _CheckSuitMode() // 檢查現有道具是否為套裝
	{
		for (int i = 0; i != GlobeVar.EQUIP_PART_NUM-2; ++i) // 後兩格為武器
		{
			if (_IsSuitItem(m_vParts[i].m_iItemID))
			{
				_EnableSuitMode(true);
				break;
			}
		}
	}
			
	/// <summary>
	/// Works out the Resources paths for one slot from the item's model name. For slots 0–3 the
	/// folder is the name's first nine characters: a name "ABCDEFGHIJ" gives
	/// "PC/ABCDEFGHI/ABCDEFGHIJ". A name shorter than nine characters makes Substring throw.
	/// </summary>
	protected void _LoadPart(int index, int item_id) // 根據傳入道具ID載入模型
	{				
		// Repeated requests for the cached item do nothing. Otherwise item_id must be a key of the
		// item table, or the indexer below throws.
		if (m_vParts[index].m_iItemID == item_id) return;
		
		string part_path = string.Empty;
		string material_path = string.Empty;
		string name = CommonData.m_pItemTable.m_mapEntry[item_id].m_sModelName;
		switch(index)
		{
		case 0:				// 基本裝、臉、身體、髮型
		case 1:				
		case 2:
		case 3:		
			part_path = "PC/" + name.Substring(0, 9) + "/" + name;
			material_path = "PC/" + name.Substring(0, 9) + "/Materials/" + name;
			break;
		case 4:				// 披風
			
			part_path = "PC/back/" + name;
			material_path = "PC/back/Materials/" + name;
			break;
		case 5:				// 武器
		case 6:
			
			// The weapon folder depends on m_iPartID: WEAPON_TYPE_1 goes to sword, WEAPON_TYPE_2
			// to spear, and any other value to lance.
			if ( CommonData.m_pItemTable.m_mapEntry[item_id].m_iPartID == GlobeVar.WEAPON_TYPE_1 ) // 劍
				part_path = "PC/weapon/sword/";
			else if ( CommonData.m_pItemTable.m_mapEntry[item_id].m_iPartID == GlobeVar.WEAPON_TYPE_2 ) // 大刀
				part_path = "PC/weapon/spear/";
			else // 長槍
				part_path = "PC/weapon/lance/";
			
			// The material path is built before the name is appended, so both paths share the
			// weapon folder.
			material_path = part_path + "Materials/" + name;
			part_path += name;
			break;
		}
		
		_LoadPart( index, item_id, part_path, material_path);		
	}		
	
	/// <summary>
	/// Instantiates the prefab only long enough to read its SkinnedMeshRenderers. Bones are stored
	/// by name rather than as Transforms because this instance is destroyed at the end.
	/// _CombineCharacterModel later resolves the names against the avatar's own hierarchy.
	/// </summary>
	private void _LoadPart(int index, int item_id, string part_path, string material_path) // 載入模型
	{
		// 讀取裝備
		GameObject pPart;
		pPart = (GameObject)Instantiate( (GameObject)Resources.Load(part_path) );
		
		// The ID is recorded before the lists are refilled, so the cache check in the public
		// overload sees it even if no renderer yields data.
		m_vParts[index].m_iItemID = item_id;
		
		//清掉以前的資料
		if (m_vParts[index].m_vCombineInstances == null)
			m_vParts[index].m_vCombineInstances = new List<CombineInstance>();
		else 
			m_vParts[index].m_vCombineInstances.Clear();	
		
		if (m_vParts[index].m_vMaterials == null)
			m_vParts[index].m_vMaterials = new List<Material>();
		else
			m_vParts[index].m_vMaterials.Clear();
		
		if (m_vParts[index].m_vBones == null)
			m_vParts[index].m_vBones = new List<string>();		
		else
			m_vParts[index].m_vBones.Clear();
		
		// 塞入資料
		foreach(SkinnedMeshRenderer mesh_render in pPart.GetComponentsInChildren<SkinnedMeshRenderer>(true))
		{
			// Every renderer gets the same single material. A renderer whose material fails to
			// load contributes no mesh, material or bones.
			Material material = (Material) Resources.Load(material_path, typeof(Material));
			if (!material) continue;
			
			mesh_render.material = material;
			m_vParts[index].m_vMaterials.AddRange(mesh_render.materials);
			
			// One CombineInstance per submesh. Its transform is left unset because CombineMeshes
			// is called later with useMatrices false.
			for (int j = 0; j < mesh_render.sharedMesh.subMeshCount; j++) 
			{
				CombineInstance ci = new CombineInstance();
				ci.mesh = mesh_render.sharedMesh;
				ci.subMeshIndex = j;
				
				m_vParts[index].m_vCombineInstances.Add(ci);	
			}	
			
			// 骨架
			foreach (Transform bone_trans in mesh_render.bones)
				m_vParts[index].m_vBones.Add( bone_trans.name );
		}		
		
		// Destroy is deferred to the end of the frame; the lists keep only shared mesh references,
		// names and materials.
		Destroy ( pPart );
	}		

	/// <summary>
	/// Picks the avatar prefab by mode and by m_bFighting, so SetEnterFightState only affects
	/// models created after it. m_iMode must already be set to single or knight before this runs.
	/// </summary>
	private void _CreateCharacterModel() // 非騎士下製作人像Avatar
	{
		Destroy(m_pCharacter);
		
		// create new character
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_SINGLE) 
		{
			if ( m_bFighting )
				m_pCharacter = (GameObject)Instantiate( (GameObject)Resources.Load("PC/Base/PC/char_move_avatar") );
			else
				m_pCharacter = (GameObject)Instantiate( (GameObject)Resources.Load("PC/Base/PCShop/char_move_avatar_shop") );			
		}
		else if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
		{
			if ( m_bFighting )
				m_pCharacter = (GameObject)Instantiate( (GameObject)Resources.Load("PC/Base/PC/char_move_mixed_driver_avatar") );	
			else
				m_pCharacter = (GameObject)Instantiate( (GameObject)Resources.Load("PC/Base/PCShop/char_move_mixed_driver_avatar_shop") );
		}
		
		// The prefab gets a fresh SkinnedMeshRenderer to receive the combined mesh. Its
		// AnimationHandler is pointed back at this player.
		m_pCharacter.AddComponent<SkinnedMeshRenderer>();	
		((m_pCharacter.GetComponent(typeof(AnimationHandler)) as AnimationHandler)).playerObject = this;
		
		_CombineCharacterModel();
	}
	
	/// <summary>
	/// Merges the cached non-weapon parts plus one weapon into the avatar's renderer. Parts must
	/// have been loaded by _LoadPart first, or their lists are empty.
	/// </summary>
	protected void _CombineCharacterModel()
	{
		List<CombineInstance> pCombineInstances = new List<CombineInstance>();
		List<Material> materials = new List<Material>();
		List<Transform> bones = new List<Transform>();			
		
		SkinnedMeshRenderer smr = m_pCharacter.GetComponent<SkinnedMeshRenderer>();
		// Includes the root transform; bone names are matched against this whole array.
		Transform[] animObjectTransforms = m_pCharacter.GetComponentsInChildren<Transform>();
		
		// Must run before the loop, because suit mode decides which slots are skipped.
		_CheckSuitMode();
		for ( int i = 0; i != GlobeVar.EQUIP_PART_NUM - 2; ++i ) // but exclude weapons
		{
			// In suit mode only slot 1 of the non-weapon slots is kept, and the weapon is still
			// added below.
			if ( _IsSuitMode() && i != 1 ) // suit
			{
				continue;
			}		
			
			// 用骨架重構Mesh
			materials.AddRange(m_vParts[i].m_vMaterials);
			pCombineInstances.AddRange(m_vParts[i].m_vCombineInstances);
			// Each stored bone name takes the first transform with that name. Names with no match
			// add nothing, so the bones array can come out shorter than the stored list.
			foreach ( string bone in m_vParts[i].m_vBones )
			{
				foreach (var go in animObjectTransforms)   
				{  
					if (go.name == bone)
					{
						bones.Add(go);
						break;
					}
				}
			}
		}
		
		// 裝上武器
		int weapon_slot = GlobeVar.EQUIP_PART_NUM-2;
		
		// Uses the sub slot only when the held weapon equals the sub weapon's ID. If both slots
		// hold the same ID, the sub slot wins.
		if ( m_iCurrentWeapon == m_iEquipID[GlobeVar.EQUIP_PART_NUM-1] ) // sub weapon
			weapon_slot = GlobeVar.EQUIP_PART_NUM-1;
		
		materials.AddRange(m_vParts[weapon_slot].m_vMaterials);
		pCombineInstances.AddRange(m_vParts[weapon_slot].m_vCombineInstances);
		foreach ( string bone in m_vParts[weapon_slot].m_vBones )
		{
			foreach (var go in animObjectTransforms)   
			{  
				if (go.name == bone)
				{
					bones.Add(go);
					break;
				}
			}
		}			
		
		// 整合人物模型
		if (smr.sharedMesh == null) 
			smr.sharedMesh = new Mesh();	
		
		// With mergeSubMeshes false, each CombineInstance becomes its own submesh in list order.
		// The materials array is matched to submeshes by index, so both lists must be appended in
		// the same part order. The existing mesh is reused rather than replaced.
		smr.sharedMesh.CombineMeshes(pCombineInstances.ToArray(), false, false);		
		smr.bones = bones.ToArray();
		smr.materials = materials.ToArray();
	}
		
	private void _CreateHorseModel()
	{
		// The horse prefab also depends on m_bFighting, and the horse item is read from
		// m_iEquipID[EQUIP_PART_NUM].
		Destroy(m_pHorse);
		if ( m_bFighting )
			m_pHorse = (GameObject)Instantiate( (GameObject)Resources.Load("PC/Base/PC/char_move_mixed_avatar") );
		else
			m_pHorse = (GameObject)Instantiate( (GameObject)Resources.Load("PC/Base/PCShop/char_move_mixed_avatar_shop") );
		m_pHorse.AddComponent<SkinnedMeshRenderer>();	
		((m_pHorse.GetComponent(typeof(AnimationHandler)) as AnimationHandler)).playerObject = this;

		_CombinHorseModel(m_iEquipID[GlobeVar.EQUIP_PART_NUM]);
	}	
	
	/// <summary>
	/// Unlike the avatar parts, the horse is not cached in m_vParts, so every call loads and
	/// instantiates the prefab again. Bones are resolved straight from the temporary instance's
	/// transforms by name.
	/// </summary>
	protected void _CombinHorseModel(int item_id)
	{		
		string part_name = CommonData.m_pItemTable.m_mapEntry[item_id].m_sModelName;
		string part_path = "PC/Vehicle/" + part_name;
		string material_path = "PC/Vehicle/Materials/" + part_name;			
		
		// 讀取裝備
		GameObject pPart = (GameObject)Instantiate( (GameObject)Resources.Load(part_path) );

		List<CombineInstance> pCombineInstances = new List<CombineInstance>();
		List<Material> materials = new List<Material>();
		List<Transform> bones = new List<Transform>();			
		
		SkinnedMeshRenderer smr = m_pHorse.GetComponent<SkinnedMeshRenderer>();
		Transform[] animObjectTransforms = m_pHorse.GetComponentsInChildren<Transform>();
		
		// 塞入資料
		foreach(SkinnedMeshRenderer mesh_render in pPart.GetComponentsInChildren<SkinnedMeshRenderer>(true))
		{
			// As in _LoadPart, renderers whose material fails to load are skipped.
			Material material = (Material) Resources.Load(material_path, typeof(Material));
			if (!material) continue;
			
			mesh_render.material = material;
			materials.AddRange(mesh_render.materials);
			
			for (int j = 0; j < mesh_render.sharedMesh.subMeshCount; j++) 
			{
				CombineInstance ci = new CombineInstance();
				ci.mesh = mesh_render.sharedMesh;
				ci.subMeshIndex = j;
				
				pCombineInstances.Add(ci);	
			}	
			
			// 骨架
			foreach (Transform bone_trans in mesh_render.bones)
			{
				foreach (var go in animObjectTransforms)   
				{  
					if (go.name == bone_trans.name)
					{
						bones.Add(go);
						break;
					}
				}
			}
			
		}	
		
		// Destroyed only after the bone names have been read from its transforms.
		Destroy ( pPart );
		
		// 整合人物模型
		if (smr.sharedMesh == null) 
			smr.sharedMesh = new Mesh();	
		
		smr.sharedMesh.CombineMeshes(pCombineInstances.ToArray(), false, false);		
		smr.bones = bones.ToArray();
		smr.materials = materials.ToArray();
	}

	/// <summary>
	/// Rebuilds m_Attr in a fixed order: level base, per-stat bonus levels, armour slots, the
	/// weapon in hand, the horse (knight mode only), friend bonuses, passive effects, and finally
	/// the percentage revisions and gauge speeds. The current level must be a key of the
	/// player-level table.
	/// </summary>
	protected void _CalculateAttr( ) // 重新計算玩家屬性
	{
		int player_level = m_Attr[GlobeVar.PAR_LV];
		
		CPlayerLevelEntry pPlayerLv = CommonData.m_pPlayerLevelTable.m_mapEntry[player_level];
		
		// 清空附加屬性
		for ( int i = GlobeVar.PAR_ALL_PROPERTY_NUM; i != GlobeVar.ROLE_TOTAL_PROPERTY_NUM; ++i)
			m_Attr[i] = 0;
		
		// 來自等級
		m_Attr[GlobeVar.PAR_MAX_HP] = pPlayerLv.m_iMaxHP;
		// Only MAX_HP and ATK are assigned outright; every stat below is only added to.
		m_Attr[GlobeVar.PAR_ATK] = pPlayerLv.m_iAtk;
		
		
		// 來自攻撃力之數據
		int attk_lv = m_Attr[GlobeVar.PAR_EXT_BONUS_ATK_LV];
		
		// A bonus level of zero or less means no bonus; a positive level must exist in the
		// attribute-level table.
		if ( attk_lv > 0 ) // 有數據
		{
			int attk_bonus = CommonData.m_pPlayerAttrLevelTable.m_mapEntry[attk_lv].m_iAtk;		
			
			m_Attr[GlobeVar.PAR_ATK] += attk_bonus;
		}  
		
		// 來自HP之數據
		int hp_lv = m_Attr[GlobeVar.PAR_EXT_BONUS_MAX_HP_LV];
		
		if ( hp_lv > 0 ) // 有數據
		{
			int hp_bonus = CommonData.m_pPlayerAttrLevelTable.m_mapEntry[hp_lv].m_iMaxHP;		
			
			m_Attr[GlobeVar.PAR_MAX_HP] += hp_bonus;
		}      
		
		// 來自貫穿之數據
		int pen_lv = m_Attr[GlobeVar.PAR_EXT_BONUS_PENETRATE_LV];
		
		if ( pen_lv > 0 ) // 有數據
		{
			int pen_bonus = CommonData.m_pPlayerAttrLevelTable.m_mapEntry[pen_lv].m_iPenetrate;		
			
			m_Attr[GlobeVar.PAR_PENETRATE] += pen_bonus;
		}  
		
		// 來自護甲之數據
		int armor_lv = m_Attr[GlobeVar.PAR_EXT_BONUS_ARMOR_LV];

		if ( armor_lv > 0 ) // 有數據
		{
			int armor_bonus = CommonData.m_pPlayerAttrLevelTable.m_mapEntry[armor_lv].m_iArmor;		
			
			m_Attr[GlobeVar.PAR_ARMOR] += armor_bonus;
		}  
		
		
		// 來自裝備(除了武器及騎士套)
		for (int i = 0; i != GlobeVar.EQUIP_PART_NUM - 2; ++i) // 後兩格為武器
		{
			if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(m_iEquipID[i]))
			{
				ItemTableEntry pItem = CommonData.m_pItemTable.m_mapEntry[m_iEquipID[i]];
				                        
				m_Attr[GlobeVar.PAR_MAX_HP] += pItem.m_iMaxHP;
				m_Attr[GlobeVar.PAR_ATK] += pItem.m_iAtk;
				m_Attr[GlobeVar.PAR_DEF] += pItem.m_iDef;
				m_Attr[GlobeVar.PAR_PENETRATE] += pItem.m_iPenetrate;
				m_Attr[GlobeVar.PAR_ARMOR] += pItem.m_iArmor;
				m_Attr[GlobeVar.PAR_MOVE_SPEED] += pItem.m_iMoveSpeed;
				m_Attr[GlobeVar.PAR_ATK_SPEED] += pItem.m_iAtkSpeed;
				m_Attr[GlobeVar.PAR_CHARGE_ANGRY] += pItem.m_iAngryCharge;
				m_Attr[GlobeVar.PAR_CHARGE_KNIGHT] += pItem.m_iKnightCharge;
			}
		}   
		
		// 來自目前手上武器
		if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(m_iCurrentWeapon))
		{
			ItemTableEntry pItem = CommonData.m_pItemTable.m_mapEntry[m_iCurrentWeapon];
			
			m_Attr[GlobeVar.PAR_MAX_HP] += pItem.m_iMaxHP;
			m_Attr[GlobeVar.PAR_ATK] += pItem.m_iAtk;
			m_Attr[GlobeVar.PAR_DEF] += pItem.m_iDef;
			m_Attr[GlobeVar.PAR_PENETRATE] += pItem.m_iPenetrate;
			m_Attr[GlobeVar.PAR_ARMOR] += pItem.m_iArmor;
			m_Attr[GlobeVar.PAR_MOVE_SPEED] += pItem.m_iMoveSpeed;
			m_Attr[GlobeVar.PAR_ATK_SPEED] += pItem.m_iAtkSpeed;
			m_Attr[GlobeVar.PAR_CHARGE_ANGRY] += pItem.m_iAngryCharge;
			m_Attr[GlobeVar.PAR_CHARGE_KNIGHT] += pItem.m_iKnightCharge;
		}      
		
		// 來自騎士套
		if ( IsKnightMode && 
			CommonData.m_pItemTable.m_mapEntry.ContainsKey(m_iEquipID[GlobeVar.EQUIP_PART_NUM]))
		{
			ItemTableEntry pItem = CommonData.m_pItemTable.m_mapEntry[m_iEquipID[GlobeVar.EQUIP_PART_NUM]];
			
			m_Attr[GlobeVar.PAR_MAX_HP] += pItem.m_iMaxHP;
			m_Attr[GlobeVar.PAR_ATK] += pItem.m_iAtk;
			m_Attr[GlobeVar.PAR_DEF] += pItem.m_iDef;
			m_Attr[GlobeVar.PAR_PENETRATE] += pItem.m_iPenetrate;
			m_Attr[GlobeVar.PAR_ARMOR] += pItem.m_iArmor;
			m_Attr[GlobeVar.PAR_MOVE_SPEED] += pItem.m_iMoveSpeed;
			m_Attr[GlobeVar.PAR_ATK_SPEED] += pItem.m_iAtkSpeed;	
			m_Attr[GlobeVar.PAR_CHARGE_ANGRY] += pItem.m_iAngryCharge;
			m_Attr[GlobeVar.PAR_CHARGE_KNIGHT] += pItem.m_iKnightCharge;
		}    
		
		// 來自友情點系統
		m_Attr[17]                           += m_FriendBonus[0];
		m_Attr[GlobeVar.PAR_DEF]             += m_FriendBonus[1];
		m_Attr[23]                           += m_FriendBonus[2];
		m_Attr[26]                           += m_FriendBonus[3];
		m_Attr[GlobeVar.PAR_CHARGE_ANGRY]    += m_FriendBonus[4];
		m_Attr[GlobeVar.PAR_CHARGE_KNIGHT]   += m_FriendBonus[5];
		
		// 來自被動技能
		foreach (InfluenceUnit inf in m_vInfluenceManager)
			inf.DoEffect();
		
		
		// 計算修正
		float multiplier;
		
		// The revision is in units of 1/10000. PAR_REVISE_HP 500 gives a multiplier of 1.05,
		// turning 2000 max HP into 2100 after rounding.
		multiplier = 1 + m_Attr[GlobeVar.PAR_REVISE_HP]*0.0001f;
		m_Attr[GlobeVar.PAR_MAX_HP] = Mathf.RoundToInt(multiplier*m_Attr[GlobeVar.PAR_MAX_HP]);		
		
		// Same scale: a charge value of 2000 makes the charge speed 1.2 times Params[2] of misc
		// entry 10000.
		multiplier = 1 + m_Attr[GlobeVar.PAR_CHARGE_ANGRY]*0.0001f;
		m_fAngreGaugeChargeSpeed = multiplier*CommonData.m_pMiscTable.m_mapEntry[10000].m_Params[2];
		
		// Reloads the float gauge from the stored int, so any fraction accumulated earlier is
		// dropped on each recalculation.
		m_fAngreGauge = m_Attr[GlobeVar.PAR_INIT_ANGRY];
		
		multiplier = 1 + m_Attr[GlobeVar.PAR_CHARGE_KNIGHT]*0.0001f;
		m_fKnightGaugeChargeSpeed	= multiplier*CommonData.m_pMiscTable.m_mapEntry[10001].m_Params[2];

		// The decline speed and the super-skill cost have no multiplier and come straight from
		// misc entry 10001.
		m_fKnightGaugeDeclineSpeed = CommonData.m_pMiscTable.m_mapEntry[10001].m_Params[3];
		
		m_fAngreGaugeSuperSkillCost	= CommonData.m_pMiscTable.m_mapEntry[10001].m_Params[4];

		m_fKnightGauge = m_Attr[GlobeVar.PAR_INIT_KNIGHT];
	}
	
	/// <summary>
	/// HP is copied from MAX_HP as it is now, so this should follow a _CalculateAttr. The gauge
	/// floats stay as they are until the next recalculation or Set/Add call.
	/// </summary>
	public void SetEnterFightState() // 表示玩家己進入戰鬥狀態
	{
		m_bFighting = true;
		
		// 恢復血量
		m_Attr[GlobeVar.PAR_HP] = m_Attr[GlobeVar.PAR_MAX_HP];
		m_Attr[GlobeVar.PAR_INIT_ANGRY] = 0;
		m_Attr[GlobeVar.PAR_INIT_KNIGHT] = 0;
	}
	
	/// <summary>
	/// Switching to single from none loads every slot first; coming from knight mode, the parts are
	/// already cached.
	/// </summary>
	public void SwitchSingleMode() // 一般模式
	{
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_SINGLE) return;
		
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_NONE) 
		{
			for (int i=0; i!= GlobeVar.EQUIP_PART_NUM; i++)
			{
				_LoadPart(i, m_iEquipID[i]);	
			}
		}
		
		Vector3 pos = new Vector3();
		Vector3 rot = new Vector3();
		// Keeps the horse's place and facing when dismounting; coming from mode none, the avatar
		// starts at the origin.
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
		{
			pos = m_pHorse.transform.position;					
			rot = m_pHorse.transform.eulerAngles;
		}
		else
		{
			pos = Vector3.zero;
			rot = Vector3.zero;
		}
		
		// The mode must change before the model is built, the effects are bound and attributes are
		// calculated, because each of them checks m_iMode.
		m_iMode = (int)GlobeVar.PC_MODE.PC_MODE_SINGLE;
		
		// The old avatar, which was a child of the horse, is destroyed inside
		// _CreateCharacterModel before the horse itself is destroyed.
		_CreateCharacterModel();
		
		Destroy(m_pHorse);

		
		_BindDragSFX(m_iCurrentWeapon);
		
		m_pCharacter.transform.position = pos;
		m_pCharacter.transform.eulerAngles = rot;
		
		
		_CalculateAttr();
		// Hands over the array reference, so later changes to m_Attr show up in the avatar's
		// CCharacterAttr.
		m_pCharacter.GetComponent<CCharacterAttr>().m_Attr = m_Attr;

		// Avatars marked as PvP enemies get the "corpse" tag.
		if (m_pCharacter.GetComponent<CCharacterAttr>().IsPvpEnemy)
			m_pCharacter.tag = "corpse";
	}

	/// <summary>
	/// Mirrors SwitchSingleMode, but builds both the avatar and the horse and mounts the avatar on
	/// the horse.
	/// </summary>
	public void SwitchKnightMode() // 騎士模式
	{
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT) return;
		
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_NONE) 
		{
			for (int i=0; i!= GlobeVar.EQUIP_PART_NUM; i++)
			{
				_LoadPart(i, m_iEquipID[i]);	
			}
		}
		
		Vector3 pos = new Vector3();
		Vector3 rot = new Vector3();
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_SINGLE)
		{
			pos = m_pCharacter.transform.position;					
			rot = m_pCharacter.transform.eulerAngles;
		}
		else
		{
			pos = Vector3.zero;
			rot = Vector3.zero;
		}		
		
		m_iMode = (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT;
		
		_CreateCharacterModel();
		_CreateHorseModel();
		
		// The horse's spine is found by hierarchy path. If it is missing, the avatar is not
		// parented and the drag effects are not bound.
		Transform horse_spine = m_pHorse.transform.Find("Reference/horse_hips/horse_Pelvis/horse_Spine/horse_Spine1");
		
		if (horse_spine)
		{		
			m_pCharacter.transform.parent = horse_spine.gameObject.transform;	
			_BindDragSFX(m_iCurrentWeapon);
		}
		
		// The horse is placed after the avatar has been parented, so the rider moves with it.
		m_pHorse.transform.position = pos;
		m_pHorse.transform.eulerAngles = rot;		
		
		_CalculateAttr();
		
		// In knight mode only the horse's CCharacterAttr receives m_Attr.
		if (m_pHorse.GetComponent<CCharacterAttr>()) 
		{	
			m_pHorse.GetComponent<CCharacterAttr>().m_Attr = m_Attr;
			
			if (m_pHorse.GetComponent<CCharacterAttr>().IsPvpEnemy)
				m_pHorse.tag = "corpse";		
		}
		
		// Frees assets no longer referenced, such as meshes from the destroyed models.
		Resources.UnloadUnusedAssets();
	}
	
	public bool IsSingleMode { get { return m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_SINGLE; } } // 是否為一般模式
	public bool IsKnightMode { get { return m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT; } } // 是否為騎士模式
	
	// 重新載入服裝
	public void ReLoadAvatar()
	{		
		_EnableSuitMode(false);
		for (int i=0; i!= GlobeVar.EQUIP_PART_NUM; i++)
		{
			_LoadPart(i, m_iEquipID[i]);	
		}	
		
		m_iCurrentWeapon = m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1];
		
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_SINGLE) // 一般模式
		{
			_CombineCharacterModel();
		}
		else if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT) // 騎士模式
		{
			_CombineCharacterModel();
			_CombinHorseModel(m_iEquipID[GlobeVar.EQUIP_PART_NUM]);	
		}
		
		_BindDragSFX(m_iCurrentWeapon);
	}
		
	/// <summary>
	/// Replaces any slot whose ID is missing from the item table, has the wrong item type, or has
	/// the wrong part with a default from misc entry 11001. For example, an unknown ID in slot 2
	/// becomes Params[3]. The defaults themselves are not checked.
	/// </summary>
	public void CheckEquipID() // 檢查ID正確性
	{
		CItemTable pItemTable = CommonData.m_pItemTable;
		
		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[1])
												||  pItemTable.m_mapEntry[m_iEquipID[1]].m_iType != GlobeVar.ITEM_TYPE_PC_EQUIP 
												||  pItemTable.m_mapEntry[m_iEquipID[1]].m_iPartID != 1)
			m_iEquipID[1] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[1];
		
		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[0])
												||  pItemTable.m_mapEntry[m_iEquipID[0]].m_iType != GlobeVar.ITEM_TYPE_PC_EQUIP 
												||  pItemTable.m_mapEntry[m_iEquipID[0]].m_iPartID != 0	)
			m_iEquipID[0] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[2];		
		
		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[2])
												||  pItemTable.m_mapEntry[m_iEquipID[2]].m_iType != GlobeVar.ITEM_TYPE_PC_EQUIP 
												||  pItemTable.m_mapEntry[m_iEquipID[2]].m_iPartID != 2	)
			m_iEquipID[2] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[3];			
		
		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[3])
												||  pItemTable.m_mapEntry[m_iEquipID[3]].m_iType != GlobeVar.ITEM_TYPE_PC_EQUIP 
												||  pItemTable.m_mapEntry[m_iEquipID[3]].m_iPartID != 3	)
			m_iEquipID[3] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[4];						

		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[4])
												||  pItemTable.m_mapEntry[m_iEquipID[4]].m_iType != GlobeVar.ITEM_TYPE_PC_EQUIP 
												||  pItemTable.m_mapEntry[m_iEquipID[4]].m_iPartID != 4	)
			m_iEquipID[4] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[5];	
						
		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[GlobeVar.EQUIP_PART_NUM])
												||  pItemTable.m_mapEntry[m_iEquipID[GlobeVar.EQUIP_PART_NUM]].m_iType != GlobeVar.ITEM_TYPE_PC_EQUIP 
												||  pItemTable.m_mapEntry[m_iEquipID[GlobeVar.EQUIP_PART_NUM]].m_iPartID != GlobeVar.EQUIP_PART_ITEM_TYPE_HORSE	)
			m_iEquipID[GlobeVar.EQUIP_PART_NUM] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[6];	
		
		// Weapons pass with any part ID up to and including WEAPON_TYPE_NUM; the armour slots must
		// match their part exactly.
		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1])
												||  pItemTable.m_mapEntry[m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1]].m_iType != GlobeVar.ITEM_TYPE_WEAPON 
												||  pItemTable.m_mapEntry[m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1]].m_iPartID > GlobeVar.WEAPON_TYPE_NUM	)
			m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[7];		
		
		if ( !pItemTable.m_mapEntry.ContainsKey(m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2])
												||  pItemTable.m_mapEntry[m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2]].m_iType != GlobeVar.ITEM_TYPE_WEAPON 
												||  pItemTable.m_mapEntry[m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2]].m_iPartID > GlobeVar.WEAPON_TYPE_NUM	)
			m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2] = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[8];					
	}
	
	public int GetEquipCurrentWeapon() // 取得目前武器ID
	{
		return m_iCurrentWeapon;
	}
	
	/// <summary>
	/// Returns whichever weapon is not in hand. With main 100, sub 200 and 100 in hand it returns
	/// 200; with any other weapon in hand it returns the main weapon.
	/// </summary>
	public int GetSubWeapon() // 取得裝備上副武器ID
	{
		if (m_iCurrentWeapon == m_iEquipID[GlobeVar.EQUIP_PART_NUM-2])
		{
			return m_iEquipID[GlobeVar.EQUIP_PART_NUM-1];
		}
		else
		{
			return m_iEquipID[GlobeVar.EQUIP_PART_NUM-2];
		}
	}	

	/// <summary>
	/// Only armour slots below EQUIP_PART_ITEM_TYPE_HORSE are returned; any other index yields 0.
	/// </summary>
	public int GetEquipArmor(int part_id) // 取得裝備部位ID
	{
		if (part_id >= 0 && part_id <= GlobeVar.EQUIP_PART_ITEM_TYPE_HORSE-1)	// 範圍只能0~4
			return m_iEquipID[part_id];
		else
			return 0;
	}

	public int GetEquipHorse() // 取得練乘物ID
	{
		return m_iEquipID[GlobeVar.EQUIP_PART_NUM];
	}
	
	// 該物品是否正在穿戴中
	public bool IsEquiped(int item_id)
	{
		// Scans every entry, weapons and horse included.
		foreach (int id in m_iEquipID) 
		{
			if (item_id == id)
				return true;
		}
		return false;			
	}
	
	// 切換武器
	public void ChangeWeapon()
	{
		if (m_iCurrentWeapon == m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1]) // 目前為主武器
		{
			m_iCurrentWeapon = m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_2]; // 切換武器	
		}
		else
		{
			m_iCurrentWeapon = m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1]; // 切換武器	
		}
		
		// play sound
		if ( IsKnightMode )
		{
			SuperCharAnimationOnlyHorse pAnim = m_pHorse.GetComponent<SuperCharAnimationOnlyHorse>();			
			if (pAnim)
				pAnim.PlayMySound("effect_changeW_01");
		}
		else
		{
			SuperCharAnimation pAnim = m_pCharacter.GetComponent<SuperCharAnimation>();	
			if (pAnim)
				pAnim.PlayMySound("effect_changeW_01");
		}
		
		_EquipWeapon(m_iCurrentWeapon, true);		
		
		_CalculateAttr(); // 重新計算屬性
	}
	
	// 切換武器
	protected void _EquipWeapon(int weapon_id, bool check_model)
	{
		if ( check_model )
		{
			if ( m_iCurrentWeapon == m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1]) // 切換為主武器
			{
				if( m_vParts[GlobeVar.EQUIP_PART_NUM-2].m_iItemID != m_iCurrentWeapon )
				{
					_LoadPart(GlobeVar.EQUIP_PART_NUM-2, m_iCurrentWeapon);	 // reload 模型	
				}
			}
			else // 切換為副武器
			{
				if( m_vParts[GlobeVar.EQUIP_PART_NUM-1].m_iItemID != m_iCurrentWeapon )
				{
					_LoadPart(GlobeVar.EQUIP_PART_NUM-1, m_iCurrentWeapon);	 // reload 模型	
				}		
			}
		}
		
		_EquipWeapon(weapon_id);
	}	
	
	/// <summary>
	/// weapon_id must be in the item table, or the indexer throws. In knight mode the horse and
	/// human animations are both told the weapon type; in single mode the avatar also gets the
	/// weapon's skill.
	/// </summary>
	private void _EquipWeapon(int weapon_id) // 重組模型並通知動畫武器類型
	{
		_CombineCharacterModel() ;	
		_BindDragSFX(weapon_id);
		
		ItemTableEntry pItem = CommonData.m_pItemTable.m_mapEntry[weapon_id];
		
		// 通知動畫
		if ( IsKnightMode )
		{			
			SuperCharAnimationOnlyHorse pHorseAnim = m_pHorse.GetComponent<SuperCharAnimationOnlyHorse>();				
			SuperCharAnimationOnlyHuman pHumanAnim = m_pCharacter.GetComponent<SuperCharAnimationOnlyHuman>();
			
			if ( pHorseAnim )
				pHorseAnim.ChangeWeaponType(pItem.m_iPartID);			
			
			if ( pHumanAnim )
				pHumanAnim.ChangeWeaponType(pItem.m_iPartID);			
		}
		else
		{
			SuperCharAnimation pAnim = m_pCharacter.GetComponent<SuperCharAnimation>();					
			if ( pAnim )
				pAnim.ChangeWeapon(pItem.m_iPartID, GetWeaponSkill(weapon_id));			
		}	
	}
	
	// 設定武器上元素拖曳效果
	private void _BindDragSFX(int weapon_id)
	{
		// 取得武器拖曳效果
		ItemTableEntry weapon = null;
		if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(weapon_id))
		{
			weapon = CommonData.m_pItemTable.m_mapEntry[weapon_id];
		}
		else
		{
			weapon_id = CommonData.m_pMiscTable.m_mapEntry[11001].m_Params[7];
			weapon = CommonData.m_pItemTable.m_mapEntry[weapon_id];
		}	

		
		// 設定拖曳效果
		if ( IsKnightMode )
		{
			SuperCharAnimationOnlyHorse pAnim = m_pHorse.GetComponent<SuperCharAnimationOnlyHorse>();		

			if (pAnim)
				pAnim.BindDragSFX(weapon.m_sSFX2, weapon.m_sSFX4, weapon.m_sSFX6);
		}
		else
		{
			SuperCharAnimation pAnim = m_pCharacter.GetComponent<SuperCharAnimation>();	
			if (pAnim)
				pAnim.BindDragSFX(weapon.m_sSFX1, weapon.m_sSFX3, weapon.m_sSFX5);
		}
	}
	
	public bool IsMainWeaponByCurrentWeapon() // 目前是否裝備為主武器
	{
		if (m_iCurrentWeapon == m_iEquipID[GlobeVar.EQUIP_PART_ITEM_TYPE_WEAPON_1])
			return true;
		else
			return false;
	}		
	
	/// <summary>
	/// Unknown weapon IDs report WEAPON_TYPE_1.
	/// </summary>
	public int GetCurrentWeaponType() // 取得目前武器類型
	{
		if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(m_iCurrentWeapon))
		{
			ItemTableEntry pItem = CommonData.m_pItemTable.m_mapEntry[m_iCurrentWeapon];
			return pItem.m_iPartID;
		}
		else
			return GlobeVar.WEAPON_TYPE_1;
	}	
	
	/// <summary>
	/// Returns null when either the item or its skill is missing from its table.
	/// </summary>
	public SkillEntry GetCurrentWeaponSkill() // 取得目前裝備武器的技能
	{
		if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(m_iCurrentWeapon))
		{
			ItemTableEntry pItem = CommonData.m_pItemTable.m_mapEntry[m_iCurrentWeapon];
			
			if ( CommonData.m_pSkillTable.m_mapEntry.ContainsKey(pItem.m_iMusoSkillID))
				return CommonData.m_pSkillTable.m_mapEntry[pItem.m_iMusoSkillID];
		}
		
		return null;		
	}
	
	public SkillEntry GetWeaponSkill(int weapon_id) // 取得指定武器的技能
	{
		if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(weapon_id))
		{
			ItemTableEntry pItem = CommonData.m_pItemTable.m_mapEntry[weapon_id];
			
			if ( CommonData.m_pSkillTable.m_mapEntry.ContainsKey(pItem.m_iMusoSkillID))
				return CommonData.m_pSkillTable.m_mapEntry[pItem.m_iMusoSkillID];
		}
		
		return null;		
	}	
	
	/// <summary>
	/// The horse-skill table is keyed directly by the horse item ID.
	/// </summary>
	public HorseSkillEntry GetKnightSkill() // 騎士技能
	{
		int knight_id = m_iEquipID[GlobeVar.EQUIP_PART_NUM];
		if (CommonData.m_pHorseSkillTable.m_mapEntry.ContainsKey(knight_id))
			return CommonData.m_pHorseSkillTable.m_mapEntry[knight_id];
		else
			return null;		
	}

	public string GetKnightSkillIcon() // 騎士技能圖示
	{
		int knight_id = m_iEquipID[GlobeVar.EQUIP_PART_NUM];
		
		if (CommonData.m_pItemTable.m_mapEntry.ContainsKey(knight_id))
			return CommonData.m_pItemTable.m_mapEntry[knight_id].m_sIcon;
		else
			return string.Empty;
	}

	// Handling exp and so on...
	public int LV
	{
		get
		{
			return m_Attr[GlobeVar.PAR_LV];
		}
	}	
	
	public int HP  // 玩家目前HP
	{
		get
		{
			return m_Attr[GlobeVar.PAR_HP];
		}
	}
		
	public int MaxHP  // 玩家最大HP
	{
		get
		{
			return m_Attr[GlobeVar.PAR_MAX_HP];
		}
	}	
	
	public long lExp	// 經驗質
	{
		get
		{
			return m_lExp;
		}
	}
		
	public int AngerGauge  // 玩家目前憤怒條
	{
		get
		{
			return m_Attr[GlobeVar.PAR_INIT_ANGRY];
		}
	}
		
	public int AngerGaugeMax  // 玩家最大憤怒條
	{
		get
		{
			return CommonData.m_pMiscTable.m_mapEntry[10000].m_Params[1];
		}
	}
		
	public float AngerGaugeChargeSpeed  // 玩家憤怒條加速度
	{
		get
		{
			return m_fAngreGaugeChargeSpeed;

		}
	}
		
	public float AngerGaugeSuperSkillCost  // 玩家奧義技能消耗量
	{
		get
		{
			return m_fAngreGaugeSuperSkillCost;
		}
	}
		
	public int KnightGauge  // 玩家目前騎士槽
	{
		get
		{
			return m_Attr[GlobeVar.PAR_INIT_KNIGHT];
		}
	}
		
	public int KnightGaugeMax  // 玩家最大騎士槽
	{
		get
		{
			return CommonData.m_pMiscTable.m_mapEntry[10001].m_Params[1];
		}
	}	
		
	public float KnightGaugeChargeSpeed  // 玩家騎士槽加速度
	{
		get
		{
			return m_fKnightGaugeChargeSpeed;

		}
	}
	
	public float KnightGaugeDeclineSpeed  // 玩家騎士槽衰減速度
	{
		get
		{
			return m_fKnightGaugeDeclineSpeed;
		}
	}

	/// <summary>
	/// Reads the required experience from the current level's own entry. It returns -1 at or above
	/// CHARACTER_FINAL_LEVEL, or when the level has no entry.
	/// </summary>
	public long GetLvUpExp() // 取得下一等級所需經驗質
	{
		int lv = m_Attr[GlobeVar.PAR_LV];
		
		if (lv < GlobeVar.CHARACTER_FINAL_LEVEL && CommonData.m_pPlayerLevelTable.m_mapEntry.ContainsKey(lv))
		{
			return CommonData.m_pPlayerLevelTable.m_mapEntry[lv].m_lExp;
		}
		
		return -1;
	}
	
	public virtual void SetHP(int values)
	{
		// Unlike AddHP, this can set HP to 0.
		m_Attr[GlobeVar.PAR_HP] = Mathf.Clamp(values, 0, MaxHP);
	}
	
	public virtual void AddHP(int values)
	{
		// With HP 50 and a change of -80, the sum is -30, which is clamped up to 1.
		int hp = m_Attr[GlobeVar.PAR_HP] + values;		
		hp = Mathf.Clamp(hp, 1, MaxHP); // 單純的修正HP不會產生死亡
		
		m_Attr[GlobeVar.PAR_HP] = hp;
	}
	
	/// <summary>
	/// The base version ignores the amount and leaves m_lExp unchanged; subclasses can override it.
	/// </summary>
	public virtual bool AddExp(int values)
	{
		
		return false;
	}

	/// <summary>
	/// Like AddAngreeGauge, stores the truncated value in m_Attr, which AngerGauge reads.
	/// </summary>
	public void SetAngreGauge( float values)
	{
		m_fAngreGauge = Mathf.Clamp(values, 0, AngerGaugeMax);
		m_Attr[GlobeVar.PAR_INIT_ANGRY] = (int) m_fAngreGauge;
	}
	
	public void AddAngreeGauge(float values)
	{
		// Fractions add up in the float: 10.6 plus 0.7 gives 11.3, and 11 is stored.
		m_fAngreGauge += values;
		m_fAngreGauge = Mathf.Clamp(m_fAngreGauge, 0, AngerGaugeMax);	// 已到最大狀態
		m_Attr[GlobeVar.PAR_INIT_ANGRY] = (int) m_fAngreGauge;
	}
	
	/// <summary>
	/// Like SetAngreGauge, stores the value that KnightGauge reads.
	/// </summary>
	public void SetKnightGauge( float values)
	{
		m_fKnightGauge = Mathf.Clamp(values, 0, KnightGaugeMax);
		m_Attr[GlobeVar.PAR_INIT_KNIGHT] = (int) m_fKnightGauge;
	}
		
	/// <summary>
	/// Same clamping and truncation as AddAngreeGauge, against KnightGaugeMax.
	/// </summary>
	public void AddKnightGauge(float values)
	{
		m_fKnightGauge += values;
		m_fKnightGauge = Mathf.Clamp(m_fKnightGauge, 0, KnightGaugeMax);	// 已到最大狀態
		m_Attr[GlobeVar.PAR_INIT_KNIGHT] = (int) m_fKnightGauge;
	}
	
	/// <summary>
	/// Forwards to the SuperCharController on the active model. Nothing happens if that component
	/// is missing.
	/// </summary>
	public void SetInvincible(float time) // 進入無敵狀態
	{		
		SuperCharController pController = null;
		if (IsKnightMode)
			pController = KnightModel.GetComponent<SuperCharController>();
		else
			pController = PCModel.GetComponent<SuperCharController>();
		
		if (pController)
			pController.SetInvincibleTime(time);		
	}
	
	public void SetArmorBreak(float time) // 進入防禦破壞狀態
	{
		
		SuperCharController pController = null;
		if (IsKnightMode)
			pController = KnightModel.GetComponent<SuperCharController>();
		else
			pController = PCModel.GetComponent<SuperCharController>();
		
		if (pController)
			pController.SetArmorBreak(time);			
	}
	
	public void SetSuperArmor(float time) // 進入霸體狀態
	{
		
		SuperCharController pController = null;
		if (IsKnightMode)
			pController = KnightModel.GetComponent<SuperCharController>();
		else
			pController = PCModel.GetComponent<SuperCharController>();
		
		if (pController)
			pController.SetSuperArmor(time);			
	}
	
	public List<InfluenceUnit> vInfluenceManager
	{
		get
		{
			return m_vInfluenceManager;
		}
	}
	
	/// <summary>
	/// Types outside the CHARACTER_ATTRIBUTE_1 to CHARACTER_ATTRIBUTE_4 range are ignored.
	/// </summary>
	public void SetCharacterType( int type ) // 設定玩家屬性
	{
		if (type >= GlobeVar.CHARACTER_ATTRIBUTE_1 && type <= GlobeVar.CHARACTER_ATTRIBUTE_4)
			m_Attr[GlobeVar.PAR_FEATURE] = type;
	}
	
	public Vector3 Position	// 位置
	{
		get 
		{
			if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
				return m_pHorse.transform.position;
			else
				return m_pCharacter.transform.position;
		}
	}
	
	/// <summary>
	/// In knight mode this is just the horse's position. In single mode the avatar must have a
	/// SuperCharAnimation, or this throws.
	/// </summary>
	public Vector3 APPosition		// 穿透點
	{
		get 
		{
			
			if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
				return m_pHorse.transform.position;
			else				
				return m_pCharacter.GetComponent<SuperCharAnimation>().APControl.position;
		}
	}	
	
	public Vector3 Forward	// 方向
	{
		get 
		{
			if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
				return m_pHorse.transform.forward;
			else
				return m_pCharacter.transform.forward;
		}
	}
	
	public Vector3 FaceDegree	// 方位角
	{
		get 
		{
			if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
				return m_pHorse.transform.eulerAngles;
			else
				return m_pCharacter.transform.eulerAngles;
		}
	}		
	
	/// <summary>
	/// In knight mode only the horse moves; the mounted avatar follows as its child.
	/// </summary>
	public void SetPosition( Vector3 position )
	{
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
			m_pHorse.transform.position = position;
		else
			m_pCharacter.transform.position = position;
	}
	
	/// <summary>
	/// Transform.Rotate with an axis uses the model's local up axis, and the angle is in degrees.
	/// </summary>
	public void Rotate( float angle )
	{
		if (m_iMode == (int)GlobeVar.PC_MODE.PC_MODE_KNIGHT)
			m_pHorse.transform.Rotate(Vector3.up, angle);
		else
			m_pCharacter.transform.Rotate(Vector3.up, angle);
	}
	
	public GameObject PCModel { get { return m_pCharacter; } } // 玩家Mesh
	public GameObject KnightModel { get { return m_pHorse; } } // 騎士Mesh
}
