/*
 * Keeps this object at target's position plus offset. When the target is gone, for example after a
 * ball is destroyed, it parks the object at y = -10.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FollowTarget : UnityEngine.MonoBehaviour 
{
	public UnityEngine.Transform target;
	public UnityEngine.Vector3 offset;
	private UnityEngine.Transform t;
	public virtual void Awake()
	{
		t = transform;
	}

	public virtual void Update()
	{
		if(target)
		{
			t.position = target.position + offset;
		}
		else
		{
			t.position = new UnityEngine.Vector3(0, -10, 0);
		}
	}

	public virtual void Main()
	{
	}
}
