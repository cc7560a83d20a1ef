using UnityEngine;

public class UIDragPoint : MonoBehaviour
{
	public Vector2 DragValue
	{
		get
		{
			throw new System.NotImplementedException("[widgets]");
		}
	}
}
