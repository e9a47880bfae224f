/*
 * Drives the player's ball. It keeps a four-value state that is picked from GameManager's state
 * changes, and it raises one event for each state change. It also reacts to trigger hits with
 * obstacles, score elements and diamonds. While Moving, each frame copies the
 * BallTargetPosController transform's position into the TweenPosition, so steering moves that
 * target and the ball follows it. Handlers subscribed in Start stop the animator on death, put
 * ball and target back at the origin on reset, and stop the tween on freeze.
 */
using System;
using UnityEngine;

public class BallController : Singleton<BallController>
{
    //this component is used to detect intersection with object
    [SerializeField]
    public TriggerDetector3D triggerDetector;
    
    private AudioManager audioManager;
    
    [HideInInspector]
    public TweenPosition tween;
    private Animator animator;
    
    public Color ballDieParticleColor;
    public float forwardSpeed;

    //right and left borders positions
    public const float BallMaxPosition = 2.2f;

    /// <summary>
    /// The BallTargetPosController transform, assigned as the last step of Start; the resetBall
    /// handler and UpdateBallPosition both read it.
    /// </summary>
    private Transform targetPos;
    
    [HideInInspector]
    public bool ballIsNearBorder;
    
    //events when ball state has changed
    public event Action frozeBall;
    public event Action ballMoving;
    public event Action ballDie;
    public event Action resetBall;
    
    //states of the ball
    public enum State
    {
        Moving,
        Dead,
        Reset,
        Frozed
    }

    /// <summary>
    /// Holds the enum default Moving until Start writes Reset here directly.
    /// </summary>
    private State ballState;

    //properly changes state of the ball and invokes according events
    public State BallState
    {
        get => ballState;
        set
        {
            // Assigning the current state again does nothing, so each handler runs once per real
            // transition; for example, Failed arriving twice raises ballDie only once.
            if (ballState != value)
            {
                ballState = value;
                switch (value)
                {
                    case State.Reset:
                        resetBall();
                        break;
                    case State.Frozed:
                        frozeBall();
                        break;
                    case State.Moving:
                        ballMoving();
                        break;
                    case State.Dead:
                        ballDie();
                        break;
                }
            }
        }
    }

    private void Start()
    {
        tween = GetComponent<TweenPosition>();
        animator = GetComponent<Animator>();
        audioManager = AudioManager.Instance;
        animator.SetBool("IsMoving", true);
        
        //set default values
        ballState = State.Reset;

        //switch ball state according to game state
        GameManager.Instance.gameStateChangedEvent += (prevState, newState) =>
        {
            // Game states not listed here leave the ball state unchanged.
            switch (newState)
            {
                case GameManager.State.Failed:
                    BallState = State.Dead;
                    break;
                case GameManager.State.Playing:
                    BallState = State.Moving;
                    break;
                case GameManager.State.ContinueGameScreen:
                case GameManager.State.ContinueAfterFail:
                    BallState = State.Frozed;
                    break;
                case GameManager.State.RestartScreen:
                case GameManager.State.MainScreen:
                    BallState = State.Reset;
                    break;
            }
        };
        
        //detect a collision with objects on the level
        triggerDetector.TriggerEnterEvent += (coll) =>
        {
            //if it's obstacle
            if (coll.gameObject.CompareTag("Obstacle"))
            {
                //if player already used resque
                if (LevelManager.Instance.alreadyUsedResque)
                {
                    // If GameManager reports this change through gameStateChangedEvent, the
                    // handler above turns it into Dead here, or Frozed in the else branch.
                    GameManager.Instance.GameState = GameManager.State.Failed;
                }
                else
                {
                    //player haven't used resque
                    GameManager.Instance.GameState =
                        GameManager.State.ContinueGameScreen;
                }
            }
            //if it's score element (a portal or a hole)
            else if (coll.gameObject.CompareTag("Score"))
            {
                //if game is going
                if (GameManager.Instance.GameState == GameManager.State.Playing)
                {
                    // Only counted while Playing. The score collider sits on a child, so the
                    // PortalController is on its parent, and DeactivatePortal disables that
                    // collider so one portal cannot score twice.
                    ScoreManager.Instance.CurrentScore++;
                    //deactivate portal
                    coll.transform.parent.GetComponent<PortalController>().DeactivatePortal();
                    
                    //show text message
                    TextMessageController textMessage = LevelManager.Instance.textMessagePrefab.Spawn(
                        coll.transform.parent.position
                    );
                    textMessage.message.color = new Color(0.255f, 0.616f, 1f);
                    
                    AudioManager.Instance.PlaySound(AudioManager.SoundType.PassPortal);
                }
            }
            //if it's a diamond
            else if (coll.gameObject.CompareTag("Diamond"))
            {
                var diamond = coll.gameObject.transform.parent.GetComponent<DiamondController>();
                // The isEaten guard keeps one diamond from being counted more than once; the
                // DiamondController lives on the parent of the hit collider.
                if (diamond.isEaten == false)
                {
                    //deactivate diamond's sprite
                    diamond.visible = false;
                    diamond.isEaten = true;
                    
                    //activate diamond's outline
                    diamond.diamondOutline.SetActive(true);
                    
                    //hide diamond
                    diamond.GetComponent<MeshRenderer>().enabled = false;
                    
                    // DiamondsManager saves the new count to PlayerPrefs and raises its change
                    // event.
                    DiamondsManager.Instance.DiamondCount++;
                    
                    //show text message
                    TextMessageController textMessage =
                        LevelManager.Instance.textMessagePrefab.Spawn(
                            coll.transform.position
                        );
                    textMessage.message.color = new Color(1f, 0.55f, 0f);
                    
                    AudioManager.Instance.PlaySound(AudioManager.SoundType.GetDiamond);
                }
            }
        };
        
        //register events
        ballDie += () =>
        {
            // The animator is disabled, so the IsMoving change on the next line does not play
            // until ballMoving or resetBall enables it again.
            animator.enabled = false;
            animator.SetBool("IsMoving", false);
            AudioManager.Instance.PlaySound(AudioManager.SoundType.Crush);
        };

        resetBall += () =>
        {
            animator.enabled = true;
            animator.SetBool("IsMoving", false);
            // Ball and target both go to the origin, so the next Moving state does not tween the
            // ball back toward a stale target.
            transform.position = Vector3.zero;
            targetPos.position = Vector3.zero;
        };

        frozeBall += () =>
        {
            // Update also stops feeding the tween once the state is no longer Moving, so the ball
            // stays where it was stopped.
            tween.StopTween();
        };

        ballMoving += () =>
        {
            animator.enabled = true;
            animator.SetBool("IsMoving", true);
        };
        targetPos = BallTargetPosController.Instance.transform;
    }
    
    // Update is called once per frame
    void Update()
    {
        // Runs only in Moving; Dead, Reset and Frozed leave the tween target alone.
        if (BallState == State.Moving)
            UpdateBallPosition();
    }
    
    //update the position of the ball (tween to pos)
    private void UpdateBallPosition()
    {
        tween.TargetPos = targetPos.position;
    }

    //play ball move sound (sound is called with animation)
    public void PlayBallMoveSound()
    {
        // Uses the AudioManager instance cached in Start.
        audioManager.PlaySound(AudioManager.SoundType.BallMove);
    }
}
