using System;
using UnityEngine;

/// <summary>
/// Base for pooled level elements that appear once they pass the show trigger; Reset returns them
/// to a hidden state for reuse.
/// </summary>
public abstract class GameElement : MonoBehaviour
{
    //a game element is visible if it's shown
    private bool isVisible;
    
    //triggers determing when spawn a game object or when to free space in the pool
    protected GameObject showTrigger;
    protected GameObject clearTrigger;
    
    //this event is invoked every time the visible variable changes it's state
    protected event Action<bool> visibilityChanged;
    
    public abstract void Reset();
    
    //properly changes isVisible var and invokes visibilityChanged event
    public bool visible
    {
        get => isVisible;
        set{
            // visibilityChanged fires only on a real change, so repeated sets do not replay
            // animations.
            if (isVisible != value)
            {
                isVisible = value;

                visibilityChanged?.Invoke(value);
            }
        }
    }

    /// <summary>
    /// Both triggers are looked up by name, and each lookup scans the scene on every instance's
    /// Awake; Update then needs a ShowTrigger object to exist.
    /// </summary>
    public void Awake()
    {
        showTrigger = GameObject.Find("ShowTrigger");
        clearTrigger = GameObject.Find("ClearTrigger");
    }
}
