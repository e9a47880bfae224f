/*
 * Moves the ball's steering target sideways from touch input. A horizontal touch delta in pixels
 * is turned into world units at the target's depth, and a second term scaled by the camera's
 * coefficient is added to it. A move that would put x at or beyond BallController.BallMaxPosition
 * is dropped, and the ball's near-border flag is raised instead.
 */
using System;
using UnityEngine;

public class BallTargetPosController : Singleton<BallTargetPosController>
{
    private int cameraMovementCoef;
    private float screenMoveDeltaToWorldCord;
    
    // Start is called before the first frame update
    void Start()
    {
        cameraMovementCoef = CamTargetPosController.Instance.cameraMovementCoef;
        
        float distance = transform.position.z - Camera.main.transform.position.z;
        // World units per pixel at this depth: visible height is 2·d·tan(fov/2), which is then
        // divided by the pixel height. For example, d = 10 and fov = 60 give about 11.55 units, or
        // about 0.006 per pixel on a 1920-pixel screen.
        screenMoveDeltaToWorldCord = 2.0f * distance * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad) / Camera.main.pixelHeight;
    }

    public void Update()
    {
        //get players touch input
        float deltaX = InputManager.Instance.DeltaTouchX;
        // A zero delta returns early and leaves ballIsNearBorder as it was.
        if (Math.Abs(deltaX) < float.Epsilon)
        {
            return;
        }
        
        //calculate movement
        float fingerMovement = deltaX / cameraMovementCoef;
        Vector3 pos = transform.position;
        // With a coefficient of 100, a 50-pixel delta at 0.006 per pixel adds 0.3 + 0.5 = 0.8, so
        // x = 2.1 would become 2.9 and be rejected.
        pos.x += deltaX * screenMoveDeltaToWorldCord + fingerMovement;


        if (Mathf.Abs(transform.position.x) < BallController.BallMaxPosition)
        {
            BallController.Instance.ballIsNearBorder = true;
        }

        //if ball is not near the border, update position
        if (Mathf.Abs(pos.x) < BallController.BallMaxPosition)
        {
            BallController.Instance.ballIsNearBorder = false;
            transform.position = pos;
        }
    }
}
