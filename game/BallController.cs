/*
 * Drives one shot ball from spawn to its end as a goal or a save. Awake finds the UI, score,
 * shooter and game-over objects by name, so all four must exist in the scene. FixedUpdate pushes
 * the ball sideways and spins it, and after two seconds without a goal it counts a save and raises
 * the difficulty through ScoreController and Shot. A collision with the goal resets that
 * difficulty, records the best score and ends the game.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BallController : UnityEngine.MonoBehaviour 
{
	public System.Single swerveAmount;
	[System.NonSerialized]
	private static System.Single force = 500f;
	public UnityEngine.GameObject[] glassCrack;
	public UnityEngine.AudioClip gloveSound;
	public UnityEngine.AudioClip ballSound;
	public UnityEngine.AudioClip glassSound;
	private UnityEngine.Transform uiTransform;
	private ScoreController scoreControllerScript;
	private System.Single randomForce;
	/// <summary>
	/// Holds the spawn time, which starts the two-second save window.
	/// </summary>
	private System.Single savedCounter;
	private GameOver gameover;
	private Shot shot;
	private System.Int32 best;
	public virtual void Awake()
	{
		uiTransform = (UnityEngine.Transform)UnityEngine.GameObject.Find("UI").GetComponent(typeof(UnityEngine.Transform));
		scoreControllerScript = (ScoreController)UnityEngine.GameObject.Find("Score").GetComponent(typeof(ScoreController));
		shot = (Shot)UnityEngine.GameObject.Find("Shooter").GetComponent(typeof(Shot));
		gameover = (GameOver)UnityEngine.GameObject.Find("GameOverObject").GetComponent(typeof(GameOver));
		savedCounter = UnityEngine.Time.time;
		audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
	}

	public virtual void Start()
	{
		// One sideways push per ball, between -swerveAmount and swerveAmount.
		randomForce = UnityEngine.Random.Range(-swerveAmount, swerveAmount);
		AdMobManager.instance.hide();
	}

	public virtual void FixedUpdate()
	{
		rigidbody.AddForce(new UnityEngine.Vector3(randomForce, 0, 0));
		// The push fades each physics step, for example 10, then 9, then 8.1.
		randomForce *= 0.9f;
		UnityEngine.Quaternion euler = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 1000, 0) * UnityEngine.Time.deltaTime);
		// Scales the quaternion's x component, not an angle in degrees.
		euler.x *= 0.005f;
		rigidbody.MoveRotation(rigidbody.rotation * euler);
		if(UnityEngine.Time.time > savedCounter + 2)
		{
			UnityEngine.Object.Destroy(gameObject.collider);
			uiTransform.Find("SavedPlane").animation.Play("animUIDynamicScaleShort");
			scoreControllerScript.AddScore(1);
			scoreControllerScript.goals = scoreControllerScript.goals + 1;
			// Every fifth save steps up the game. At 5 and 10 goals the shot speed rises by 10, so
			// 40 becomes 50 and then 60. From 15 goals on it rises by 5.
			if(scoreControllerScript.goals % 5 == 0)
			{
				scoreControllerScript.scoreMultiplier = scoreControllerScript.scoreMultiplier + 1;
				if(scoreControllerScript.goals < 15)
				{
					shot.speed = shot.speed + 10;
				}
				else
				{
					shot.speed = shot.speed + 5;
				}
				shot.playerSpeed = shot.playerSpeed + 0.5f;
				uiTransform.Find("SavedPlane").animation["animUIDynamicScaleShort"].speed = uiTransform.Find("SavedPlane").animation["animUIDynamicScaleShort"].speed + 0.6f;
				force += 100;
			}
			// Closes the window, so a ball that lingers is saved only once.
			savedCounter = System.Single.PositiveInfinity;
		}
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		if(other.collider.name == "Goal")
		{
			force = 500;
			// Spawns a random crack prefab where the ball first touched the goal.
			UnityEngine.GameObject go = (UnityEngine.GameObject)Object.Instantiate(glassCrack[UnityEngine.Random.Range(0, glassCrack.Length)], other.contacts[0].point, UnityEngine.Quaternion.identity);
			UnityEngine.Quaternion rotation = go.transform.rotation;
			UnityEngine.Vector3 angles = rotation.eulerAngles;
			angles.x = 270;
			rotation.eulerAngles = angles;
			go.transform.rotation = rotation;
			UnityEngine.AudioSource.PlayClipAtPoint(glassSound, transform.position);
			CameraShake.IncreaseMagnitude(2);
			uiTransform.Find("GoalPlane").animation.Play("animUIDynamicScale");
			scoreControllerScript.scoreMultiplier = 1;
			// These match Shot's constructor defaults, so a goal returns the shooter to its
			// starting pace.
			shot.speed = 40;
			shot.playerSpeed = 1;
			// AddScore keeps best at or above the current score, so this holds when this run set
			// or matched the best.
			if(scoreControllerScript.GetBest() <= scoreControllerScript.GetScore())
			{
				scoreControllerScript.RecordBest();
				UnityEngine.GameObject GPGSController = UnityEngine.GameObject.Find("GPGSController");
				if(GPGSController)
				{
					GPGSController.SendMessage("ReportScore", scoreControllerScript.GetBest());
				}
				else
				{
					UnityEngine.Debug.Log("Not Found");
				}
			}
			// The menu appears after GameOver's two-second delay. The ball itself is destroyed at
			// once below.
			gameover.Gameover();
			if(OptionsManager.isVibration)
			{
				UnityEngine.Handheld.Vibrate();
			}
			AdMobManager.instance.show();
			UnityEngine.Object.Destroy(gameObject);
		}
		else if(other.collider.name == "Glove")
		{
			other.gameObject.animation.Play("animGloveWobble");
			audio.clip = gloveSound;
			audio.Play();
			// Kicks the ball back along +z using the shared force, which grows with the saves.
			rigidbody.AddForce(new UnityEngine.Vector3(0, 0, force));
		}
		else if(other.collider.name == "Ground")
		{
			audio.clip = ballSound;
			audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
			audio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
