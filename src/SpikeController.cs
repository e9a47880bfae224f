using UnityEngine;

public class SpikeController : GameElement
{
    //animator that is responsible for the spike's appearing animation
    private Animator animator;
    
    /// <summary>
    /// Calls base.Awake because this method hides the base one.
    /// </summary>
    private void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        visibilityChanged += isVisible =>
        {
            animator.SetBool("isVisible", isVisible);
        };
    }

    private void Update()
    {
        //if spike isn't already showed and position of the 
        //game element is less than the position of the show trigger
        //then set visible to true
        if (!visible && transform.position.z < showTrigger.transform.position.z)
        {
            // Spikes have no other state, so crossing the trigger is the only way they turn
            // visible.
            visible = true;
        }
    }
    
    public override void Reset()
    {
        visible = false;
    }
}
