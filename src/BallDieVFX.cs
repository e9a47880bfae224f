/*
 * Shows the ball's death effect and undoes it on reset by subscribing to the ball's ballDie and
 * resetBall events. On death it hides the mesh and shadow, emits 20 particles and shows the circle
 * object. On reset it restores the renderers, sets the local scale back to one and hides the
 * circle.
 */
using UnityEngine;

public class BallDieVFX : MonoBehaviour
{
    public BallController ball;
    public MeshRenderer ballSprite;
    public SpriteRenderer ballShadow;
    public ParticleSystem ballDieParticle;
    public Animator circleWithHole;
    
    // Start is called before the first frame update
    void Start()
    {
        //register events
        ball.ballDie += () =>
        {
            ballSprite.enabled = false;
            ballShadow.enabled = false;
            ballDieParticle.Emit(20);
            circleWithHole.gameObject.SetActive(true);
        };
        
        ball.resetBall += () =>
        {
            ballSprite.enabled = true;
            ballShadow.enabled = true;
            transform.localScale = Vector3.one;
            circleWithHole.gameObject.SetActive(false);
        };
    }
}
