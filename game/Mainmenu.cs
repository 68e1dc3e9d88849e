/*
 * Runs the main menu. Start plays the music once, finds the FadeIn child and logs the screen to
 * analytics if that instance exists. DestroyFadeInPlane removes that child.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Mainmenu : UnityEngine.MonoBehaviour 
{
	public UnityEngine.AudioSource music;
	private System.Boolean musicStarted;
	private UnityEngine.GameObject fadeInPlane;
	public virtual void Start()
	{
		fadeInPlane = transform.Find("FadeIn").gameObject;
		if(!musicStarted)
		{
			music.Play();
			musicStarted = true;
		}
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
	}

	public virtual void DestroyFadeInPlane()
	{
		UnityEngine.Object.Destroy(fadeInPlane);
	}

	public virtual void Main()
	{
	}
}
