/*
 * Loads the two sound button sprites from Resources in Awake, for the screens that show the sound
 * toggle.
 */
using UnityEngine;

public class UIResources : Singleton<UIResources>
{

    #region Fields
    #region Unity Members
    [HideInInspector]
    public Sprite soundEnabledTexture;
    [HideInInspector]
    public Sprite soundDisabledTexture;

    #endregion
    #endregion
    private void Awake()
    {
        soundEnabledTexture = Resources.Load<Sprite>("Textures/Sound");
        soundDisabledTexture = Resources.Load<Sprite>("Textures/SoundDisabled");
    }
}
