/*
 * Runs the in-game overlay: the score and diamond count update through manager events, and the
 * tutorial object shows only while the state is ContinueAfterFail.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDController : Singleton<HUDController>
{
    public Text scoreText;
    public Text diamontText;

    public GameObject tutorial;

    private void Start()
    {
        UpdateDiamondCount();
        GameManager.Instance.gameStateChangedEvent += (prevState, newState) =>
        {
            // Any other state hides the tutorial, for example Playing.
            if (newState == GameManager.State.ContinueAfterFail)
            {
                tutorial.SetActive(true);
            }
            else
            {
                tutorial.SetActive(false);
            }
        };
        ScoreManager.Instance.scoreChanged += (score) =>
        {
            scoreText.text = score.ToString();
        };
        DiamondsManager.Instance.diamondCountChanged += (diamondCount) =>
        {
            diamontText.text = diamondCount.ToString();
        };
    }

    /// <summary>
    /// Refreshes the diamond count and shows the score again each time the HUD is enabled, which
    /// undoes an earlier ShowHideScoreText(false).
    /// </summary>
    private void OnEnable()
    {
        UpdateDiamondCount();
        scoreText.enabled = true;
    }


    void UpdateDiamondCount()
    {
        diamontText.text = DiamondsManager.Instance.DiamondCount.ToString();
    }

    public void ShowHideScoreText(bool show)
    {
        scoreText.enabled = show;
    }



}
