/*
 * Represents one pooled segment of the track, holding the obstacle and diamond instances spawned
 * into it and its start and end border objects. Each frame it checks whether its end border has
 * moved behind the scene's ClearTrigger object; if so, it asks LevelManager to recycle it and load
 * a new non-easy piece. Recycling returns every child object and then the piece itself to the
 * pools, and empties the lists so the next spawn starts clean.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelPieceController : MonoBehaviour
{
    #region Fields

    #region Unity Members

    [Header("Level Borders")]
    [ContextMenuItem("Reset", "Awake")]
    public GameObject levelStartBorder;
    public GameObject levelEndBorder;
    public LevelManager levelManager;

    #endregion
    #region Local Fields
    GameObject clearTrigger;
    #endregion

    #endregion
    public LevelPieceModel levelPieceModel { get; set; }

    public List<PortalController> portals { get; set; }
    public List<HoleController> holes { get; set; }
    public List<SpikeController> spikes { get; set; }
    public List<DiamondController> diamonds { get; set; }

    /// <summary>
    /// Reads and writes go through levelPieceModel, so a model must be assigned before this is
    /// used.
    /// </summary>
    public int levelPieceIndex
    {
        get { return levelPieceModel.LevelPieceIndex; }
        set { levelPieceModel.LevelPieceIndex = value; }

    }

    private void Awake()
    {
        portals = new List<PortalController>();
        holes = new List<HoleController>();
        spikes = new List<SpikeController>();
        diamonds = new List<DiamondController>();
        // Looked up by name once, in Awake, which runs once per object, so pooled reuse keeps the
        // same reference.
        clearTrigger = GameObject.Find("ClearTrigger");
        levelManager = LevelManager.Instance;
    }

    public void Update()
    {
        // Pieces move toward negative Z, so this becomes true once the whole piece, up to its end
        // border, is behind the trigger.
        if (levelEndBorder.transform.position.z < clearTrigger.transform.position.z)
        {
            levelManager.RecycleLevelPiece(this);
            levelManager.LoadNextLevelPiece(false);
        }
    }
#region Methods
    [ContextMenu("RecyclePiece")]
    public void RecyclePiece()
    {
        foreach (var portal in portals)
        {
            // Skips entries that compare equal to null, which in Unity includes destroyed objects.
            if (portal != null)
            {
                portal.Recycle();
            }
        }
        foreach (var hole in holes)
        {
            if (hole != null)
            {
                hole.Recycle();
            }
        }
        foreach (var spike in spikes)
        {
            if (spike != null)
            {
                spike.Recycle();
            }
        }
        foreach (var diamond in diamonds)
        {
            if (diamond != null)
            {
                diamond.Recycle();
            }
        }
        // The container goes back after its children, and the lists are then emptied so old
        // references are not recycled twice.
        gameObject.Recycle();
        Reset();
    }

    /// <summary>
    /// Only empties the lists; the objects in them are not returned to the pools here, which
    /// RecyclePiece does.
    /// </summary>
    public void Reset()
    {
        portals.Clear();
        holes.Clear();
        spikes.Clear();
        diamonds.Clear();
    }
    #endregion

}
