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
		speed = ((System.Single)(40));
		playerSpeed = ((System.Single)(1));
	}

	public virtual void Start()
	{
	}

	public virtual System.Collections.IEnumerator UpdateAnimation()
	{
		// Waits for the angry clip to finish, then plays the kick at playerSpeed, which rises by
		// 0.5 every five saves.
		yield return new UnityEngine.WaitForSeconds(animationTarget["angry"].length);
		animationTarget["Kick"].speed = playerSpeed;
		animationTarget.Play("Kick");
	}

	public virtual void ShootOnce()
	{
		randomForce.x = UnityEngine.Random.Range(-swerveRange.x, swerveRange.x);
		// Lift is at least 3, so swerveRange.y should be 3 or more.
		randomForce.y = UnityEngine.Random.Range(((System.Single)(3)), swerveRange.y);
		go = ((UnityEngine.GameObject)(Object.Instantiate(ball, instantiateTransform.position, UnityEngine.Quaternion.identity)));
		// Negative z sends the ball toward the goal; speed starts at 40 and rises with saves.
		go.rigidbody.velocity = new UnityEngine.Vector3(randomForce.x, randomForce.y, -speed);
		ballShadow.target = go.transform;
		// Balls are destroyed after three seconds, one second past the two-second save check.
		UnityEngine.Object.Destroy(go, ((System.Single)(3)));
	}

	public virtual void ShowBall()
	{
		((UnityEngine.Component)(instantiateTransform)).renderer.enabled = ((System.Boolean)(true));
	}

	public virtual void HideBall()
	{
		((UnityEngine.Component)(instantiateTransform)).renderer.enabled = ((System.Boolean)(false));
	}

	public virtual void ShowShootingBall()
	{
		if(((UnityEngine.Object)(go)))
		{
			((UnityEngine.Component)(go.transform)).renderer.enabled = ((System.Boolean)(true));
		}
	}

	public virtual void HideShootingBall()
	{
		if(((UnityEngine.Object)(go)))
		{
			((UnityEngine.Component)(go.transform)).renderer.enabled = ((System.Boolean)(false));
		}
	}

	public virtual void ShowCharacter()
	{
		iTween.FadeTo(futbolcu, ((float)(1)), ((float)(0.5f)));
	}

	public virtual void HideCharacter()
	{
		iTween.FadeTo(futbolcu, ((float)(0)), ((float)(0.5f)));
	}

	public virtual void Main()
	{
	}
}
