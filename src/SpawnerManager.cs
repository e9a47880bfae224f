/*
 * Holds plain layout data for one level piece: 2D points whose x becomes world X and y world Z,
 * hole sizes, border Z values, difficulty, an identity index, and a loaded flag that LevelManager
 * checks while choosing pieces.
 */
using System.Collections.Generic;
using UnityEngine;

public class HoleModel
{
    public Vector2 position { get; set; }
    public Vector2 scale;
    public HoleModel(Vector2 position, Vector2 scale)
    {
        this.position = position;
        this.scale = scale;
    }
}


public class LevelPieceModel
{
    public List<Vector2> Portals { get; set; }
    public List<Vector2> Spikes { get; set; }
    public List<HoleModel> Holes { get; set; }
    public List<Vector2> DiamondAvailablePoints { get; set; }

    public float LevelStartZ { get; set; }
    public float LevelEndZ { get; set; }

    public bool IsEasy { get; set; }

    public int LevelPieceIndex { get; set; }

    public bool IsCurrentlyLoaded { get; set; }
    
    /// <summary>
    /// The lists start empty, not null, so a layout with no entries still iterates without error.
    /// </summary>
    public LevelPieceModel()
    {
        Portals = new List<Vector2>();
        Spikes = new List<Vector2>();
        Holes = new List<HoleModel>();
        DiamondAvailablePoints = new List<Vector2>();
    }

}
