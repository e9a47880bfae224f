/*
 * Component holding a single inspector-set IsEasy flag.
 */
using UnityEngine;

public class LevelType : MonoBehaviour
{
    public bool IsEasy;
}
