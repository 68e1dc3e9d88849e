/*
 * Handles pause-menu taps. On the first frame of a single touch, it casts a ray from rayCamera and
 * acts on the name of the collider it hits. Pause shows the menu and stops time. Resume hides it
 * and restarts time. Restart reloads the current scene, and Menu loads MenuScene.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class UITouchControls : UnityEngine.MonoBehaviour 
{
	private UnityEngine.Ray ray;
	private UnityEngine.RaycastHit hit;
	public UnityEngine.Camera rayCamera;
	public UnityEngine.GameObject pauseMenu;
	public virtual void Update()
	{
		if(UnityEngine.Input.touchCount == 1)
		{
			if(UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
			{
				ray = rayCamera.ScreenPointToRay(UnityEngine.Input.GetTouch(0).position);
				if(UnityEngine.Physics.Raycast(ray, out hit))
				{
					if(hit.collider.name == "PauseButton")
					{
						pauseMenu.SetActiveRecursively(true);
						UnityEngine.Time.timeScale = 0;
					}
					else if(hit.collider.name == "ResumeButton")
					{
						pauseMenu.SetActiveRecursively(false);
						UnityEngine.Time.timeScale = 1;
					}
					else if(hit.collider.name == "RestartButton")
					{
						UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
						// timeScale carries over between scenes, so it is set back to 1 here or
						// the reloaded scene would start frozen.
						UnityEngine.Time.timeScale = 1;
					}
					else if(hit.collider.name == "MenuButton")
					{
						UnityEngine.Time.timeScale = 1;
						UnityEngine.Application.LoadLevel("MenuScene");
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
