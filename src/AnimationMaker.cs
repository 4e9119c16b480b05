using UnityEngine;
using System.Collections;

/// <summary>
/// The new-sticker popup. Play shows the popup after the delay for showTime seconds; isPlaying is
/// true from the call until the popup is hidden again.
/// </summary>
public class AnimationMaker : MonoBehaviour
{
	public GameObject popup;
	public float showTime = 3.0f;
	public bool isPlaying;

	public void Play(float delay)
	{
		isPlaying = true;
		StartCoroutine(showPopup(delay));
	}

	IEnumerator showPopup(float delay)
	{
		yield return new WaitForSeconds(delay);
		popup.SetActive(true);
		yield return new WaitForSeconds(showTime);
		popup.SetActive(false);
		isPlaying = false;
	}
}
