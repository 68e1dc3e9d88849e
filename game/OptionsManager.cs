/*
 * Holds the player's options as static flags, all true by default, so they last across scene
 * loads. Vibration is read by BallController, countdown by CountdownMethods and glove height by
 * GloveControls. Each setter just stores its argument.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class OptionsManager : UnityEngine.MonoBehaviour 
{
	[System.NonSerialized]
	public static System.Boolean isVibration = ((System.Boolean)(true));
	[System.NonSerialized]
	public static System.Boolean isCountdown = ((System.Boolean)(true));
	[System.NonSerialized]
	public static System.Boolean isGloveCentered = ((System.Boolean)(true));
	public virtual void SetVibrationOn(System.Boolean val)
	{
		isVibration = ((System.Boolean)(val));
	}

	public virtual void SetCountdownOn(System.Boolean val)
	{
		isCountdown = ((System.Boolean)(val));
	}

	public virtual void SetGloves(System.Boolean val)
	{
		isGloveCentered = ((System.Boolean)(val));
	}

	public virtual void Main()
	{
	}
}
