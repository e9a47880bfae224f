/*
 * Tracks the current run's score with a change event and keeps the best score in PlayerPrefs. A
 * state listener resets the score when a new run enters Playing and saves a new best when the
 * state becomes Failed.
 */
using System;
using UnityEngine;

public class ScoreManager : Singleton<ScoreManager>
{
    private const string BestScoreKey = "BestScore";

    public int BestScore
    {
        get
        {
            return PlayerPrefs.GetInt(BestScoreKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(BestScoreKey, value);
        }
    }

    int currentScore;

    public int CurrentScore
    {
        get { return currentScore; }
        set
        {
            // Setting the same value raises no event, for example resetting a score that is
            // already 0.
            if (value != currentScore)
            {
                currentScore = value;
                if(scoreChanged != null)
                {
                    scoreChanged(currentScore);
                }
            }
        }
    }
    
    public event Action<int> scoreChanged;

    private void Start()
    {
        GameManager.Instance.gameStateChangedEvent += (prevState, newState) =>
        {
            if (newState == GameManager.State.Playing)
            {
                // A continue after a fail keeps the score.
                if (prevState != GameManager.State.ContinueAfterFail)
                {
                    
                    CurrentScore = 0;
                }
            }
            if (newState == GameManager.State.Failed)
            {
                // Only a higher score replaces the best; a tie leaves it as it is.
                if (currentScore > BestScore)
                {
                    BestScore = currentScore;
                }
            }
        };
    }

    [ContextMenu("ClearScorePrefs")]
    public void ClearScorePrefs()
    {
        // With the key deleted, BestScore reads back as 0.
        PlayerPrefs.DeleteKey(BestScoreKey);
        
    }

}
