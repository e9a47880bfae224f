using System;
using UnityEngine;
using UnityEngine.UI;

public class HoleController : GameElement
{
    //animator that is responsible for the holes appearing animation
    private Animator animator;
    private Action setColliderSize;
    private BoxCollider col;
    
    /// <summary>
    /// Hides GameElement.Awake, so base.Awake must be called for the triggers to be found.
    /// </summary>
    private void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        col = GetComponent<BoxCollider>();
        
        //when visibilityChanged invoked
        //we change state of the animator to play hole's appearing animation
        visibilityChanged += isVisible =>
        {
            animator.SetBool("isVisible", isVisible);
        };

        //setting hole's collider size
        setColliderSize = () =>
        {
            float width = transform.localScale.x;
            float length = transform.localScale.z;
            // The collider is shrunk relative to the scaled hole. Width 2 gives (2-0.4)/2 = 0.8,
            // so 0.2 units are trimmed per side; length 1 gives 0.8. A scale of 0.4 or less gives
            // zero or negative size.
            col.size = new Vector3((width - 0.4f) / width, col.size.y, (length - 0.2f) / length);
        };
    }

    private void Update()
    {
        //if hole isn't already showed and position of the 
        //game element is less than the position of the show trigger
        //then set visible to true
        if (!visible && transform.position.z < showTrigger.transform.position.z)
        {
            visible = true;
        }
    }

    /// <summary>
    /// LevelManager calls this after setting the spawned hole's scale, so the collider follows it.
    /// </summary>
    public override void Reset()
    {
        visible = false;
        setColliderSize();
    }
}
