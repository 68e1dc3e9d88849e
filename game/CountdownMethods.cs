/*
 * Starts the game by playing the shooter animation. With the countdown option on, that happens
 * when SetToDone is called after the countdown animation, which plays at 1.5 times speed. With the
 * option off it happens at once in Start. isDone is static and marks that the game has started.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CountdownMethods : UnityEngine.MonoBehaviour 
{
	public UnityEngine.Texture2D[] countdownTextures;
	public UnityEngine.Animation shooterAnimation;
	[System.NonSerialized]
	public static bool isDone;
	public virtual void Start()
	{
		if(OptionsManager.isCountdown)
		{
			animation["animCountdown"].speed = 1.5f;
			animation.Play();
		}
		else
		{
			isDone = true;
			StartGame();
		}
	}

	public virtual void SetTextureTo(System.Int32 val)
	{
		// val must be a valid index into countdownTextures.
		renderer.material.mainTexture = countdownTextures[val];
	}

	public virtual void SetToDone()
	{
		isDone = true;
		StartGame();
	}

	public virtual void StartGame()
	{
		shooterAnimation.Play();
	}

	public virtual void PlayAudio(UnityEngine.AudioClip clip)
	{
		UnityEngine.AudioSource.PlayClipAtPoint(clip, transform.position);
	}

	public virtual void Main()
	{
	}
}
