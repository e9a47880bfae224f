/*
 * Builds and scrolls an endless track out of pooled level pieces. Piece layouts load once in
 * Start; each piece spawned from a model gets its portals, spikes, holes and one random diamond
 * from pools, and sits right after the last loaded piece. While Playing, Update moves every active
 * piece toward negative Z at the ball's forward speed, and LevelPieceController asks for a recycle
 * and a new piece once a piece passes the clear trigger. State changes set the time scale, start
 * new levels, clear obstacles near the start on continue, and clear everything after a delay on
 * fail.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : Singleton<LevelManager>
{
    #region Fields
    #region Unity Members

    [Header ("Level Piece Skeleton")]
    public LevelPieceController levelPieceContainer;

    [Header ("Game Elements Prefabs")]
    public SpikeController spikePrefab;
    public HoleController holePrefab;
    public PortalController portalPrefab;
    public DiamondController diamondPrefab;
    public TextMessageController textMessagePrefab;


    #endregion
    #region Local Fields
    GameManager gameManager;
    BallController ball;

    /// <summary>
    /// Pieces in track order; RecycleLevelPiece always removes index 0, so the oldest piece must be
    /// the first to pass the clear trigger.
    /// </summary>
    List<LevelPieceController> loadedLevelPieces = new List<LevelPieceController>();


    /// <summary>
    /// Containers of the piece being built in CreateLevelPieces, set again for each piece so
    /// spawned objects go under the right one.
    /// </summary>
    Transform spikesParent;
    Transform holesParent;
    Transform portalsParent;
    Transform diamondsParent;

    /// <summary>
    /// Set by the continue screen when it opens, and cleared in InitializeLevel.
    /// </summary>
    [HideInInspector]
    public bool alreadyUsedResque;

    /// <summary>
    /// Shuffled in place before each choice, so list positions do not match LevelPieceIndex;
    /// recycling therefore matches models by LevelPieceIndex.
    /// </summary>
    List<LevelPieceModel> levelPieceModels = new List<LevelPieceModel>();



    #endregion

    #endregion

    #region UnityMethods
    private void Start()
    {
        gameManager = GameManager.Instance;
        ball = BallController.Instance;
        InitPrefabsPool();
        levelPieceModels = LevelJsonLoader.loadLevelJson();
        // Time starts stopped until a state change resumes it.
        PauseGame();
        gameManager.gameStateChangedEvent += (prevState, newState) =>
        {
            // Only Playing and Failed run at time scale 1; keeping time running on Failed lets the
            // delayed ClearLevel Invoke, which counts scaled time, fire.
            if (newState == GameManager.State.Playing || newState == GameManager.State.Failed)
            {
                ResumeGame();
            }
            else
            {
                PauseGame();
            }

            if (newState == GameManager.State.Playing)
            {
                ResumeGame();
                // Coming back from ContinueAfterFail keeps the current track; any other way into
                // Playing, such as from MainScreen or RestartScreen, builds a new level.
                if (prevState != GameManager.State.ContinueAfterFail)
                {
                    InitializeLevel();
                }   
            }
            else if (newState == GameManager.State.ContinueAfterFail)
            {
                // Removes obstacles in ClearNearObjects' Z window so the resumed run does not
                // start inside one.
                ClearNearObjects();
            }
            else if (newState == GameManager.State.Failed)
            {
                // Waits 1.5 seconds of game time, then returns every pooled object.
                Invoke("ClearLevel", 1.5f);
            }
            else if (newState == GameManager.State.ContinueGameScreen)
            {
                PauseGame();
            }
        };
    }

    private void Update()
    {
        if (gameManager.GameState == GameManager.State.Playing)
        {

            // The track moves, not the ball; for example, forwardSpeed 10 at 60 fps shifts each
            // active piece about 0.167 along Z per frame.
            float speedInFrame = ball.forwardSpeed * Time.deltaTime;
            Vector3 movementInFrame = new Vector3(0, 0, speedInFrame);
            for (int i = 0; i < loadedLevelPieces.Count; i++)
            {
                var item = loadedLevelPieces[i];
                if (item.gameObject.activeSelf)
                {
                    Vector3 pos = item.transform.position;
                    pos -= movementInFrame;
                    item.transform.position = pos;
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Recycles holes, spikes and portals whose world Z lies strictly between -5 and 3: a spike at
    /// z 2.9 is removed, one at z 3 stays. Diamonds are left in place.
    /// </summary>
    public void ClearNearObjects()
    {
        List<HoleController> holesToRemove = new List<HoleController>();
        List<SpikeController> spikesToRemove = new List<SpikeController>();
        List<PortalController> portalsToRemove = new List<PortalController>();
        foreach (var loadedPiece in loadedLevelPieces)
        {
            // Candidates are collected first and removed after the loops, because removing from a
            // list during foreach over it throws.
            holesToRemove.Clear();
            spikesToRemove.Clear();
            portalsToRemove.Clear();

            foreach (var hole in loadedPiece.holes)
            {
                if (hole.transform.position.z < 3 && hole.transform.position.z > -5)
                {
                    holesToRemove.Add(hole);
                }
            }

            foreach (var spike in loadedPiece.spikes)
            {
                if (spike.transform.position.z < 3 && spike.transform.position.z > -5)
                {
                    spikesToRemove.Add(spike);
                }
            }

            foreach (var portal in loadedPiece.portals)
            {
                if (portal.transform.position.z < 3 && portal.transform.position.z > -5)
                {
                    portalsToRemove.Add(portal);
                }
            }

            foreach (var hole in holesToRemove)
            {
                hole.Recycle();
                loadedPiece.holes.Remove(hole);
            }
            foreach (var spike in spikesToRemove)
            {
                spike.Recycle();
                loadedPiece.spikes.Remove(spike);
            }
            foreach (var portal in portalsToRemove)
            {
                portal.Recycle();
                loadedPiece.portals.Remove(portal);
            }



        }
    }

    /// <summary>
    /// Fills the pools ahead of play; the numbers are the starting sizes passed to PoolManager.
    /// </summary>
    private void InitPrefabsPool()
    {
        PoolManager.CreatePool(levelPieceContainer, 5);
        PoolManager.CreatePool(spikePrefab, 60);
        PoolManager.CreatePool(holePrefab, 30);
        PoolManager.CreatePool(portalPrefab, 30);
        PoolManager.CreatePool(diamondPrefab, 20);
        PoolManager.CreatePool(textMessagePrefab, 5);
    }

    public void InitializeLevel()
    {
        // A new run gets the rescue back.
        alreadyUsedResque = false;
        // Empties the tracking list and loaded flags before building; scene objects go back to the
        // pools through ClearLevel.
        loadedLevelPieces.Clear();
        ClearLoadedLevelModels();
        RandomizeLevel();
        // The first two pieces use easy models; pieces requested later by LevelPieceController are
        // non-easy.
        LoadNextLevelPiece(true);
        LoadNextLevelPiece(true);
    }

    public void ClearLoadedLevelModels()
    {
        foreach (var levelModel in levelPieceModels)
        {
            levelModel.IsCurrentlyLoaded = false;
        }
    }

    /// <summary>
    /// For each model index, marks the model loaded, takes a container from the pool, clears its
    /// lists, places it, then fills it with spawned objects.
    /// </summary>
    public void CreateLevelPieces(List<int> levelPieceIndices)
    {

        for (int i = 0; i < levelPieceIndices.Count; i++)
        {
            int index = levelPieceIndices[i];
            var levelModel = levelPieceModels[index];
            levelModel.IsCurrentlyLoaded = true;
            LevelPieceController levelPiece = PoolManager.Spawn(levelPieceContainer, transform, Vector3.zero, Quaternion.identity);
            levelPiece.Reset();
            levelPiece.levelPieceModel = levelModel;
            spikesParent = levelPiece.transform.Find("Spikes");
            holesParent = levelPiece.transform.Find("Holes");
            portalsParent = levelPiece.transform.Find("Portals");
            diamondsParent = levelPiece.transform.Find("Diamonds");
            
            // Borders go at the model's local Z values, so LevelStartZ 0 and LevelEndZ 40 give a
            // piece 40 units long.
            levelPiece.levelStartBorder.transform.localPosition = new Vector3(0, 0, levelModel.LevelStartZ);
            levelPiece.levelEndBorder.transform.localPosition = new Vector3(0, 0, levelModel.LevelEndZ);
            
            Transform _parent = levelPiece.gameObject.transform;
            // Chains pieces: a new piece's origin goes at the world Z of the previous piece's end
            // border; the first piece stays at the origin.
            if (loadedLevelPieces.Count != 0)
            {
                var pieceLoaded = loadedLevelPieces[loadedLevelPieces.Count - 1];
                _parent.transform.position =
                new Vector3(0, 0,
                    pieceLoaded.levelEndBorder.transform.position.z);
            }
            else
            {
                _parent.Translate(new Vector3(0, 0, 0));
            };

            loadedLevelPieces.Add(levelPiece);

            //Show portals
            foreach (var point in levelModel.Portals)
            {
                // Model points are 2D: x maps to X, y maps to Z, and Y is fixed at 0.
                var spawnedPrefab = PoolManager.Spawn(portalPrefab, portalsParent, new Vector3(point.x, 0, point.y));
                spawnedPrefab.Reset();
                levelPiece.portals.Add(spawnedPrefab);
            }

            //Show spikes
            foreach (var point in levelModel.Spikes)
            {
                var spawnedPrefab = PoolManager.Spawn(spikePrefab, spikesParent, new Vector3(point.x, 0, point.y));
                spawnedPrefab.Reset();
                levelPiece.spikes.Add(spawnedPrefab);
            }

            //Show holes
            foreach(var hole in levelModel.Holes)
            {
                var spawnedPrefab = PoolManager.Spawn(holePrefab, holesParent, new Vector3(hole.position.x, 0, hole.position.y));
                // Hole size uses the model's x for width and y for depth, with a height of 1.
                spawnedPrefab.transform.localScale = new Vector3(hole.scale.x, 1, hole.scale.y);
                spawnedPrefab.Reset();
                levelPiece.holes.Add(spawnedPrefab);

            }

            //Show diamond
            var diamondPoints = levelModel.DiamondAvailablePoints;
            // A model with no diamond points gets no diamond; otherwise Random.Range with an int
            // upper bound picks one index from 0 to Count-1.
            if (diamondPoints.Count != 0)
            {
                int randomN = Random.Range(0, diamondPoints.Count);
                var spawnedPrefab = PoolManager.Spawn(diamondPrefab, diamondsParent, new Vector3(diamondPoints[randomN].x, 0, diamondPoints[randomN].y));
                spawnedPrefab.Reset();
                levelPiece.diamonds.Add(spawnedPrefab);
            }

        }

    }

    /// <summary>
    /// Shuffles first, so the pick among unloaded models of the right difficulty is random.
    /// </summary>
    public void LoadNextLevelPiece(bool? isEasy)
    {
        RandomizeLevel();
        int index = NextNotLoadedLevelPieceIndex(isEasy);
        var levelPieceIndices = new List<int>();
        levelPieceIndices.Add(index);
        CreateLevelPieces(levelPieceIndices);
    }

    /// <summary>
    /// Returns the first unloaded model in the current shuffled order, matching isEasy when it is
    /// non-null and accepting any when it is null. If nothing matches, it returns 0 even if that
    /// model is loaded.
    /// </summary>
    public int NextNotLoadedLevelPieceIndex(bool? isEasy)
    {
        for (int i = 0; i < levelPieceModels.Count; i++)
        {
            if(!levelPieceModels[i].IsCurrentlyLoaded)
            {
                if (isEasy != null)
                {
                    if (isEasy == levelPieceModels[i].IsEasy)
                    {
                        return i;
                    }
                }
                else {
                    return i;
                }
            }
        }
        return 0;
    }

    public void RecycleLevelPiece(LevelPieceController levelPiece)
    {
        // Matches on the stored index, not the list position, since the list has been shuffled.
        foreach (var item in levelPieceModels)
        {
            if(item.LevelPieceIndex == levelPiece.levelPieceIndex)
            {
                item.IsCurrentlyLoaded = false;
                break;
            }
        }

        // Treats the recycled piece as the oldest entry in loadedLevelPieces.
        loadedLevelPieces.RemoveAt(0);
        levelPiece.RecyclePiece();
    }

    public void RandomizeLevel()
    {
        // Reorders in place; an index taken before this call may point to a different model
        // afterwards.
        levelPieceModels.Shuffle();
    }

    public void ClearLevel()
    {
        // loadedLevelPieces is left as it is here; InitializeLevel empties it on the next run.
        PoolManager.RecycleAll(levelPieceContainer);
        PoolManager.RecycleAll(spikePrefab);
        PoolManager.RecycleAll(portalPrefab);
        PoolManager.RecycleAll(holePrefab);
        PoolManager.RecycleAll(diamondPrefab);
        PoolManager.RecycleAll(textMessagePrefab);
    }

    /// <summary>
    /// PauseGame
    /// </summary>
    public void PauseGame()
    {
        // A scale of 0 makes Time.deltaTime 0, which stops the piece scrolling in Update.
        Time.timeScale = 0;
        
    }

    /// <summary>
    /// Resuming Game
    /// </summary>
    public void ResumeGame()
    {
        Time.timeScale = 1;
    }
}
