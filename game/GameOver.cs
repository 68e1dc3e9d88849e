/*
 * Ends a round. Gameover starts a coroutine that waits two seconds, then removes the pause button,
 * shows the menu, stops time and disables the gloves.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class GameOver : UnityEngine.MonoBehaviour 
{
	public UnityEngine.GameObject gameOverMenu;
	private UnityEngine.GameObject pauseButton;
	public virtual void Start()
	{
		pauseButton = UnityEngine.GameObject.Find("PauseButton");
	}

	public virtual void Gameover()
	{
		StartCoroutine(Over());
	}

	public virtual System.Collections.IEnumerator Over()
	{
		// The wait runs in scaled time, so timeScale is set to 0 only after it, or it would never
		// finish.
		yield return new UnityEngine.WaitForSeconds(2);
		UnityEngine.Object.Destroy(pauseButton);
		gameOverMenu.SetActiveRecursively(true);
		UnityEngine.Time.timeScale = 0;
		UnityEngine.GameObject gloves = UnityEngine.GameObject.Find("Gloves");
		// The gloves are frozen by message before being deactivated.
		gloves.SendMessage("FreezeGloves", true);
		gloves.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
