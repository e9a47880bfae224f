/*
 * Offers a one-time rescue after a fail. When shown, it marks the rescue as used and shows the
 * scores. A successful ad or spending 20 diamonds moves the game to ContinueAfterFail, while
 * Cancel moves it to Failed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueGameScreenConroller : Singleton<ContinueGameScreenConroller>
{
    public Text currentScoreText;
    public Text bestScoreText;

    public void OnEnable()
    {
        // Set on every enable; LevelManager.InitializeLevel clears it when a new run starts.
        LevelManager.Instance.alreadyUsedResque = true;
        DisplayScore();
    }

    public void Cancel()
    {
        GameManager.Instance.GameState = GameManager.State.Failed;
    }

    void ContinueGame()
    {
        GameManager.Instance.GameState = GameManager.State.ContinueAfterFail;
    }

    public void WatchAdAndContinue()
    {
        AudioManager.Instance.PlaySound(AudioManager.SoundType.UiTap);
        AdsManager.Instance.RequestAd((result) =>
        {
            // A skipped or failed ad leaves the screen as it is, so the player can still cancel or
            // pay.
            if (result == AdsManager.AdResult.Success)
            {
                ContinueGame();
            }
        });
    }

    public void UseDiamondsAndContinue()
    {
        AudioManager.Instance.PlaySound(AudioManager.SoundType.UiTap);
        // Continues only when UseDiamonds reports that the 20 diamonds were spent.
        if (DiamondsManager.Instance.UseDiamonds(20))
        {
            ContinueGame();
        }
    }

    public void DisplayScore()
    {
        bestScoreText.text = "Best: " + ScoreManager.Instance.BestScore.ToString();
        currentScoreText.text = "Current: " + ScoreManager.Instance.CurrentScore.ToString();
    }
}
