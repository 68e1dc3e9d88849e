/*
 * Shoots balls toward the player and controls the shooter's visuals. ShootOnce spawns a ball with
 * a random sideways and upward speed and a forward speed of -speed. It points the shadow at the
 * ball and destroys the ball after three seconds. BallController changes speed and playerSpeed as
 * saves pile up and resets them on a goal. The show and hide methods switch the ball the shooter
 * holds, the ball in flight and the character's fade.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Shot : UnityEngine.MonoBehaviour 
{
	public UnityEngine.GameObject ball;
	public System.Single speed;
	public UnityEngine.Vector2 swerveRange;
	public System.Single playerSpeed;
	private UnityEngine.Vector2 randomForce;
	public FollowTarget ballShadow;
	public UnityEngine.Transform instantiateTransform;
	public UnityEngine.Animation animationTarget;
	public UnityEngine.GameObject futbolcu;
	private UnityEngine.GameObject go;
	public Shot()
	{
		speed = 40;
		playerSpeed = 1;
	}

	public virtual void Start()
	{
	}

	public virtual System.Collections.IEnumerator UpdateAnimation()
	{
		// Waits for the length of the "angry" clip, then kicks at the current playerSpeed.
		yield return new UnityEngine.WaitForSeconds(animationTarget["angry"].length);
		animationTarget["Kick"].speed = playerSpeed;
		animationTarget.Play("Kick");
	}

	public virtual void ShootOnce()
	{
		randomForce.x = UnityEngine.Random.Range(-swerveRange.x, swerveRange.x);
		// Upward speed runs from 3 to swerveRange.y.
		randomForce.y = UnityEngine.Random.Range(3, swerveRange.y);
		go = (UnityEngine.GameObject)Object.Instantiate(ball, instantiateTransform.position, UnityEngine.Quaternion.identity);
		go.rigidbody.velocity = new UnityEngine.Vector3(randomForce.x, randomForce.y, -speed);
		ballShadow.target = go.transform;
		// go still holds the last ball after this, so the methods below check that it still
		// exists.
		UnityEngine.Object.Destroy(go, 3);
	}

	public virtual void ShowBall()
	{
		instantiateTransform.renderer.enabled = true;
	}

	public virtual void HideBall()
	{
		instantiateTransform.renderer.enabled = false;
	}

	public virtual void ShowShootingBall()
	{
		if(go)
		{
			go.transform.renderer.enabled = true;
		}
	}

	public virtual void HideShootingBall()
	{
		if(go)
		{
			go.transform.renderer.enabled = false;
		}
	}

	public virtual void ShowCharacter()
	{
		// Fades the character in over half a second. HideCharacter fades it out the same way.
		iTween.FadeTo(futbolcu, 1, 0.5f);
	}

	public virtual void HideCharacter()
	{
		iTween.FadeTo(futbolcu, 0, 0.5f);
	}

	public virtual void Main()
	{
	}
}
