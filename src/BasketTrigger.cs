/*
 * Flags the current play as having bumped the basket whenever an object tagged Ball collides with
 * it.
 */
using UnityEngine;

public class BasketTrigger : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Ball" != collision.gameObject.tag){ return; }

        GameData.inGameInfo.basketBumped = true;
    }
}
