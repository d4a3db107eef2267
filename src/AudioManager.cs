/*
 * Central audio playback. At Awake it gives every configured sound, popup sound and music track
 * its own child AudioSource and indexes them by name. Popup sounds share the sound index but are
 * routed to the popup mixer group. Playback calls look items up by name and log a warning when one
 * is missing. Only one music track is tracked at a time in currentMusic, and pause, resume and
 * stop act on that track. Saved music and sound volumes are applied to the mixer at start.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public Sound[] popupSounds;
    public Music[] musics;

    private Dictionary<string, Sound> soundsDict;
    private Dictionary<string, Music> musicsDict;
    private Dictionary<string, Music> popupDict;

    public Transform StickTargetTransform { get; set; }

    private Music currentMusic;

    public AudioMixerGroup masterMixer;
    public AudioMixerGroup musicMixer;
    public AudioMixerGroup soundMixer;
    public AudioMixerGroup popupMixer;

    private void Awake()
    {
        soundsDict = new Dictionary<string, Sound>();
        foreach (var s in sounds)
        {
            s.Source = CreateAudioSource("Sound " + s.name);
            s.Source.outputAudioMixerGroup = soundMixer;
            // Sounds and popup sounds share one dictionary, so a name repeated in either array
            // makes Add throw.
            soundsDict.Add(s.name, s);
        }

        foreach (var s in popupSounds)
        {
            s.Source = CreateAudioSource("Popup Sound " + s.name);
            s.Source.outputAudioMixerGroup = popupMixer;
            soundsDict.Add(s.name, s);
        }

        musicsDict = new Dictionary<string, Music>();
        foreach (var s in musics)
        {
            s.Source = CreateAudioSource("Music " + s.name);
            s.Source.outputAudioMixerGroup = musicMixer;
            musicsDict.Add(s.name, s);
        }
        
        // These strings must match the exposed parameter names of the mixer and the PlayerPrefs
        // keys.
        masterMixer.audioMixer.SetFloat("MUSIC_VOLUME_KEY", PlayerPrefs.GetFloat("MUSIC_VOLUME_KEY", SettingsPopup.defaultVolume));
        masterMixer.audioMixer.SetFloat("MAIN_SOUNDS_VOLUME_KEY", PlayerPrefs.GetFloat("MAIN_SOUNDS_VOLUME_KEY", SettingsPopup.defaultVolume));
    }

    private void Update()
    {
        if (StickTargetTransform != null)
        {
            // Moves this object, and with it every child AudioSource, to the target each frame.
            transform.position = StickTargetTransform.position;
        }
    }
    
    private AudioSource CreateAudioSource(string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(transform);
        var source = go.AddComponent<AudioSource>();
        source.playOnAwake = false;
        // Every source skips effects, listener effects and reverb zones, and never starts by
        // itself.
        source.bypassEffects = true;
        source.bypassListenerEffects = true;
        source.bypassReverbZones = true;
        return source;
    }

    public void PlaySound(string name, bool loop = false)
    {
        if (soundsDict.ContainsKey(name))
        {
            soundsDict[name].Play(loop);
        }
        else
        {
            Debug.LogWarning("AudioManager: Sound not found, " + name);
        }
    }
    
    public void PlaySoundWithDelay(string name, float delay, bool loop = false)
    {
        if (soundsDict.ContainsKey(name))
        {
            soundsDict[name].PlayDelayed(loop, delay);
        }
        else
        {
            Debug.LogWarning("AudioManager: Sound not found, " + name);
        }
    }

    public void PlayOneShot(string name)
    {
        if (soundsDict.ContainsKey(name))
        {
            soundsDict[name].PlayOneShot();
        }
        else
        {
            Debug.LogWarning("AudioManager: Sound not found, " + name);
        }
    }

    public void StopSound(string name)
    {
        if (soundsDict.ContainsKey(name))
        {
            // Unlike the play methods, an unknown name is ignored without a warning.
            soundsDict[name].Stop();
        }
    }
    
    public void StopAllSounds()
    {
        foreach (var sound in soundsDict.Values)
        {
            sound.Stop();
        }
    }

    public AudioSource GetAudioSource(string name)
    {
        if (soundsDict.ContainsKey(name))
        {
            return soundsDict[name].Source;
        }

        Debug.LogWarning("AudioManager: Sound not found, " + name);
        return null;
    }

    public void PlayMusic(string name)
    {
        if (musicsDict.ContainsKey(name))
        {
            if (currentMusic != null)
            {
                // Restarting the current track stops it at once; a different track fades out over
                // two seconds while the new one starts.
                currentMusic.Stop(currentMusic == musicsDict[name]);
            }
            musicsDict[name].Play(true);
            currentMusic = musicsDict[name];
        }
        else
        {
            Debug.LogWarning("AudioManager: Sound not found, " + name);
        }
    }

    public void PlayMusicIfNotPlaying(string name)
    {
        // Compared by name only, so a paused track with this name stays paused.
        if (currentMusic == null || currentMusic.name != name)
        {
            PlayMusic(name);
        }
    }
    
    public void PlayMusicWithDelay(string name, float delay)
    {
        if (musicsDict.ContainsKey(name))
        {
            if (currentMusic != null)
            {
                currentMusic.Stop(currentMusic == musicsDict[name]);
            }
            musicsDict[name].PlayDelayed(true, delay);
            currentMusic = musicsDict[name];
        }
        else
        {
            Debug.LogWarning("AudioManager: Sound not found, " + name);
        }
    }

    public void PauseMusic()
    {
        if (currentMusic != null)
        {
            currentMusic.Pause();
        }
    }

    public void UnPauseMusic()
    {
        if (currentMusic != null)
        {
            currentMusic.UnPause();
        }
    }

    public void StopMusic()
    {
        if (currentMusic != null)
        {
            currentMusic.Stop();
            // Cleared so that pause and resume do nothing and PlayMusicIfNotPlaying starts any
            // requested track.
            currentMusic = null;
        }
    }

    public void MuteSoundsForPopup(bool mute = true)
    {
        // Sets the exposed sounds volume to -80 dB, the mixer's silence floor, or back to 0 dB. It
        // acts on the mixer of the GameService audio manager rather than on this instance's
        // fields.
        GameService.AudioManager.masterMixer.audioMixer.SetFloat("SOUNDS_VOLUME_KEY", mute ? -80 : 0);
    }
}
