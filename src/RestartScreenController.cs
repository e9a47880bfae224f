/*
 * Shows the diamond count on the restart screen, refreshed in Start and on every enable.
 */
using UnityEngine.UI;

public class RestartScreenController : Singleton<RestartScreenController>
{
    public Text diamontText;

    private void Start()
    {
        UpdateDiamondCount();
        
    }

    private void OnEnable()
    {
        UpdateDiamondCount();
    }

    void UpdateDiamondCount()
    {
        diamontText.text = DiamondsManager.Instance.DiamondCount.ToString();
    }
    
}
