using UnityEngine;

/// <summary>
/// Shows the screen of the current game state and starts play on a tap.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    #region Fields

    #region Unity Members

    [Header("Screens")]
    public GameObject mainScreen;
    public GameObject continueGameScreen;
    public GameObject restartScreen;

    #endregion
    #region Local Fields

    GameManager gameManager;

    #endregion

    #endregion

    private void Start()
    {
        gameManager = GameManager.Instance;
        ShowScreen(gameManager.GameState);
        gameManager.gameStateChangedEvent += (prevState, newState) =>
        {
            ShowScreen(newState);
            if (newState == GameManager.State.Failed)
            {
                // RestartScreen stops time, which would hold LevelManager's ClearLevel, so it
                // waits as long as that Invoke does.
                Invoke("ShowRestartScreen", 1.5f);
            }
        };
    }

    private void Update()
    {
        var state = gameManager.GameState;
        if ((state == GameManager.State.MainScreen ||
             state == GameManager.State.RestartScreen ||
             state == GameManager.State.ContinueAfterFail) && InputManager.Instance.TouchDown)
        {
            gameManager.GameState = GameManager.State.Playing;
        }
    }

    //shows the screen of this state alone; the HUD stays
    void ShowScreen(GameManager.State state)
    {
        mainScreen.SetActive(state == GameManager.State.MainScreen);
        continueGameScreen.SetActive(state == GameManager.State.ContinueGameScreen);
        restartScreen.SetActive(state == GameManager.State.RestartScreen);
    }

    void ShowRestartScreen()
    {
        gameManager.GameState = GameManager.State.RestartScreen;
    }
}
