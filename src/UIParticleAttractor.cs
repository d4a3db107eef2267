/*
 * Attractor type for UI particles, taking all its behaviour from ParticleAttractor unchanged.
 */
using UnityEngine;

public class UIParticleAttractor : ParticleAttractor
{
}
