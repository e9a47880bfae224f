/*
 * Holds the current game State and the game config, and sends each state change out with the
 * previous and the new state. The managers and screens here react to these events rather than
 * being called directly.
 */
using UnityEngine;
using System;

public class GameManager : Singleton<GameManager>
{
    #region Fields

    #region Unity Members

    /// <summary>
    /// Read by AdsManager for the ad type and the AdMob ad unit IDs.
    /// </summary>
    public GameConfigs gameConfigs;

    public enum State
    {
        Playing,
        Failed,
        ContinueAfterFail,
        MainScreen,
        RestartScreen,
        ContinueGameScreen
    }
    /// <summary>
    /// you can subscribe to this event to catch all state changes
    /// </summary>
    public event Action<State, State> gameStateChangedEvent;

    #endregion
    #region Local Fields
    
    
    State gameState;

    #endregion
    

    #endregion

    #region Interface

    public State GameState
    {
        get { return gameState; }
        set
        {
            // Assigning the current state again raises no event, so listeners see only real
            // transitions.
            if (gameState != value)
            {
                var prevState = gameState;
                gameState = value;
                if (gameStateChangedEvent != null)
                {
                    gameStateChangedEvent(prevState, gameState);
                }
            }
        }
    }

    #endregion

    private void Awake()
    {
        // Set on the field, not through the setter, so no event fires for the starting state; the
        // device screen is also kept awake.
        gameState = State.MainScreen;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
