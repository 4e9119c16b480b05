using UnityEngine;

/// <summary>
/// On level objects tagged "Dragable": while dragged it follows the pointer over the board, and
/// when let go it snaps to the centre of its cell.
/// </summary>
public class DragObject : MonoBehaviour
{
	bool dragging;

	public void StartDrag()
	{
		dragging = true;
	}

	void Update()
	{
		if(dragging)
			transform.position = new Vector3(GameManager.instance.currentPosNoGrid.x,transform.position.y,GameManager.instance.currentPosNoGrid.y);
	}

	public void OnEndDrag()
	{
		dragging = false;
		transform.position = GameManager.instance.ToGrid3D(transform.position);
	}
}
