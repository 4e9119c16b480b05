using UnityEngine;

/// <summary>
/// The paw that covers the screen between loads: "close" covers it, "open" uncovers it.
/// </summary>
public class toggleBlend : MonoBehaviour
{
	public Animator ani;

	void Start()
	{
		ani.Play("close",0,1.0F);
	}

	public void togglePaw(bool open)
	{
		if(open)
			ani.Play("open",0);
		else
			ani.Play("close",0);
	}
}
