/*
 * Destroys any object tagged BonusBall that enters this trigger.
 */
using UnityEngine;

public class BonusGameWall : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if ("BonusBall" != collision.gameObject.tag){ return; }

        Destroy(collision.gameObject);
    }
}
