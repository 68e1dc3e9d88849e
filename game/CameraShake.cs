/*
 * Shakes the camera by moving it a random distance around its resting pose, and the shake fades
 * over time. Start stores the instance in the static field, and IncreaseMagnitude relies on that,
 * so it only works once Start has run. Each call adds to the magnitude, capped at
 * maximumMagnitude.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CameraShake : UnityEngine.MonoBehaviour 
{
	public System.Single maximumMagnitude;
	public System.Single baseTranslationFactor;
	public System.Single baseRotationFactor;
	public System.Single decreaseRate;
	[System.NonSerialized]
	public static CameraShake cameraShake;
	private System.Single currentMagnitude;
	private UnityEngine.Vector3 originalPosition;
	private UnityEngine.Quaternion originalRotation;
	private UnityEngine.Transform t;
	public CameraShake()
	{
		maximumMagnitude = 1;
		baseTranslationFactor = 0.01f;
		baseRotationFactor = 0.01f;
		decreaseRate = 1;
	}

	public virtual void Start()
	{
		t = this.transform;
		cameraShake = this;
		originalPosition = t.position;
		originalRotation = t.rotation;
	}

	public virtual void LateUpdate()
	{
		if(currentMagnitude > 0)
		{
			// In the menu scene the resting pose is read again each frame, so a moving camera
			// shakes around wherever it is now.
			if(UnityEngine.Application.loadedLevelName == "MenuScene")
			{
				originalPosition = t.position;
				originalRotation = t.rotation;
			}
			t.position = originalPosition + UnityEngine.Random.insideUnitSphere * baseTranslationFactor * currentMagnitude;
			// With the defaults, a magnitude of 1 fading at rate 1 lasts one second.
			currentMagnitude -= decreaseRate * UnityEngine.Time.deltaTime;
			// Back to the resting pose once the shake has run out.
			if(currentMagnitude <= 0)
			{
				t.position = originalPosition;
			}
		}
		else
		{
			currentMagnitude = 0;
		}
	}

	public static void IncreaseMagnitude(System.Single amount)
	{
		cameraShake.currentMagnitude = cameraShake.currentMagnitude + amount;
		// With the default cap of 1, the goal's IncreaseMagnitude(2) gives a magnitude of 1.
		cameraShake.currentMagnitude = UnityEngine.Mathf.Min(cameraShake.currentMagnitude, cameraShake.maximumMagnitude);
	}

	public virtual void Main()
	{
	}
}
