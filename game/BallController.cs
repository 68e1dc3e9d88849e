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
	private System.Single savedCounter;
	private GameOver gameover;
	private Shot shot;
	private System.Int32 best;
	public virtual void Awake()
	{
		uiTransform = ((UnityEngine.Transform)(((UnityEngine.GameObject)(UnityEngine.GameObject.Find("UI"))).GetComponent(typeof(UnityEngine.Transform))));
		scoreControllerScript = ((ScoreController)(((UnityEngine.GameObject)(UnityEngine.GameObject.Find("Score"))).GetComponent(typeof(ScoreController))));
		shot = ((Shot)(((UnityEngine.GameObject)(UnityEngine.GameObject.Find("Shooter"))).GetComponent(typeof(Shot))));
		gameover = ((GameOver)(((UnityEngine.GameObject)(UnityEngine.GameObject.Find("GameOverObject"))).GetComponent(typeof(GameOver))));
		// Start of the two-second window; a ball still alive after it counts as a save.
		savedCounter = UnityEngine.Time.time;
		((UnityEngine.Component)(this)).audio.pitch = ((System.Single)(UnityEngine.Random.Range(0.8f, 1.2f)));
	}

	public virtual void Start()
	{
		// Sideways push chosen once per ball; Start runs after Awake, so swerveAmount must already
		// be set on the prefab.
		randomForce = UnityEngine.Random.Range(-swerveAmount, swerveAmount);
		AdMobManager.instance.hide();
	}

	public virtual void FixedUpdate()
	{
		((UnityEngine.Component)(this)).rigidbody.AddForce(new UnityEngine.Vector3(randomForce, ((float)(0)), ((float)(0))));
		// Decays the swerve by 10% per physics step: 4 becomes 3.6, then 3.24, so the curve fades
		// out within a second or so.
		randomForce *= ((float)(0.9f));
		UnityEngine.Quaternion euler = UnityEngine.Quaternion.Euler(((UnityEngine.Vector3)(new UnityEngine.Vector3(((float)(0)), ((float)(1000)), ((float)(0))) * UnityEngine.Time.deltaTime)));
		euler.x *= ((float)(0.005f));
		((UnityEngine.Component)(this)).rigidbody.MoveRotation(((UnityEngine.Component)(this)).rigidbody.rotation * euler);
		// Survival for two seconds is the only thing that counts as a save; glove contact alone
		// scores nothing.
		if(UnityEngine.Time.time > (savedCounter + ((float)(2))))
		{
			// Removing the collider stops a ball that is already saved from later hitting the goal
			// and also ending the round.
			UnityEngine.Object.Destroy(((UnityEngine.Component)(this)).gameObject.collider);
			((UnityEngine.Component)(((UnityEngine.Transform)(uiTransform.Find("SavedPlane"))))).animation.Play("animUIDynamicScaleShort");
			scoreControllerScript.AddScore(1);
			scoreControllerScript.goals = scoreControllerScript.goals + 1;
			// Every fifth save (5, 10, 15...) raises the multiplier and the difficulty.
			if((System.Int32)(scoreControllerScript.goals) % ((System.Int32)(5)) == ((System.Int32)(0)))
			{
				scoreControllerScript.scoreMultiplier = scoreControllerScript.scoreMultiplier + 1;
				// Saves 5 and 10 add 10 to shot speed, later milestones only 5, so the early ramp
				// is steeper: 40, 50, 60, 65, 70...
				if(scoreControllerScript.goals < ((System.Int32)(15)))
				{
					shot.speed = shot.speed + 10;
				}
				else
				{
					shot.speed = shot.speed + 5;
				}
				shot.playerSpeed = shot.playerSpeed + ((float)(0.5f));
				((UnityEngine.Component)(((UnityEngine.Transform)(uiTransform.Find("SavedPlane"))))).animation["animUIDynamicScaleShort"].speed = ((UnityEngine.Component)(((UnityEngine.Transform)(uiTransform.Find("SavedPlane"))))).animation["animUIDynamicScaleShort"].speed + ((float)(0.6f));
				force += ((float)(100));
			}
			// Closes the window, so a ball that lingers is saved only once.
			savedCounter = System.Single.PositiveInfinity;
		}
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		if(((UnityEngine.Object)(other.collider)).name == "Goal")
		{
			// Goal resets the shared rebound force along with multiplier and speeds below, so the
			// next round starts at base difficulty.
			force = ((float)(500));
			UnityEngine.GameObject go = ((UnityEngine.GameObject)(Object.Instantiate(glassCrack[((System.Int32)(UnityEngine.Random.Range(0, glassCrack.Length)))], other.contacts[0].point, UnityEngine.Quaternion.identity)));
			UnityEngine.Quaternion rotation = go.transform.rotation;
			UnityEngine.Vector3 angles = rotation.eulerAngles;
			// Forces the crack decal to 270 on x so it lies flat against the glass whatever the
			// prefab rotation.
			angles.x = ((float)(270));
			rotation.eulerAngles = angles;
			go.transform.rotation = rotation;
			UnityEngine.AudioSource.PlayClipAtPoint(glassSound, ((UnityEngine.Component)(this)).transform.position);
			CameraShake.IncreaseMagnitude(((float)(2)));
			((UnityEngine.Component)(((UnityEngine.Transform)(uiTransform.Find("GoalPlane"))))).animation.Play("animUIDynamicScale");
			scoreControllerScript.scoreMultiplier = ((System.Int32)(1));
			shot.speed = ((System.Int32)(40));
			shot.playerSpeed = ((System.Single)(1));
			// Uses <=, so a score equal to the best is still recorded and reported.
			if(scoreControllerScript.GetBest() <= scoreControllerScript.GetScore())
			{
				scoreControllerScript.RecordBest();
				UnityEngine.GameObject GPGSController = ((UnityEngine.GameObject)(UnityEngine.GameObject.Find("GPGSController")));
				if(((UnityEngine.Object)(GPGSController)))
				{
					GPGSController.SendMessage("ReportScore", scoreControllerScript.GetBest());
				}
				else
				{
					UnityEngine.Debug.Log("Not Found");
				}
			}
			gameover.Gameover();
			if(OptionsManager.isVibration)
			{
				UnityEngine.Handheld.Vibrate();
			}
			AdMobManager.instance.show();
			// Destroying the ball ends its FixedUpdate, so no save can be counted after the goal.
			UnityEngine.Object.Destroy(((UnityEngine.Component)(this)).gameObject);
		}
		else if(((UnityEngine.Object)(other.collider)).name == "Glove")
		{
			other.gameObject.animation.Play("animGloveWobble");
			((UnityEngine.Component)(this)).audio.clip = gloveSound;
			((UnityEngine.Component)(this)).audio.Play();
			((UnityEngine.Component)(this)).rigidbody.AddForce(new UnityEngine.Vector3(((float)(0)), ((float)(0)), ((float)(force))));
		}
		else if(((UnityEngine.Object)(other.collider)).name == "Ground")
		{
			((UnityEngine.Component)(this)).audio.clip = ballSound;
			((UnityEngine.Component)(this)).audio.pitch = ((System.Single)(UnityEngine.Random.Range(0.8f, 1.2f)));
			((UnityEngine.Component)(this)).audio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
