/*
 * Serializable sound effect settings holding a clip, a base volume and pitch, and a random spread
 * for each. The audio manager assigns the AudioSource, after which every play call randomizes
 * volume and pitch before starting. Unlike Music, stopping is always immediate.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound
{
    /// <summary>
    /// Names passed to the audio manager's play methods; each must equal the name field of a
    /// configured Sound, or the manager only logs a warning.
    /// </summary>
    public const string TAP_BUTTON = "tap_button";
    public const string OPEN_GATE = "gate_open";
    public const string CLOSE_GATE = "gate_close";
    public const string QUEST_COMPLETED = "quest_completed";
    public const string QUEST_REWARD_CLAIM = "quest_reward_claim";
    public const string DIALOG_SHOW = "dialog_show";
    public const string DIALOG_NEXT = "dialog_next";
    public const string OPEN_POPUP = "open_popup";
    public const string CLOSE_POPUP = "close_popup";
    public const string TIME_FASTFORWARD = "time_fastforward";
    public const string PRODUCE_COINS = "produce_coins";
    public const string BUILD_BUILDING = "build_building";
    public const string BUILDING_MILESTONE_REACHED = "building_milestone_reached";
    public const string BUILDING_PANEL_ROLL = "building_panel_roll";
    public const string BUILDING_UPGRADE_TAP = "building_upgrade_tap";
    public const string UNIT_LEVEL_UP = "unit_level_up";
    public const string UNIT_TIER_UP = "unit_tier_up";
    public const string HERO_SKILL_FAIL = "hero_skill_fail";
    public const string HERO_SKILL_CAST = "hero_skill_cast";
    public const string HERO_UNLOCKED = "hero_unlocked";
    public const string HERO_LEVEL_UP = "hero_level_up";
    public const string BATTLE_START = "battle_start";
    public const string BATTLE_VICTORY = "battle_victory";
    public const string BATTLE_DEFEAT = "battle_defeat";
    public const string ADVENTURE_PROGRESS = "adventure_progress_popup";
    public const string ADVENTURE_CLOUD_DESTROYED = "adventure_cloud_destroyed";
    public const string ADVENTURE_CLEARED = "adventure_cleared";
    public const string ADVENTURE_SCROLL_PICKUP = "adventure_scroll_pickup";
    public const string ADVENTURE_KEY_PICKUP = "adventure_key_pickup";
    public const string ADVENTURE_KEY_PICKUP_SLOT = "adventure_key_pickup_slot";
    public const string ADVENTURE_ELEMENT_ENEMY_SHOW = "adventure_element_enemy_show";
    public const string ADVENTURE_ELEMENT_CHEST_SHOW = "adventure_element_chest_show";
    public const string KINGDOM_GODIVA_DESTROYED = "godiva_destroyed";
    public const string KINGDOM_WIZARD_TOWER_UNLOCKED = "wizard_tower_unlocked";
    public const string ARTIFACT_CLICKED = "artifact_clicked";
    public const string CHEST_APPEARING = "chest_appearing";
    public const string CHEST_OPENING = "chest_open";
    public const string CHEST_LOOP = "chest_loop";
    public const string CHEST_CLOSED_IDLE = "chest_closed_idle";
    public const string CHEST_SUMMARY = "chest_summary";
    public const string CARD_SHOW = "card_show";
    public const string CARD_UNLOCKED = "card_unlocked";
    public const string CARD_DUPLICATE = "card_duplicate";

    public string name;
    public AudioClip clip;

    /// <summary>
    /// These Range limits only constrain editing in the Inspector; values set from code are not
    /// clamped.
    /// </summary>
    [Range(0f, 1f)] public float volume = 1f;
    [Range(0.5f, 1.5f)] public float pitch = 1f;

    [Range(0f, 0.5f)] public float volumeShaking = 0.1f;
    [Range(0f, 0.5f)] public float pitchShaking = 0.1f;

    /// <summary>
    /// Must be assigned through Source before any play or stop call, since those calls use it
    /// directly.
    /// </summary>
    private AudioSource source;

    public AudioSource Source
    {
        get => source;
        set
        {
            source = value;
            // The clip is copied at assignment, so changing clip afterwards does not affect the
            // source until Source is set again.
            source.clip = clip;
        }
    }

    public void Play(bool loop = false)
    {
        SetupSource(loop);
        // Play restarts the source's single clip, while PlayOneShot below layers another copy over
        // whatever is already playing.
        source.Play();
    }

    public void PlayDelayed(bool loop = false, float delay = 0.1f)
    {
        SetupSource(loop);
        // The delay is in seconds and defaults to 0.1.
        source.PlayDelayed(delay);
    }

    public void PlayOneShot()
    {
        SetupSource(false);
        source.PlayOneShot(clip);
    }

    private void SetupSource(bool loop)
    {
        source.volume = volume * (1f + UnityEngine.Random.Range(-volumeShaking / 2f, volumeShaking / 2f));
        // With pitch 1 and pitchShaking 0.2, the pitch falls between 0.9 and 1.1; a shaking of 0
        // leaves the base value unchanged.
        source.pitch = pitch * (1f + UnityEngine.Random.Range(-pitchShaking / 2f, pitchShaking / 2f));
        // Only Play and PlayDelayed pass a loop choice; one-shots always turn looping off.
        source.loop = loop;
    }

    public void Stop()
    {
        source.Stop();
    }
}
