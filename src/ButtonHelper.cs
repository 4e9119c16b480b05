using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a screen such as ResultScreen: locks and unlocks the screen's buttons, and hides the screen
/// when GameManager.toggle_menu switches to another.
/// </summary>
public class ButtonHelper : MonoBehaviour
{
	void Start()
	{
		GameManager.instance.OnSwitchMenu += hide;
	}

	void hide()
	{
		gameObject.SetActive(false);
	}

	public void DeactivateButtons()
	{
		setButtons(false);
	}

	public void ActivateButtons()
	{
		setButtons(true);
	}

	void setButtons(bool on)
	{
		foreach(Button button in GetComponentsInChildren<Button>(true))
			button.interactable = on;
	}
}
