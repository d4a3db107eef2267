// Stand-in for the ParticleAttractor plugin script: a component holding the particle systems whose particles fly to it (nothing is simulated here).
using System.Collections.Generic;
using UnityEngine;

public class ParticleAttractor : MonoBehaviour
{
    public List<ParticleSystem> particleSystems = new List<ParticleSystem>();
    public float speed = 5f;
}
