/*
 * A settings screen for music and sound volume, notifications, external links, feedback and the
 * version label. Show reloads the slider positions from PlayerPrefs and the checkbox from the
 * notifications manager. The slider callbacks push the chosen value to a mixer parameter and store
 * it under the same key, so the next Show restores it.
 */
using Telnoza.Game.SDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopup : Popup
{
    /// <summary>
    /// The music and main sounds keys each name both an exposed mixer parameter and a PlayerPrefs
    /// entry.
    /// </summary>
    public const string musicVolumeKey = "MUSIC_VOLUME_KEY";
    public const string mainSoundsVolumeKey = "MAIN_SOUNDS_VOLUME_KEY";
    public const string soundsVolumeKey = "SOUNDS_VOLUME_KEY";
    /// <summary>
    /// Used when no volume has been saved yet.
    /// </summary>
    public const float defaultVolume = -10;

    public Slider musicVolumeSlider;
    public Slider soundsVolumeSlider;
    public GameObject checkboxChecked;
    public GameObject notificationsContainer;
    public TextMeshProUGUI versionText;
    
    [Velravex.LocalizationTerm]
    public string versionTerm;

    public static Popup CreateSettingsPopup()
    {
        GameObject settingsPopupAsset = GameService.AssetFactory.GetAsset("logic", "Settings Popup");
        return GameService.PopupsManager.InstantiatePopup<SettingsPopup>(settingsPopupAsset);
    }

    protected override void Start()
    {
        base.Start();
        var versionOriginalText = Velravex.VelravexLocalization.GetTranslation(versionTerm);
        // The localized version term is a format string that receives the app version.
        versionText.text = string.Format(versionOriginalText, Application.version);
    }

    public void ToggleNotificationsCheckbox()
    {
        bool isNotificationsOn = GameService.NotificationsManager.NotificationsOn;
        GameService.NotificationsManager.NotificationsOn = !isNotificationsOn;
        // The checkbox shows the new state, which is the inverse of the value read before the
        // toggle.
        checkboxChecked.SetActive(!isNotificationsOn);
    }


    public override void Show()
    {
        base.Show();
        LoadAudioData();
        checkboxChecked.SetActive(GameService.NotificationsManager.NotificationsOn);
    }

    public void OnLinkButtonClick(string url)
    {
        TelnozaGameSDK.OpenUrl(url);
    }

    public void OnMusicVolumeChange()
    {
        // The slider's lowest position writes -80, the bottom of a Unity mixer fader's decibel
        // range, instead of the slider value.
        var volume = (musicVolumeSlider.value == musicVolumeSlider.minValue) ? -80 : musicVolumeSlider.value;
        GameService.AudioManager.masterMixer.audioMixer.SetFloat(musicVolumeKey, volume);
        PlayerPrefs.SetFloat(musicVolumeKey, volume);
    }

    public void OnSoundsVolumeChange()
    {
        var volume = (soundsVolumeSlider.value == soundsVolumeSlider.minValue) ? -80 : soundsVolumeSlider.value;
        GameService.AudioManager.masterMixer.audioMixer.SetFloat(mainSoundsVolumeKey, volume);
        PlayerPrefs.SetFloat(mainSoundsVolumeKey, volume);
    }
    public void SendFeedback()
    {
        TelnozaGameSDK.EmailFeedBack();
    }

    private void LoadAudioData()
    {
        musicVolumeSlider.value = PlayerPrefs.GetFloat(musicVolumeKey, defaultVolume);
        soundsVolumeSlider.value = PlayerPrefs.GetFloat(mainSoundsVolumeKey, defaultVolume);
    }
}
