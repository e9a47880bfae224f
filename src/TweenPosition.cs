using UnityEngine;

/// <summary>
/// Eases this object's position toward TargetPos on scaled time; StopTween holds it where it is.
/// </summary>
public class TweenPosition : MonoBehaviour
{
    //the larger it is, the faster the position closes on the target
    public float speed = 10f;

    private Vector3 targetPos;
    private bool isTweening;

    public Vector3 TargetPos
    {
        get => targetPos;
        set
        {
            targetPos = value;
            isTweening = true;
        }
    }

    public void StopTween()
    {
        isTweening = false;
    }

    private void Update()
    {
        if (isTweening)
        {
            transform.position = Vector3.Lerp(transform.position, targetPos, speed * Time.deltaTime);
        }
    }
}
