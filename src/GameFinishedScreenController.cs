/*
 * Shows the end-of-game screen with the current and best scores each time it is enabled. It keeps
 * the sound button sprite in step with the sound setting: Start sets it once from the saved flag,
 * then AudioManager's toggle event updates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFinishedScreenController : Singleton<GameFinishedScreenController>
{

    #region Fields

    #region Unity Members
    [Header("UI ELements")]
    public Button soundButton;

    public Text currentScoreText;
    public Text bestScoreText;

    #endregion
    #region Local Fields
    UIResources resources;
    #endregion

    #endregion

    private void Start()
    {
        resources = UIResources.Instance;
        soundButton.image.sprite = AudioManager.Instance.SoundEnabled ? resources.soundEnabledTexture : resources.soundDisabledTexture;
        AudioManager.Instance.soundEnableDisable += (isEnabled) =>
        {
            soundButton.image.sprite = isEnabled ? resources.soundEnabledTexture : resources.soundDisabledTexture;
        };
    }


    private void OnEnable()
    {
        DisplayScore();
    }


    public void DisplayScore()
    {
        bestScoreText.text = "Best: " + ScoreManager.Instance.BestScore.ToString();
        currentScoreText.text = "Current: " + ScoreManager.Instance.CurrentScore.ToString();
    }

}
