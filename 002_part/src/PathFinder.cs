using UnityEngine;

public class PathFinder : MonoBehaviour
{
	public bool CheckObstacle(Vector3 position)
	{
		throw new System.NotImplementedException("[battle]");
	}

	public void RemoveObstacle(GameObject obstacle)
	{
		throw new System.NotImplementedException("[battle]");
	}
}
