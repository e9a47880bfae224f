/*
 * Tracks horizontal drag of the primary pointer while the game is Playing and exposes the X
 * movement per frame, in screen pixels, as DeltaTouchX. lastTouchX holds the previous frame's X,
 * and NaN means there is no previous sample, so the first frame of a press gives a delta of 0.
 * Tracking resets on release and when the state moves to a menu screen or to ContinueAfterFail.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputManager : Singleton<InputManager>
{
    GameManager gameManager;
    float deltaTouchX;
    public float DeltaTouchX { get { return deltaTouchX; } }

    float lastTouchX = float.NaN;

    private void Awake()
    {
        gameManager = GameManager.Instance;
        GameManager.Instance.gameStateChangedEvent += (prevState, newState) =>
        {
            if (newState == GameManager.State.MainScreen ||
                newState == GameManager.State.RestartScreen ||
                newState == GameManager.State.ContinueGameScreen ||
                newState == GameManager.State.ContinueAfterFail)
            {
                // Clearing here stops a drag held across a pause from showing up as one large jump
                // on the next frame.
                lastTouchX = float.NaN;
                deltaTouchX = 0;
            }
        };
    }

    private void Update()
    {
        if (gameManager.GameState != GameManager.State.Playing)
        {
            return;
        }
        
        float xPos = 0.0f;
        if (Input.GetMouseButton(0))
        {
            xPos = Input.mousePosition.x;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            lastTouchX = float.NaN;
            deltaTouchX = 0;
            return;
        }
        else
        {
            return;
        }

        if (!float.IsNaN(lastTouchX))
        {
            // Example: mouse X at 420 after 400 on the previous frame gives 20; the value holds
            // until the next pressed frame or release.
            deltaTouchX = xPos - lastTouchX;

        }
        else
        {
            deltaTouchX = 0;
        }

        lastTouchX = xPos;

    }

    /// <summary>
    /// Will be true only when touch occurs
    /// </summary>
    public bool TouchDown
    {

        get
        {
            var hit = false;
            // Presses over UI elements are ignored, so tapping a button does not count as a game
            // touch.
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                hit = true;
            }
            return hit;
        }
    }


}
