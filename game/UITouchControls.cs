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
		// Buttons react only to a single touch as it begins, so multi-touch while dragging the
		// gloves is ignored.
		if(UnityEngine.Input.touchCount == ((System.Int32)(1)))
		{
			if(UnityEngine.Input.GetTouch(((System.Int32)(0))).phase == UnityEngine.TouchPhase.Began)
			{
				ray = ((UnityEngine.Ray)(rayCamera.ScreenPointToRay(((UnityEngine.Vector2)(UnityEngine.Input.GetTouch(((System.Int32)(0))).position)))));
				if(UnityEngine.Physics.Raycast(ray, out hit))
				{
					if(((UnityEngine.Object)(hit.collider)).name == "PauseButton")
					{
						pauseMenu.SetActiveRecursively(true);
						UnityEngine.Time.timeScale = ((System.Single)(0));
					}
					else if(((UnityEngine.Object)(hit.collider)).name == "ResumeButton")
					{
						pauseMenu.SetActiveRecursively(false);
						UnityEngine.Time.timeScale = ((System.Single)(1));
					}
					else if(((UnityEngine.Object)(hit.collider)).name == "RestartButton")
					{
						// Reload happens before timeScale is reset; both orders leave the new
						// scene running at 1.
						UnityEngine.Application.LoadLevel(((System.Int32)(UnityEngine.Application.loadedLevel)));
						UnityEngine.Time.timeScale = ((System.Single)(1));
					}
					else if(((UnityEngine.Object)(hit.collider)).name == "MenuButton")
					{
						UnityEngine.Time.timeScale = ((System.Single)(1));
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
