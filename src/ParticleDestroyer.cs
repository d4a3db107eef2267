/*
 * Destroys its GameObject after the particle system's main duration, or immediately when disabled.
 */
using System.Collections;
using UnityEngine;

public class ParticleDestroyer : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(GetComponent<ParticleSystem>().main.duration);
        Destroy(gameObject);
    }
    
    private void OnDisable()
    {
        Destroy(this.gameObject);
    }
}
