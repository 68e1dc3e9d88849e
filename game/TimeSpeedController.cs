/*
 * Changes the time scale from the keypad, only in the editor on Windows or macOS. Plus adds 1 and
 * minus subtracts 1, so 1 goes to 2, then 3. Multiply resets it to 1. Each change is logged.
 * Pressing minus at 1 gives 0, which stops scaled time.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TimeSpeedController : UnityEngine.MonoBehaviour 
{
	public virtual void Update()
	{
		if((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.KeypadPlus))
		{
			UnityEngine.Time.timeScale = UnityEngine.Time.timeScale + 1;
			UnityEngine.Debug.Log("Current Timescale: " + UnityEngine.Time.timeScale);
		}
		else if((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.KeypadMinus))
		{
			UnityEngine.Time.timeScale = UnityEngine.Time.timeScale - 1;
			UnityEngine.Debug.Log("Current Timescale: " + UnityEngine.Time.timeScale);
		}
		else if((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.KeypadMultiply))
		{
			UnityEngine.Time.timeScale = 1;
			UnityEngine.Debug.Log("Current Timescale: " + UnityEngine.Time.timeScale);
		}
	}

	public virtual void Main()
	{
	}
}
