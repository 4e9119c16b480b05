// Stand-ins for the Unity add-ons and services the game calls: the ad service (never has an ad
// ready), analytics (logs, sends nothing), the audio mixer, the blur image effect (draws nothing),
// the anti-cheat prefs (plain PlayerPrefs), the tween extensions and the Google2u base types.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isShowing
		{
			get { return false; }
		}

		public static bool IsReady()
		{
			return false;
		}

		public static bool IsReady(string placementId)
		{
			return false;
		}

		public static void Show()
		{
		}

		public static void Show(string placementId)
		{
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string text = "Analytics " + customEventName;
			foreach(KeyValuePair<string, object> entry in eventData)
				text += " " + entry.Key + "=" + entry.Value;
			Debug.Log(text);
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		public AudioMixerSnapshot snapshot;
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer;

		public void TransitionTo(float timeToReach)
		{
			audioMixer.snapshot = this;
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
		public int iterations = 3;
	}
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key);
		}
	}
}

namespace Google2u
{
	public abstract class Google2uComponentBase : MonoBehaviour
	{
		public abstract void AddRowGeneric(List<string> input);
		public abstract void Clear();
	}

	public interface IGoogle2uDB
	{
		IGoogle2uRow GetGenRow(string in_RowString);
	}

	public interface IGoogle2uRow
	{
		int Length { get; }
		string this[int i] { get; }
		string GetStringDataByIndex(int index);
		string GetStringData(string colID);
	}
}

public enum EaseType
{
	easeInOutBack,
	easeOutElastic
}

/// <summary>
/// After the delay the value moves from where it is then to the target over time seconds along
/// the ease curve, one step a frame.
/// </summary>
public static class TweenExtensions
{
	public static void ScaleTo(this GameObject target, Vector3 scale, float time, float delay, EaseType ease)
	{
		Transform moved = target.transform;
		Engine.StartCoroutine(target, Tween(time, delay, ease, () => moved.localScale, value => moved.localScale = value, scale));
	}

	public static void MoveTo(this GameObject target, Vector3 position, float time, float delay, EaseType ease)
	{
		Transform moved = target.transform;
		Engine.StartCoroutine(target, Tween(time, delay, ease, () => moved.position, value => moved.position = value, position));
	}

	static IEnumerator Tween(float time, float delay, EaseType ease, Func<Vector3> get, Action<Vector3> set, Vector3 to)
	{
		yield return new WaitForSeconds(delay);
		Vector3 from = get();
		float start = Time.time;
		float k = 0F;
		while(k < 1F)
		{
			yield return null;
			k = Mathf.Clamp01((Time.time - start) / time);
			set(from + (to - from) * Ease(ease, k));
		}
	}

	static float Ease(EaseType ease, float k)
	{
		if(k <= 0F || k >= 1F)
			return k;
		if(ease == EaseType.easeOutElastic)
			return (float)(Math.Pow(2, -10 * k) * Math.Sin((k - 0.075) * 2 * Math.PI / 0.3) + 1);
		float s = 1.70158F * 1.525F;
		k *= 2F;
		if(k < 1F)
			return 0.5F * k * k * ((s + 1F) * k - s);
		k -= 2F;
		return 0.5F * (k * k * ((s + 1F) * k + s) + 2F);
	}
}
