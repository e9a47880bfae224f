/*
 * Builds the levels JSON as text from the prefabs in levelPieces. Each prefab needs a LevelType
 * component and children named LevelStart, LevelEnd, Spikes, Holes, Portals and Diamonds. For each
 * piece it writes the easy flag, the start and end local z, and the local x and z of every active
 * child in the four groups; holes also get their local x and z scale. Its keys match the ones
 * LevelJsonLoader reads.
 */
using UnityEngine;
using static System.FormattableString;

/**
 * The game will not work if you didn't generate Levels JSON
 */
public class GenerateLevelJson : MonoBehaviour
{
    public TextAsset levelJsonFile;
    public GameObject[] levelPieces;


    //Generates Levels JSON
    public string GenerateJson()
    {
        // The string grows by concatenation, so each append makes a new string.
        string levelJson = "{\n\t\"LevelPieces\":\n\t[";
        //For Each Level Piece
        foreach (var levelPiecePrefab in levelPieces)
        {
            var levelPiece = levelPiecePrefab.transform;

            levelJson += "\n\t\t{";
            var levelStart = levelPiece.Find("LevelStart");
            var levelEnd = levelPiece.Find("LevelEnd");
            var spikes = levelPiece.Find("Spikes");
            var holes = levelPiece.Find("Holes");
            var portals = levelPiece.Find("Portals");
            var diamonds = levelPiece.Find("Diamonds");
            // The bool interpolates as True or False, and the floats use the invariant culture.
            levelJson += Invariant($"\n\t\t\t\"IsEasyPiece\" : {levelPiecePrefab.GetComponent<LevelType>().IsEasy}, \n");
            levelJson += Invariant($"\n\t\t\t\"LevelStartPosition\" : {levelStart.localPosition.z}, \n");
            levelJson += Invariant($"\n\t\t\t\"LevelEndPosition\" : {levelEnd.localPosition.z}, \n");

            //Spikes
            levelJson += "\n\t\t\t\"Spikes\":\n\t\t\t[";
            foreach (Transform spike in spikes)
            {
                // Inactive children are skipped, so they can be kept in a prefab without being
                // exported.
                if (spike.gameObject.activeSelf)
                {
                    levelJson += "\n\t\t\t\t{";
                    levelJson += "\n\t\t\t\t\t\"Position\":";
                    levelJson += "\n\t\t\t\t\t\t{";
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"x\": {spike.transform.localPosition.x}, ");
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"z\": {spike.transform.localPosition.z}");
                    levelJson += "\n\t\t\t\t\t\t}";
                    levelJson += "\n\t\t\t\t},";
                }
            }

            // This removes the trailing comma, if there was an active child.
            levelJson = levelJson.TrimEnd(',');
            // If no spike was active the text ends in "[", so TrimEnd removes nothing and the
            // array comes out empty.
            levelJson += "\n\t\t\t],";

            //Holes
            levelJson += "\n\t\t\t\"Holes\":\n\t\t\t[";
            foreach (Transform hole in holes)
            {
                if (hole.gameObject.activeSelf)
                {
                    levelJson += "\n\t\t\t\t{";
                    levelJson += "\n\t\t\t\t\t\"Position\":";
                    levelJson += "\n\t\t\t\t\t\t{";
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"x\": {hole.transform.localPosition.x}, ");
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"z\": {hole.transform.localPosition.z}");
                    // The comma here separates Position from Scale; only the "}," after Scale is
                    // trimmed at the end of the array.
                    levelJson += "\n\t\t\t\t\t\t},";
                    levelJson += "\n\t\t\t\t\t\"Scale\":";
                    levelJson += "\n\t\t\t\t\t\t{";
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"x\": {hole.transform.localScale.x}, ");
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"z\": {hole.transform.localScale.z}");
                    levelJson += "\n\t\t\t\t\t\t}";
                    levelJson += "\n\t\t\t\t},";
                }
            }

            levelJson = levelJson.TrimEnd(',');
            levelJson += "\n\t\t\t],";

            //Portals
            levelJson += "\n\t\t\t\"Portals\":\n\t\t\t[";
            foreach (Transform portal in portals)
            {
                if (portal.gameObject.activeSelf)
                {
                    levelJson += "\n\t\t\t\t{";
                    levelJson += "\n\t\t\t\t\t\"Position\":";
                    levelJson += "\n\t\t\t\t\t\t{";
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"x\": {portal.transform.localPosition.x}, ");
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"z\": {portal.transform.localPosition.z}");
                    levelJson += "\n\t\t\t\t\t\t}";
                    levelJson += "\n\t\t\t\t},";
                }
            }

            levelJson = levelJson.TrimEnd(',');
            levelJson += "\n\t\t\t],";

            //Diamonds
            levelJson += "\n\t\t\t\"Diamonds\":\n\t\t\t[";
            foreach (Transform point in diamonds)
            {
                if (point.gameObject.activeSelf)
                {
                    levelJson += "\n\t\t\t\t{";
                    levelJson += "\n\t\t\t\t\t\"Position\":";
                    levelJson += "\n\t\t\t\t\t\t{";
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"x\": {point.transform.localPosition.x}, ");
                    levelJson += Invariant($"\n\t\t\t\t\t\t\t \"z\": {point.transform.localPosition.z}");
                    levelJson += "\n\t\t\t\t\t\t}";
                    levelJson += "\n\t\t\t\t},";
                }
            }

            levelJson = levelJson.TrimEnd(',');
            levelJson += "\n\t\t\t]";
            // Closes this piece, with a trailing comma that the TrimEnd after the loop removes for
            // the last piece.
            levelJson += "\n\t\t},";
        }


        //Finish level piece loop
        levelJson = levelJson.TrimEnd(',');

        // With an empty levelPieces the result is just a LevelPieces key holding an empty array.
        levelJson += "\n\t]\n}\n";

        return levelJson;
    }
}
