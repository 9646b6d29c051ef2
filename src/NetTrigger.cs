/*
 * When a ball hits the net, the parent basket's net Animator runs for waveSec seconds. It is then
 * disabled and the net's scale is reset to one, so the wave always ends in the rest pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetTrigger : MonoBehaviour
{
    public float waveSec = 0f;
    IEnumerator waveCoroutine = null;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Ball" != collision.gameObject.tag){ return; }

        GameUtils_Common.StartCoroutine(this, WaveCoroutine(collision), ref waveCoroutine);
    }

    IEnumerator WaveCoroutine(Collision2D _Collision2D)
    {
        Basket basket = this.gameObject.GetComponentInParent<Basket>();
        // Without a Basket among the parents, the coroutine ends without doing anything.
        if (null == basket)
        {
            yield break;
        }
        Debug.Log(GameUtils_Common.GetLog(basket.gameObject.name));

        Animator ani = basket.net.GetComponent<Animator>();
        ani.enabled = true;
        yield return new WaitForSeconds(waveSec);
        ani.enabled = false;
        // Disabling the Animator freezes whatever pose it reached, so the scale is restored by
        // hand.
        ani.transform.localScale = Vector3.one;
    }
}
