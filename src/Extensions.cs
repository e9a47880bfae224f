/*
 * Small extension helpers: move a GameObject to the world origin, change only a Transform's x, and
 * shuffle a list in place with Unity's random generator.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static void ResetPosition(this GameObject gameObject)
    {
        gameObject.transform.position = Vector3.zero;
    }

    public static void SetX(this Transform transform, float x)
    {
        Vector3 pos = transform.position;
        pos.x = x;
        transform.position = pos;
    }

    //Fisher-Yates shuffle in place
    public static void Shuffle<T>(this List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            // The max of Random.Range is exclusive, so j runs from 0 to i inclusive and an item
            // may stay where it is.
            int j = Random.Range(0, i + 1);
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }
}
