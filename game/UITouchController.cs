/*
 * Handles the in-game pause menu and the restart and home buttons. Pause stops game time, shows an
 * ad, and freezes and deactivates the gloves. It also hides the shooter, goal and saved planes by
 * saving their positions and moving them far along z; Resume undoes each step. Restart reloads the
 * current scene and ReturnMenu loads the menu scene, both resetting the time scale and restoring
 * the hidden objects.
 */
using UnityEngine;

public class UITouchController : MonoBehaviour 
{

	public GameObject pauseMenu;
	
	
	public GameObject restartButton;
	
	public GameObject homeButton;
	
	public GameObject home2;
	
	public GameObject restart2;
	
	public GameObject resume;
	
	public GameObject pauseButton;	
		
	
	private GameObject gloves;
	
	private GameObject shooter;
	
	private GameObject goalPlane;
	
	private GameObject savedPlane;
	
	private GameObject countDown;
	
	/// <summary>
	/// Positions saved when hiding, in the order countdown, shooter, goal plane, saved plane; only
	/// the last three are restored.
	/// </summary>
	private Vector3[] position = new Vector3[4];
	
	
	private void Start () 
	{
		// Looked up by name once, so the other handlers assume these objects exist in the scene.
		gloves = GameObject.Find ("Gloves");
			
		shooter = GameObject.Find("Shooter");
		
		goalPlane = GameObject.Find("GoalPlane");
		
		savedPlane = GameObject.Find("SavedPlane");
		
		countDown = GameObject.Find("CountdownPlane");
		
		
		UIEventListener.Get(restartButton).onClick = Restart;
		
		UIEventListener.Get(homeButton).onClick = ReturnMenu;
				
		UIEventListener.Get(restart2).onClick = Restart;
		
		UIEventListener.Get(home2).onClick = ReturnMenu;

		UIEventListener.Get(pauseButton).onClick = Pause;
		
		UIEventListener.Get(resume).onClick = Resume;
	}
	
	
	private void Restart(GameObject button)
	{	
		gloves.SetActive(true);
		AdMobManager.instance.hide();
		AdMobManager.instance.refresh();
		// LoadLevel takes effect later in the frame, so the lines after it still run; timeScale is
		// global and would otherwise stay 0 after a pause.
		Application.LoadLevel(Application.loadedLevel);
				
		Time.timeScale = 1;
		
		SetVisible(true);
	}
	
	
	private void ReturnMenu(GameObject button)
	{
				
		gloves.SetActive(true);
		
		AdMobManager.instance.hide();
		
		Application.LoadLevel("MenuScene");
				
		Time.timeScale = 1;
		
		SetVisible(true);
	}
	
	
	private void Resume(GameObject button)
	{		
		gloves.SetActive(true);
		
		AdMobManager.instance.hide();
		
		pauseMenu.SetActive(false);
	    
		Time.timeScale = 1;
		
		gloves.SendMessage("FreezeGloves", false);
		
		SetVisible(true);
	}
	
	
	private void Pause(GameObject button)
	{	
		AdMobManager.instance.show();
		
		pauseMenu.SetActive(true);
		
		// A time scale of 0 stops time-based updates and physics until Resume, Restart or
		// ReturnMenu sets it back to 1.
		Time.timeScale = 0;
		
		gloves.SendMessage("FreezeGloves", true);
		
		gloves.SetActive(false);
		
		SetVisible(false);
	}
	
	
	private void SetVisible(bool isVisible)
	{
		if(isVisible == false)
		{
			position[0] = countDown.transform.position;
			
			position[1] = shooter.transform.position;
			
			position[2] = goalPlane.transform.position;
			
		    position[3] = savedPlane.transform.position;

			shooter.SendMessage("HideShootingBall");
						
			countDown.transform.renderer.enabled = false;
			
			// Objects are moved to z -1000, and showing them again puts back the positions stored
			// by the latest hide.
			shooter.transform.position = new Vector3(0, 0, -1000);
			
			goalPlane.transform.position = new Vector3(0, 0, -1000);
			
			savedPlane.transform.position = new Vector3(0, 0, -1000);
		}
		else
		{
			shooter.SendMessage("ShowShootingBall");
			
			countDown.transform.renderer.enabled = true;
			
			shooter.transform.position = position[1];
			
			goalPlane.transform.position = position[2];
			
			savedPlane.transform.position = position[3];
		}
	}
}
