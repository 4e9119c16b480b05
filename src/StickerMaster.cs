using UnityEngine;
using Google2u;

/// <summary>
/// Unlocks the cheat stickers and shows the new-sticker popup. One lives in the menu scene.
/// </summary>
public class StickerMaster : MonoBehaviour
{
	public static StickerMaster instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Records in the prefs, under the sticker's CheatSticker row name, that it is unlocked.
	/// </summary>
	public void unlockCheatSticker(int index)
	{
		PlayerPrefs.SetInt(((CheatSticker.rowIds)index).ToString(),1);
	}

	public void showStickerAnimation(Sprite sticker)
	{
		GameManager.instance.StickerGetSprite.sprite = sticker;
		GameManager.instance.StickerGet.Play(0F);
		GameManager.instance.StickerGetMsc.PlayDelayed(0F);
	}
}
