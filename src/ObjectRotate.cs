using UnityEngine;

public class ObjectRotate : MonoBehaviour
{
	public bool isReverse = true;

	float speed = 50f;



    // Update is called once per frame
    void Update()
    {
		transform.Rotate(Vector3.forward * (isReverse ? speed : -speed) * Time.deltaTime);
	}
}
