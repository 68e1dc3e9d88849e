/*
 * An empty component. Its Awake and Main do nothing.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class iPhoneDeviceSettings : UnityEngine.MonoBehaviour 
{
	public virtual void Awake()
	{
	}

	public virtual void Main()
	{
	}
}
