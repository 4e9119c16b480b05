using UnityEngine;

/// <summary>
/// Sits on the level button prefab beside its Button and is filled by CreateButtons. Each time the
/// menu is loaded it takes Rating and Solved from its level again, so a rating just won shows.
/// </summary>
public class LevelButton : MonoBehaviour
{
	public int LevelNumber;
	public int Rating;
	public string SceneName;
	public string LevelName;
	public bool Solved;
	public GameManager.aLevel myLevel;

	void Awake()
	{
		GameManager.instance.OnMenu_Loaded += refresh;
	}

	void refresh()
	{
		Rating = myLevel.Rating;
		Solved = myLevel.Solved;
	}
}
