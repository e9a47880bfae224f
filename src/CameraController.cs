using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Camera tweens toward CamTargetPosController's position during play.
/// </summary>
public class CameraController : Singleton<CameraController>
{
    //tween component changes position of the camera
    private TweenPosition tween;
    
    //reference to the position that camera is following
    private Transform targetPos;
    private GameManager gameManager;

    /// <summary>
    /// Setup runs in Awake and reads GameManager and CamTargetPosController instances, so those
    /// must already exist when this component wakes.
    /// </summary>
    private void Awake()
    {
        tween = GetComponent<TweenPosition>();
        gameManager = GameManager.Instance;
        targetPos = CamTargetPosController.Instance.transform;
        
        //reset camera position on certain game states
        GameManager.Instance.gameStateChangedEvent += (prevState, newState) =>
        {
            if (newState == GameManager.State.MainScreen ||
                newState == GameManager.State.RestartScreen)
            {
                // The camera and its target are both recentred so the next round does not tween
                // back from the old x.
                transform.SetX(0);
                targetPos.SetX(0);
            }
            else if (newState == GameManager.State.Failed)
            {
                // On failure the tween is stopped and Update stops feeding it, so the camera holds
                // where the ball died.
                tween.StopTween();
            }
        };
    }

    // Update is called once per frame
    public void Update()
    {
        //update position in certain game states
        if (gameManager.GameState == GameManager.State.Playing || 
            gameManager.GameState == GameManager.State.ContinueGameScreen)
        {
            UpdateCameraPosition();
        }
    }

    //update camera position using tween
    public void UpdateCameraPosition()
    {
        tween.TargetPos = targetPos.position;
    }
}
