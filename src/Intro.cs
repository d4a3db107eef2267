/*
 * Plays an intro slideshow. Start makes every image transparent, stops the music and waits for the
 * scene cover's uncovered event. After that, each image fades in after a delay and plays its
 * matching music clip, one after another. Pressing skip cuts the current wait short and halves the
 * fade; once all images are shown, skip disables gamePanel and destroys the intro object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{
    public float fadeInDuration = 1.0f; // Duration of the fade-in effect in seconds
    public float imageDelay = 1.0f;
    public List<Image> images;
    public List<string> musicClips;
    public Button gamePanel;
    private int currentImage = 0;
    private bool canAnimate = false;

    private const float minVolume = 40f;

    private bool skip;
   

    void Awake()
    {
       
    }

    // Start is called before the first frame update
    protected void Start()
    {
        foreach (Image imageToSetClear in images)
        {
            Color color = imageToSetClear.color;
            color.a = 0;
            imageToSetClear.color = color;
        }

        GameService.AudioManager.StopMusic();
        // The handler unsubscribes itself, so only the first uncover starts the slideshow.
        GameService.SceneManager.sceneCover.onUncovered += OnSceneCoverUncovered;
    }

    private void OnSceneCoverUncovered()
    {
        GameService.SceneManager.sceneCover.onUncovered -= OnSceneCoverUncovered;
        canAnimate = true;
        StartCoroutine(AnimateNextImage());
    }

    public void OnSkipButton()
    {
        if (!canAnimate)
        {
            return;
        }

        // While images remain, skip only sets a flag that the running coroutine reads; after the
        // last image it ends the intro.
        if (currentImage < images.Count)
        {
            skip = true;

        }
        else
        {
            OnAnimationEnd();
        }
    }

    private void OnAnimationEnd()
    {
        
        gamePanel.interactable = false;
        Destroy(gameObject);
    }

    IEnumerator AnimateNextImage()
    {
    
        // The timer counts down inside the WaitUntil predicate, once per frame.
        float timer = imageDelay;
  
        yield return new WaitUntil(() =>
        {
            timer -= Time.deltaTime;
            return timer <= 0 || skip;
        });

        if (skip)
        {
            images[currentImage].DOFade(1f, fadeInDuration / 2f);
        }
        else
        {
            images[currentImage].DOFade(1f, fadeInDuration);
        }

        // musicClips is indexed in step with images, so it needs at least as many entries.
        GameService.AudioManager.PlayMusic(musicClips[currentImage]);
       
        // A skip press during the fade moves on at once, without waiting for full opacity.
        yield return new WaitUntil(() =>images[currentImage].color.a == 1 || skip);
        skip = false;
        currentImage++;
        if (currentImage < images.Count)
        {
            // Each image starts a fresh coroutine for the next one, which chains the slideshow
            // until the list ends.
            StartCoroutine(AnimateNextImage());
        }
    }
}
