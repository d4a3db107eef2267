/*
 * Recolours a list of particle systems from a main and a secondary colour. Each entry's
 * GradientType picks the method: COLOR_START sets the start colour, LIGHT tints a Light on the
 * same object, and the other types build a colour-over-lifetime gradient from matching colour and
 * alpha key tables. Each branch starts the system if it is not already playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ColorParticle : MonoBehaviour {
    [Serializable]
    public struct ColorChanger {
        public GradientType type;
        public ParticleSystem system;
    }

    [Serializable]
    public enum GradientType {
        SECONDARY_MAIN,
        WHITE_SECONDARY_MAIN,
        SECONDARY_MAIN_ALPHA_GRADIENT,
        COLOR_START,
        LIGHT,
        WHITE_MAIN
    }

    public List<ColorChanger> colorParticlesList;

    public void AssignColors(Color main, Color secondary) {
        colorParticlesList.ForEach(changer => AssignColor(changer, main, secondary));
    }

    private void AssignColor(ColorChanger changer, Color main, Color secondary) {
        // GetComponent on the system's own object returns that same system, so ps and
        // changer.system refer to one system.
        var ps = changer.system.GetComponent<ParticleSystem>();
        switch (changer.type) {
            case GradientType.COLOR_START:
                var mainModule = ps.main;
                mainModule.startColor = new ParticleSystem.MinMaxGradient(main);
                if (!ps.isPlaying) {
                    ps.Play();
                }

                break;
            case GradientType.LIGHT:
                // This needs a Light component on the particle system's GameObject.
                changer.system.GetComponent<Light>().color = main;
                if (!ps.isPlaying) {
                    // Play(true) also starts any child particle systems.
                    ps.Play(true);
                }

                break;
            default:
                var col = ps.colorOverLifetime;
                // The module is enabled so the gradient takes effect even if the module is
                // switched off in the prefab.
                col.enabled = true;

                Gradient gradient = new Gradient();
                gradient.SetKeys(
                    CreateColorKey(changer, main, secondary),
                    CreateAlphaKey(changer)
                );
                // The Gradient converts implicitly to a MinMaxGradient here.
                col.color = gradient;
                if (!ps.isPlaying) {
                    ps.Play();
                }

                break;
        }
    }

    /// <summary>
    /// Key times are normalised lifetime, from 0 at birth to 1 at death. SECONDARY_MAIN and
    /// SECONDARY_MAIN_ALPHA_GRADIENT share colours and differ only in alpha.
    /// </summary>
    private GradientColorKey[] CreateColorKey(ColorChanger changer, Color main, Color secondary) {
        switch (changer.type) {
            case GradientType.SECONDARY_MAIN:
                return new GradientColorKey[] {
                    new GradientColorKey(secondary, 0.0f),
                    new GradientColorKey(main, 1.0f)
                };
            case GradientType.WHITE_SECONDARY_MAIN:
                return new GradientColorKey[] {
                    new GradientColorKey(Color.white, 0.0f),
                    new GradientColorKey(secondary, 0.5f),
                    new GradientColorKey(main, 1.0f)
                };
            case GradientType.SECONDARY_MAIN_ALPHA_GRADIENT:
                return new GradientColorKey[] {
                    new GradientColorKey(secondary, 0.0f),
                    new GradientColorKey(main, 1.0f)
                };
            case GradientType.WHITE_MAIN:
                return new GradientColorKey[] {
                    new GradientColorKey(Color.white, 0.0f),
                    new GradientColorKey(main, 1.0f)
                };
            default:
                // COLOR_START and LIGHT never reach this point, because AssignColor handles them
                // before building a gradient.
                throw new ArgumentOutOfRangeException();
        }
    }
    
    /// <summary>
    /// SECONDARY_MAIN fades out linearly. SECONDARY_MAIN_ALPHA_GRADIENT fades in to full at 0.3,
    /// falls to 0.7 by 0.7 and fades out at 1. WHITE_MAIN stays opaque until 0.9, then fades out.
    /// </summary>
    private static GradientAlphaKey[] CreateAlphaKey(ColorChanger changer) {
        switch (changer.type) {
            case GradientType.SECONDARY_MAIN:
                return new GradientAlphaKey[] {
                    new GradientAlphaKey(1.0f, 0.0f),
                    new GradientAlphaKey(0.0f, 1.0f)
                };
            case GradientType.WHITE_SECONDARY_MAIN:
                return new GradientAlphaKey[] {
                    new GradientAlphaKey(1.0f, 0.0f),
                    new GradientAlphaKey(1.0f, 1.0f)
                };
            case GradientType.SECONDARY_MAIN_ALPHA_GRADIENT:
                return new GradientAlphaKey[] {
                    new GradientAlphaKey(0.0f, 0.0f),
                    new GradientAlphaKey(1.0f, 0.3f),
                    new GradientAlphaKey(0.7f, 0.7f),
                    new GradientAlphaKey(0.0f, 1.0f)
                };
            case GradientType.WHITE_MAIN:
                return new GradientAlphaKey[] {
                    new GradientAlphaKey(1.0f, 0.0f),
                    new GradientAlphaKey(1.0f, 0.9f),
                    new GradientAlphaKey(0.0f, 1.0f)
                };
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}
