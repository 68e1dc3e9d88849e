/*
 * Places one torch for each object tagged TorchPosition. The prefab and the position are each
 * chosen at random, so some positions can get several torches and others none. Each torch is
 * offset by up to 10 units in a random direction. torches must not be empty.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TorchManager : UnityEngine.MonoBehaviour 
{
	public UnityEngine.GameObject[] torches;
	private UnityEngine.GameObject[] torchPositions;
	public virtual void Awake()
	{
		torchPositions = UnityEngine.GameObject.FindGameObjectsWithTag("TorchPosition");
	}

	public virtual void Start()
	{
		foreach(UnityEngine.GameObject torchPos in torchPositions)
		{
			System.Int32 torch = UnityEngine.Random.Range(0, torches.Length);
			System.Int32 pos = UnityEngine.Random.Range(0, torchPositions.Length);
			UnityEngine.Vector3 randomizer = UnityEngine.Random.insideUnitSphere * 10;
			UnityEngine.Object.Instantiate(torches[torch], torchPositions[pos].transform.position + randomizer, UnityEngine.Quaternion.identity);
		}
	}

	public virtual void Main()
	{
	}
}
