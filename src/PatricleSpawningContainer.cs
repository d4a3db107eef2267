/*
 * Base for behaviours that spawn particle prefabs at a world position, parented under the object
 * named Particles Camera, which is found at Start.
 */
using UnityEngine;

public class PatricleSpawningContainer : VelravexBehaviour
{
	private Transform particleCamera;

	private void Start()
	{
		particleCamera = GameObject.Find("Particles Camera").transform;
	}

	protected void ShowParticle(GameObject particlePrefab, Vector3 position)
	{
		GameObject obj = Instantiate(particlePrefab, particleCamera);
		obj.transform.position = position;
	}
}
