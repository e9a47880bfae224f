/*
 * Reads the levels JSON from the Resources text asset at Levels/LevelsJSON and turns it into one
 * LevelPieceModel per entry, in file order. Each model gets its easy flag, start and end z,
 * portals, spikes, holes and diamond points. Positions are kept as Vector2 with x in x and the
 * level's z in y.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LevelJsonLoader
{
    //get Json Data and returns list of levels
    public static List<LevelPieceModel> loadLevelJson()
    {
        List<LevelPieceModel> Levels = new List<LevelPieceModel>();
        var jsonString = Resources.Load<TextAsset>("Levels/LevelsJSON").text;
        var levelPieces = new JSONObject(jsonString);

        //For Each Level Piece
        int levelIndex = 0;
        // Indexes count up from 0 in file order.
        foreach (JSONObject levelPiece in levelPieces["LevelPieces"].list)
        {
            var pieceData = new LevelPieceModel();
            // The model is added before it is filled; it is a reference, so the filling below
            // still shows in the list.
            Levels.Add(pieceData);
            pieceData.LevelPieceIndex = levelIndex++;
            // The easy flag is read with .b, and the start and end positions with .n.
            pieceData.IsEasy = levelPiece["IsEasyPiece"].b;
            pieceData.LevelStartZ = levelPiece["LevelStartPosition"].n;
            pieceData.LevelEndZ = levelPiece["LevelEndPosition"].n;

            var portals = pieceData.Portals;
            var spikes = pieceData.Spikes;
            var holes = pieceData.Holes;
            var diamondPoints = pieceData.DiamondAvailablePoints;
            //Read Portals 
            foreach (JSONObject portal in levelPiece["Portals"].list)
            {
                var porX = portal["Position"]["x"].n;
                var porZ = portal["Position"]["z"].n;
                // The z coordinate goes into the Vector2's y.
                portals.Add(new Vector2(porX, porZ));
            }

            //Read Spikes
            foreach (JSONObject spike in levelPiece["Spikes"].list)
            {
                var spiX = spike["Position"]["x"].n;
                var spiZ = spike["Position"]["z"].n;
                spikes.Add(new Vector2(spiX, spiZ));
            }

            //Read Holes
            foreach (JSONObject hole in levelPiece["Holes"].list)
            {
                var hX = hole["Position"]["x"].n;
                var hZ = hole["Position"]["z"].n;
                var hSX = hole["Scale"]["x"].n;
                var hSZ = hole["Scale"]["z"].n;
                // Each hole keeps two pairs: its x/z position and its x/z scale.
                holes.Add(new HoleModel(new Vector2(hX, hZ), new Vector2(hSX, hSZ)));
            }

            //Read Diamonds Points (If Available)
            foreach (JSONObject point in levelPiece["Diamonds"].list)
            {
                var pX = point["Position"]["x"].n;
                var pZ = point["Position"]["z"].n;
                diamondPoints.Add(new Vector2(pX, pZ));
            }
        } // Finish For Each Level Piece
        return Levels;
    }
}
