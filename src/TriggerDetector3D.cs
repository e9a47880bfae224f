using System;
using UnityEngine;

/// <summary>
/// Passes this object's trigger contacts on to whoever subscribes.
/// </summary>
public class TriggerDetector3D : MonoBehaviour
{
    public event Action<Collider> TriggerEnterEvent;

    private void OnTriggerEnter(Collider other)
    {
        TriggerEnterEvent?.Invoke(other);
    }
}
