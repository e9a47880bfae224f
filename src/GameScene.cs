/*
 * Builds the whole playable scene from code: one root holding the GameManager, level element
 * prefabs, camera, ball, managers and UI, with each controller's references wired by hand rather
 * than looked up. Load runs top to bottom in a fixed order and ends with the root's activation, so
 * a step added after that line would run against a live scene. The private builders at the end
 * make named children at local (0, y, z), inactive tagged prefabs, sized box colliders, silent
 * clips, labels and buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scene and its prefabs hold, and sets it going. Everything is
/// built under an inactive root, so every field is set before Awake; prefabs stay inactive and
/// only the pools copy them.
/// </summary>
public static class GameScene
{
    public static void Load()
    {
        // The root is deactivated before any child or component is added, and it stays inactive
        // until the last line of Load.
        var scene = new GameObject("GameScene");
        scene.SetActive(false);

        var gameManager = Child(scene, "GameManager").AddComponent<GameManager>();
        // Program.Load later writes adType into this same configs object.
        gameManager.gameConfigs = ScriptableObject.CreateInstance<GameConfigs>();

        //elements appear once past the show trigger; pieces are recycled once behind the clear one
        Child(scene, "ShowTrigger", z: 25);
        Child(scene, "ClearTrigger", z: -10);

        #region Level
        var levelManager = Child(scene, "LevelManager").AddComponent<LevelManager>();

        // Every prefab is parented under LevelManager, so each sits inactive in the scene.
        // LevelManager is handed each prefab's controller component rather than its GameObject.
        var levelPiece = Prefab(levelManager.gameObject, "LevelPiece");
        var levelPieceController = levelPiece.AddComponent<LevelPieceController>();
        levelPieceController.levelStartBorder = Child(levelPiece, "LevelStart").AddComponent<LevelBorder>().gameObject;
        levelPieceController.levelEndBorder = Child(levelPiece, "LevelEnd").AddComponent<LevelBorder>().gameObject;
        foreach (var parentName in new[] { "Spikes", "Holes", "Portals", "Diamonds" })
        {
            Child(levelPiece, parentName);
        }
        levelManager.levelPieceContainer = levelPieceController;

        // Spike and hole are both tagged Obstacle and differ in footprint: 0.6 by 0.6 for a spike
        // and 1 by 1 for a hole. Only the spike has a MeshRenderer.
        var spike = Prefab(levelManager.gameObject, "Spike", "Obstacle");
        Collider(spike, 0.6f, 1, 0.6f);
        spike.AddComponent<MeshRenderer>();
        spike.AddComponent<Animator>();
        levelManager.spikePrefab = spike.AddComponent<SpikeController>();

        var hole = Prefab(levelManager.gameObject, "Hole", "Obstacle");
        Collider(hole, 1, 1, 1);
        hole.AddComponent<Animator>();
        levelManager.holePrefab = hole.AddComponent<HoleController>();

        var portal = Prefab(levelManager.gameObject, "Portal");
        portal.AddComponent<Animator>();
        var portalController = portal.AddComponent<PortalController>();
        portalController.portalModel = Child(portal, "Model").AddComponent<MeshRenderer>();
        portalController.portalShadow = Child(portal, "Shadow").AddComponent<SpriteRenderer>();
        // A portal's only collider is on its Score child, a slab 1.2 wide and 0.2 deep that is
        // tagged Score.
        var score = Child(portal, "Score");
        score.tag = "Score";
        portalController.scoreCollider = Collider(score, 1.2f, 1, 0.2f);
        levelManager.portalPrefab = portalController;

        var diamond = Prefab(levelManager.gameObject, "Diamond");
        diamond.AddComponent<Animator>();
        diamond.AddComponent<MeshRenderer>();
        var diamondController = diamond.AddComponent<DiamondController>();
        diamondController.diamondOutline = Child(diamond, "Outline");
        diamondController.diamondOutline.SetActive(false);
        diamondController.diamondShadow = Child(diamond, "Shadow");
        // As with the portal, the diamond's collider sits on a child, here named and tagged
        // Diamond, 0.6 by 0.6.
        var diamondCollider = Child(diamond, "Diamond");
        diamondCollider.tag = "Diamond";
        Collider(diamondCollider, 0.6f, 1, 0.6f);
        levelManager.diamondPrefab = diamondController;

        var textMessage = Prefab(levelManager.gameObject, "TextMessage");
        var textMessageController = textMessage.AddComponent<TextMessageController>();
        textMessageController.message = Child(textMessage, "Message").AddComponent<SpriteRenderer>();
        levelManager.textMessagePrefab = textMessageController;
        #endregion

        #region Camera And Ball
        // The camera and its target both start at local (0, 6, -10), so the camera begins where
        // its target is.
        var camTargetPos = Child(scene, "CamTargetPos", y: 6, z: -10).AddComponent<CamTargetPosController>();
        camTargetPos.cameraMovementCoef = 200;
        var mainCamera = Child(scene, "Main Camera", y: 6, z: -10);
        // This tag is what Camera.main looks for.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<TweenPosition>();
        mainCamera.AddComponent<CameraController>();
        Child(scene, "BallTargetPos").AddComponent<BallTargetPosController>();

        var ball = Child(scene, "Ball");
        ball.AddComponent<TweenPosition>();
        ball.AddComponent<Animator>();
        // The ball's 0.5 cube is the collider whose trigger contacts its TriggerDetector3D passes
        // on.
        Collider(ball, 0.5f, 0.5f, 0.5f);
        var ballController = ball.AddComponent<BallController>();
        ballController.forwardSpeed = 8;
        ballController.ballDieParticleColor = new Color(0.255f, 0.616f, 1f);
        ballController.triggerDetector = ball.AddComponent<TriggerDetector3D>();
        // BallDieVFX gets the ball's controller and four children: model, shadow, particles and a
        // CircleWithHole animator that starts hidden.
        var ballDieVFX = ball.AddComponent<BallDieVFX>();
        ballDieVFX.ball = ballController;
        ballDieVFX.ballSprite = Child(ball, "Model").AddComponent<MeshRenderer>();
        ballDieVFX.ballShadow = Child(ball, "Shadow").AddComponent<SpriteRenderer>();
        ballDieVFX.ballDieParticle = Child(ball, "DieParticles").AddComponent<ParticleSystem>();
        ballDieVFX.circleWithHole = Child(ball, "CircleWithHole").AddComponent<Animator>();
        ballDieVFX.circleWithHole.gameObject.SetActive(false);
        #endregion

        #region Managers
        var audioManager = Child(scene, "AudioManager");
        // The AudioSource sits on the same object as AudioManager, and all five clips come from
        // Clip below.
        audioManager.AddComponent<AudioSource>();
        var audio = audioManager.AddComponent<AudioManager>();
        audio.uiTapSound = Clip("UiTap");
        audio.ballMoveSound = Clip("BallMove");
        audio.passPortalSound = Clip("PassPortal");
        audio.getDiamondSound = Clip("GetDiamond");
        audio.crushSound = Clip("Crush");
        Child(scene, "ScoreManager").AddComponent<ScoreManager>();
        Child(scene, "DiamondsManager").AddComponent<DiamondsManager>();
        Child(scene, "InputManager").AddComponent<InputManager>();
        Child(scene, "UIResources").AddComponent<UIResources>();
        Child(scene, "EventSystem").AddComponent<EventSystem>();
        #endregion

        #region UI
        var canvas = Child(scene, "Canvas");

        // The HUD starts with score text 0 and empty diamond text. Its tutorial hint is built and
        // then hidden.
        var hud = Child(canvas, "HUD").AddComponent<HUDController>();
        hud.scoreText = Text(hud.gameObject, "Score", "0");
        hud.diamontText = Text(hud.gameObject, "Diamonds", "");
        hud.tutorial = Child(hud.gameObject, "Tutorial");
        Text(hud.tutorial, "Hint", "Tap to continue");
        hud.tutorial.SetActive(false);

        var mainScreen = Child(canvas, "MainScreen").AddComponent<MainScreenController>();
        Text(mainScreen.gameObject, "Hint", "Tap to play");
        // The main and restart screens each get their own SoundButton, both wired to the same
        // audio.EnableDisableSound.
        mainScreen.soundButton = Button(mainScreen.gameObject, "SoundButton", audio.EnableDisableSound);

        var continueScreen = Child(canvas, "ContinueScreen");
        continueScreen.SetActive(false);
        // The continue screen is built inactive, and its three buttons call Cancel,
        // UseDiamondsAndContinue and WatchAdAndContinue on this controller.
        var continueController = continueScreen.AddComponent<ContinueGameScreenConroller>();
        continueController.currentScoreText = Text(continueScreen, "Current", "");
        continueController.bestScoreText = Text(continueScreen, "Best", "");
        Button(continueScreen, "CancelButton", continueController.Cancel);
        Button(continueScreen, "DiamondsButton", continueController.UseDiamondsAndContinue);
        Button(continueScreen, "AdButton", continueController.WatchAdAndContinue);

        var restartScreen = Child(canvas, "RestartScreen");
        restartScreen.SetActive(false);
        // The restart screen carries two controllers. One gets the current score, best score and
        // sound button; the other gets only the diamond text.
        var finishedScreen = restartScreen.AddComponent<GameFinishedScreenController>();
        finishedScreen.currentScoreText = Text(restartScreen, "Current", "");
        finishedScreen.bestScoreText = Text(restartScreen, "Best", "");
        restartScreen.AddComponent<RestartScreenController>().diamontText = Text(restartScreen, "Diamonds", "");
        Text(restartScreen, "Hint", "Tap to play again");
        finishedScreen.soundButton = Button(restartScreen, "SoundButton", audio.EnableDisableSound);

        // UIManager lives outside the Canvas and is handed the three screens it switches. The HUD
        // is not among them.
        var uiManager = Child(scene, "UIManager").AddComponent<UIManager>();
        uiManager.mainScreen = mainScreen.gameObject;
        uiManager.continueGameScreen = continueScreen;
        uiManager.restartScreen = restartScreen;
        #endregion

        scene.SetActive(true);
    }

    #region Builders

    /// <summary>
    /// Setting the parent before localPosition makes the offset relative to the parent. x is always
    /// 0, so only height and depth can be given.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float y = 0, float z = 0)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0, y, z);
        return child;
    }

    /// <summary>
    /// The tag defaults to Untagged, the same as a new object's, so only the obstacles get a
    /// different one.
    /// </summary>
    static GameObject Prefab(GameObject parent, string name, string tag = "Untagged")
    {
        var prefab = Child(parent, name);
        prefab.SetActive(false);
        prefab.tag = tag;
        return prefab;
    }

    /// <summary>
    /// Only the size is set, so the box stays centred on the object's origin.
    /// </summary>
    static BoxCollider Collider(GameObject gameObject, float x, float y, float z)
    {
        var collider = gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(x, y, z);
        return collider;
    }

    /// <summary>
    /// Each clip is one sample on one channel at 44100 Hz, not streamed.
    /// </summary>
    static AudioClip Clip(string name)
    {
        //no sound files ship with the game: each clip is a silent placeholder
        return AudioClip.Create(name, 1, 1, 44100, false);
    }

    /// <summary>
    /// The label is a child named name under parent, holding its starting text.
    /// </summary>
    static Text Text(GameObject parent, string name, string text)
    {
        var label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// An Image is added and set as the button's image, so every button has one for Describe to
    /// read. Its sprite starts unset.
    /// </summary>
    static Button Button(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Child(parent, name).AddComponent<Button>();
        button.image = button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(onClick);
        return button;
    }

    #endregion
}
