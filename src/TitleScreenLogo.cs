/*
 * Plays the logo sting and animation, then loads scene 1 when the animation completes.
 */
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreenLogo : MonoBehaviour
{
	public SkeletonAnimation spine;
	
	public AudioSource sound; 
	
	private const float minVolume = 40f;

	void Awake()
	{
		// Caps the frame rate at 60 from the first scene onward.
		Application.targetFrameRate = 60;
	}

	IEnumerator Start () {
		SceneManager.SetActiveScene(gameObject.scene);

		// Maps the stored volume v to (v + 40) / 40: 0 gives 1, -20 gives 0.5, and -40 or lower
		// gives 0 or less, so the sound is skipped.
		var volume = (PlayerPrefs.GetFloat("MAIN_SOUNDS_VOLUME_KEY", SettingsPopup.defaultVolume) + minVolume) / minVolume;
		if (volume > 0f)
		{
			sound.volume = volume;
			sound.Play();
		}

		yield return new WaitForSeconds(0.25f);
		spine.gameObject.SetActive(true);
		// The handler is attached after a 0.25 s delay; the first completed animation entry
		// triggers the scene load.
		spine.AnimationState.Complete += OnLogoEnd;
	}
	
	private static void OnLogoEnd(TrackEntry trackEntry)
	{
		SceneManager.LoadScene(1);
	}
}
