using UnityEngine;
using System.Collections.Generic;

// The battlefield's obstacles: the walls round the field and the breakable objects (tagged bsobj) standing in it.
public class PathFinder : MonoBehaviour
{
	public Rect m_rField = new Rect(-4f, -4f, 8f, 8f);	// the walkable ground (x, z)
	public float m_fObstacleRadius = 0.5f;

	private List<GameObject> m_vObstacle = new List<GameObject>();

	void Start()
	{
		m_vObstacle.AddRange(GameObject.FindGameObjectsWithTag("bsobj"));
	}

	// Whether the point is off the field or inside an obstacle.
	public bool CheckObstacle(Vector3 position)
	{
		if (!m_rField.Contains(new Vector2(position.x, position.z)))
			return true;
		foreach (GameObject obstacle in m_vObstacle)
		{
			if (!obstacle)
				continue;
			Vector3 dif = obstacle.transform.position - position;
			dif.y = 0;
			if (dif.magnitude < m_fObstacleRadius)
				return true;
		}
		return false;
	}

	// A broken obstacle no longer blocks the way.
	public void RemoveObstacle(GameObject obstacle)
	{
		m_vObstacle.Remove(obstacle);
	}
}
