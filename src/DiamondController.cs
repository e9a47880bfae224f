/*
 * Diamond pickup element. It becomes visible once its z passes the show trigger, unless it has
 * already been eaten. Its visibility handler switches the animator flag, the mesh renderer and the
 * shadow together, and Reset puts the diamond back to its uneaten state before reuse.
 */
using System;
using UnityEngine;

public class DiamondController : GameElement
{
    private Animator animator;
    public GameObject diamondOutline;
    public GameObject diamondShadow;
    [NonSerialized]
    public bool isEaten;

    private void Awake()
    {
        // Fills in showTrigger, which Update needs.
        base.Awake();
        animator = GetComponent<Animator>();
        visibilityChanged += isVisible =>
        {
            animator.SetBool("isVisible", isVisible);
            GetComponent<MeshRenderer>().enabled = isVisible;
            diamondShadow.SetActive(isVisible);
        };
    }
    
    private void Update()
    {
        if (!visible && !isEaten && 
            transform.position.z < showTrigger.transform.position.z)
        {
            visible = true;
        }
    }
    
    public override void Reset()
    {
        // Going from visible to false makes the handler hide the mesh and shadow, so the next
        // lines turn them back on after it runs.
        visible = false;
        isEaten = false;
        diamondOutline.SetActive(false);
        diamondShadow.SetActive(true);
        GetComponent<MeshRenderer>().enabled = true;
    }
    
    public void Recycle()
    {
        gameObject.Recycle();
    }
}
