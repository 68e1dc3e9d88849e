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
		t = ((UnityEngine.Transform)(((UnityEngine.Component)(this)).transform));
	}

	public virtual void Update()
	{
		if(((UnityEngine.Object)(target)))
		{
			t.position = target.position + offset;
		}
		else
		{
			// With no target, the object is moved to y -10 to keep it out of view.
			t.position = new UnityEngine.Vector3(((float)(0)), ((float)(-10)), ((float)(0)));
		}
	}

	public virtual void Main()
	{
	}
}
