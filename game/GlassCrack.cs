/*
 * Destroy removes the whole crack object this component is attached to.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GlassCrack : UnityEngine.MonoBehaviour 
{
	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
