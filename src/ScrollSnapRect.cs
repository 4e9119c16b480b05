using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level select's world pages: page i holds the buttons of GameManager.All_Level[i].Panel.
/// Only the current page's level buttons can be used.
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
	public int currentPage;

	/// <summary>
	/// With music true the page's world music becomes the current music too.
	/// </summary>
	public void SetPage(int page, bool music)
	{
		currentPage = page;
		if(music)
			GameManager.instance.current_music = page;
		DeactivateButtons();
		ActivateButtons();
	}

	public void DeactivateButtons()
	{
		foreach(GameManager.aWorld world in GameManager.instance.All_Level)
			setButtons(world, false);
	}

	public void ActivateButtons()
	{
		setButtons(GameManager.instance.All_Level[currentPage], true);
	}

	void setButtons(GameManager.aWorld world, bool on)
	{
		foreach(Button button in world.Panel.GetComponentsInChildren<Button>(true))
			button.interactable = on;
	}

	/// <summary>
	/// A world's illustration shows once the world is completed.
	/// </summary>
	public void refreshIllu()
	{
		foreach(GameManager.aWorld world in GameManager.instance.All_Level)
			world.Illustration.SetActive(world.completed);
	}
}
