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
		fadeInPlane = ((UnityEngine.GameObject)(((UnityEngine.Component)(((UnityEngine.Component)(this)).transform.Find("FadeIn"))).gameObject));
		if(!musicStarted)
		{
			music.Play();
			musicStarted = ((System.Boolean)(true));
		}
		// Analytics is optional; logging is skipped when no instance exists.
		if(((UnityEngine.Object)(GoogleAnalytics.instance)))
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
