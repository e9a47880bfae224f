using UnityEngine;

/// <summary>
/// Moves the camera's follow target sideways from touch drag.
/// </summary>
public class CamTargetPosController : Singleton<CamTargetPosController>
{
    //this is a coefficient that sets camera's move speed
    //the more it is the faster a camera moves 
    [SerializeField]
    public int cameraMovementCoef;
    
    //position that targetPos object should move to
    private Vector3 pos;
    private BallController ball;
    private GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        ball = BallController.Instance;
        gameManager = GameManager.Instance;
    }

    // Update is called once per frame
    public void Update()
    {
        //if game is playing and ball isn't near the border, update position of the object
        if (gameManager.GameState == GameManager.State.Playing)
        {
            float deltaTouchX = InputManager.Instance.DeltaTouchX;
            // Integer coef; zero would divide to infinity or NaN. A larger coef gives a smaller
            // offset per pixel of drag.
            float fingerMovement = deltaTouchX / cameraMovementCoef;
            Vector3 pos = transform.position;
            pos.x += fingerMovement;
            // The camera stops following while the ball target is blocked at the border, so the
            // camera does not drift past the ball.
            if (ball.ballIsNearBorder == false)
            {
                transform.position = pos;
            } 
        }
    }
}
