/*
 * On each Fire1 press, converts the mouse position to world space and spawns a pooled tap effect
 * there, parented under this object.
 */
using Ez.Pooly;
using UnityEngine;

public class TapFX : MonoBehaviour
{

	public GameObject tapFxPrefab;

	public Camera camera;
	
	void Update () {
		if (Input.GetButtonDown("Fire1")) {
			var worldPos = camera.ScreenToWorldPoint(Input.mousePosition);
			// Flattens the point onto z = 0, whatever the camera's depth.
			worldPos.z = 0f;
			SpawnFX(worldPos);
		}
	}
	
	void SpawnFX(Vector3 pos)
	{
		Transform tapFx = Pooly.Spawn(tapFxPrefab.transform, pos, Quaternion.identity);
		tapFx.parent = transform;
		tapFx.transform.position = pos;
	}
}
