using UnityEngine;

public class PortalController : GameElement
{
    //animator that is responsible for the portal of appearing animation
    private Animator animator;

    //portals' colliders
    public Collider scoreCollider;

    //portal's model and shadow
    public MeshRenderer portalModel;
    public SpriteRenderer portalShadow;

    /// <summary>
    /// isDeactivated keeps a passed portal from reappearing when its visibility drops back to
    /// false.
    /// </summary>
    private bool isDeactivated;
    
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
        if (!visible && !isDeactivated &&
            transform.position.z < showTrigger.transform.position.z)
        {
            visible = true;
            portalModel.enabled = true;
            portalShadow.enabled = true;
        }
    }
    
    //deactivate portal's collider when player passes the portal
    public void DeactivatePortal()
    {
        isDeactivated = true;
        visible = false;
        // The score collider is disabled so the same portal cannot score twice.
        scoreCollider.enabled = false;
    }

    public override void Reset()
    {
        // Reset reverses every change made by Update and DeactivatePortal, so a pooled portal
        // starts hidden but scoreable.
        visible = false;
        portalModel.enabled = false;
        portalShadow.enabled = false;
        isDeactivated = false;
        scoreCollider.enabled = true;
    }
}
