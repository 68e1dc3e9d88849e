/*
 * Moves a pair of gloves with the player's finger. Start sets both gloves to one of two heights,
 * chosen by OptionsManager.isGloveCentered. Update moves the parent transform only while a touch
 * is moving and the gloves are not paused. FreezeGloves sets the paused flag, and GameOver sends
 * it by message.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GloveControls : UnityEngine.MonoBehaviour 
{
	public System.Single yLimit;
	public UnityEngine.Transform gloveLeft;
	public UnityEngine.Transform gloveRight;
	public UnityEngine.Transform glovesTarget;
	private UnityEngine.Transform t;
	private System.Boolean isPaused;
	public virtual void Awake()
	{
		t = ((UnityEngine.Transform)(this.transform));
		isPaused = ((System.Boolean)(false));
	}

	public virtual void Start()
	{
		UnityEngine.Vector3 leftPosition = gloveLeft.localPosition;
		UnityEngine.Vector3 rightPosition;
		if(OptionsManager.isGloveCentered)
		{
			// The centred option uses the lower height. Both gloves get the same y.
			leftPosition.y = ((System.Single)(-0.2821016f));
			gloveLeft.localPosition = leftPosition;
			rightPosition = gloveRight.localPosition;
			rightPosition.y = ((System.Single)(-0.2821016f));
			gloveRight.localPosition = rightPosition;
		}
		else
		{
			leftPosition.y = ((System.Single)(0.6935802f));
			gloveLeft.localPosition = leftPosition;
			rightPosition = gloveRight.localPosition;
			rightPosition.y = ((System.Single)(0.6935802f));
			gloveRight.localPosition = rightPosition;
		}
	}

	public virtual void Update()
	{
		if(((System.Int32)(UnityEngine.Input.touchCount)) > ((System.Int32)(0)))
		{
			if(UnityEngine.Input.GetTouch(((System.Int32)(0))).phase == UnityEngine.TouchPhase.Moved && !isPaused)
			{
				// Projects the screen point five units in front of the main camera.
				t.position = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, ((float)(5))));
				UnityEngine.Vector3 position = t.position;
				// Fixes the depth so the gloves stay on one plane.
				position.z = ((System.Single)(5f));
				t.position = position;
				// Clamps the height from below, so the gloves never go under yLimit.
				if(!(t.position.y >= yLimit))
				{
					position = t.position;
					position.y = ((System.Single)(this.yLimit));
					t.position = position;
				}
				// Both gloves face the shared target. The steps below then zero their x and y
				// Euler angles, leaving only the z roll.
				gloveLeft.LookAt(glovesTarget, UnityEngine.Vector3.forward);
				gloveRight.LookAt(glovesTarget, UnityEngine.Vector3.forward);
				UnityEngine.Quaternion rotation = gloveLeft.rotation;
				UnityEngine.Vector3 angles = rotation.eulerAngles;
				angles.x = ((System.Single)(0));
				rotation.eulerAngles = angles;
				gloveLeft.rotation = rotation;
				rotation = gloveLeft.rotation;
				angles = rotation.eulerAngles;
				angles.y = ((System.Single)(0));
				rotation.eulerAngles = angles;
				gloveLeft.rotation = rotation;
				rotation = gloveRight.rotation;
				angles = rotation.eulerAngles;
				angles.x = ((System.Single)(0));
				rotation.eulerAngles = angles;
				gloveRight.rotation = rotation;
				rotation = gloveRight.rotation;
				angles = rotation.eulerAngles;
				angles.y = ((System.Single)(0));
				rotation.eulerAngles = angles;
				gloveRight.rotation = rotation;
			}
		}
	}

	public virtual void FreezeGloves(System.Boolean val)
	{
		isPaused = val;
	}

	public virtual void Main()
	{
	}
}
