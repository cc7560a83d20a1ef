/*
 * An item's id with its CombineInstance meshes, materials and bone names.
 */
using UnityEngine;
using System.Collections.Generic;

public struct SPart
{
	public int m_iItemID;
	public List<CombineInstance> m_vCombineInstances;
	public List<Material> m_vMaterials;
	public List<string> m_vBones;
}
