/*
 * Floating text sprite that can be reused.
 */
using UnityEngine;

public class TextMessageController : MonoBehaviour
{
    public SpriteRenderer message;

    /// <summary>
    /// Sets alpha back to 1 and moves the sprite back to its local origin before recycling the
    /// object, so the next spawn starts fully opaque and centred.
    /// </summary>
    public void Reset()
    {
        //change sprite alpha to 1
        Color col = message.color;
        col.a = 1;
        message.color = col;
        
        //reset message position
        message.transform.localPosition = Vector3.zero;
        
        gameObject.Recycle();
    }
}
