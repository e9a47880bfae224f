/*
 * Plays short UI and gameplay clips through this object's AudioSource and keeps a saved sound
 * on/off switch. Start reads the saved flag into a cached field, finds the AudioSource and builds
 * the clip table, so PlaySound needs Start to have run first. EnableDisableSound flips the cached
 * flag, saves it, and tells listeners such as the screens' sound buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AudioManager : Singleton<AudioManager>
{
    #region Fields

    #region Unity Members

    /// <summary>
    /// PlayerPrefs key where a stored 1 means enabled; a missing key reads as 1, so sound starts
    /// enabled.
    /// </summary>
    private const string kSoundEnabledKey = "SoundEnabled";

    public enum SoundType
    {
        UiTap,
        BallMove,
        PassPortal,
        GetDiamond,
        Crush
    }

    public event Action<bool> soundEnableDisable;

    public AudioClip uiTapSound;
    public AudioClip ballMoveSound;
    public AudioClip passPortalSound;
    public AudioClip getDiamondSound;
    public AudioClip crushSound;

    #endregion
    #region Local Fields
    
    /// <summary>
    /// Built fresh on each InitSounds call, so calling it again does not hit duplicate-key errors
    /// from Add.
    /// </summary>
    Dictionary<SoundType, AudioClip> sounds;
    /// <summary>
    /// Cached copy of the saved flag, read by PlaySound and EnableDisableSound instead of
    /// PlayerPrefs.
    /// </summary>
    bool soundEnabled;
    AudioSource audioSource;

    #endregion
    #endregion

    private void Start()
    {
        soundEnabled = SoundEnabled;
        audioSource = GetComponent<AudioSource>();
        InitSounds();
    }

    public void InitSounds()
    {
        sounds = new Dictionary<SoundType, AudioClip>();
        sounds.Add(AudioManager.SoundType.UiTap, uiTapSound);
        sounds.Add(AudioManager.SoundType.BallMove, ballMoveSound);
        sounds.Add(AudioManager.SoundType.PassPortal, passPortalSound);
        sounds.Add(AudioManager.SoundType.GetDiamond, getDiamondSound);
        sounds.Add(AudioManager.SoundType.Crush, crushSound);
    }



    public bool SoundEnabled
    {
        get
        {
            // Any stored value other than 1 counts as disabled, for example 0 or 2.
            if (PlayerPrefs.GetInt(kSoundEnabledKey, 1) != 1)
            {
                return false;
            }
            else {
                return true;
            }
        }
        set
        {
            soundEnabled = value;
            PlayerPrefs.SetInt(kSoundEnabledKey, value ? 1 : 0);
         
        }
    }

    public void EnableDisableSound()
    {
        // Toggles from the cached value; the setter updates both the cache and the saved key, so
        // the event below sends the new state.
        SoundEnabled = !soundEnabled;
        if (soundEnableDisable != null)
        {
            soundEnableDisable.Invoke(soundEnabled);
        }
    }


    public void PlaySound(SoundType soundType)
    {
        if (soundEnabled)
        {
            audioSource.PlayOneShot(sounds[soundType]);

        }
    }



}
