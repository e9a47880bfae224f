/*
 * Keeps the main screen's sound button sprite matching the sound setting: Start sets it from the
 * saved flag, then AudioManager's toggle event updates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreenController : Singleton<MainScreenController>
{
    #region Fields
    #region Unity Members
    [Header("UI ELements")]
    public Button soundButton;
    #endregion
    #region Local Fields
    UIResources resources;
    #endregion
    #endregion

    private void Start()
    {
        resources = UIResources.Instance;
        soundButton.image.sprite = AudioManager.Instance.SoundEnabled ?  resources.soundEnabledTexture : resources.soundDisabledTexture;
        AudioManager.Instance.soundEnableDisable += (isEnabled) =>
        {
            soundButton.image.sprite = isEnabled ? resources.soundEnabledTexture : resources.soundDisabledTexture;
        };
    }

}
