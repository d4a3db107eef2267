/*
 * Serializable music track settings that wrap an AudioSource assigned by the audio manager. Volume
 * and pitch are randomized on each play, and a normal stop fades out over two seconds.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class Music
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)] public float volume = 1f;
    [Range(0.5f, 1.5f)] public float pitch = 1f;
    
    [Range(0f, 0.5f)] public float volumeShaking = 0.1f;
    [Range(0f, 0.5f)] public float pitchShaking = 0.1f;

    private AudioSource source;

    public AudioSource Source
    {
        get => source;
        set
        {
            source = value;
            source.clip = clip;
        }
    }

    public void SetupSource(bool loop)
    {
        // Randomizes around the base value: volumeShaking 0.1 gives a factor between 0.95 and
        // 1.05, so a volume of 0.8 lands between 0.76 and 0.84.
        source.volume = volume * (1f + UnityEngine.Random.Range(-volumeShaking / 2f, volumeShaking / 2f));
        source.pitch = pitch * (1f + UnityEngine.Random.Range(-pitchShaking / 2f, pitchShaking / 2f));
        source.loop = loop;
    }

    public void Play(bool loop = false)
    {
        source.volume = volume;
        SetupSource(loop);
        source.Play();
    }

    public void PlayDelayed(bool loop = false, float delay = 0.1f)
    {
        SetupSource(loop);
        source.PlayDelayed(delay);
    }

    public void PlayOneShot()
    {
        SetupSource(false);
        source.PlayOneShot(clip);
    }

    public void Stop(bool immediately = false)
    {
        if (immediately)
        {
            source.Stop();
        }
        else
        {
            // Without immediately, DOTween fades the source to silence over two seconds and then
            // stops it; volume stays at 0 until the next play sets it again.
            source.DOFade(0, 2f).onComplete += source.Stop;
        }
    }
    
    public void Pause()
    {
        source.Pause();
    }

    public void UnPause()
    {
        source.UnPause();
    }
}
