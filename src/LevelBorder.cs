using UnityEngine;

public class LevelBorder : MonoBehaviour
{
    /// <summary>
    /// Editor gizmo: the box is drawn at x 0 and y -1.2, and only z follows this transform.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawCube(
            new Vector3(
                0,
                -1.2f,
                transform.position.z
            ), new Vector3(2, 0.5f, 0.1f)
        );
    }
}
