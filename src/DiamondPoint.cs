/*
 * Draws a small red sphere at this object's position in the scene view.
 */
using UnityEngine;

public class DiamondPoint : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.1f);
    }
}
