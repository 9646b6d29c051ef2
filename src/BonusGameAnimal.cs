/*
 * When an object tagged BonusBall hits, the animal notifies listeners with the ball's 2D position
 * and starts a reset coroutine. After waitSec, the coroutine toggles the object off and on and
 * tweens it back to its saved position and angle over resetSec.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusGameAnimal : MonoBehaviour
{
    Vector3 startAnimalPos;
    Vector3 startAnimalAngle;
    IEnumerator resetCoroutine;
    public float resetSec = 0.2f;
    public float waitSec = 0.5f;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if ("BonusBall" != collision.gameObject.tag){ return; }

        // The start pose is captured on the first hit, and a zero position doubles as the
        // not-yet-captured marker.
        if (Vector3.zero == this.startAnimalPos)
        {
            this.startAnimalPos = transform.position;
            this.startAnimalAngle = transform.eulerAngles;
        }

        Vector3 _Pos = collision.transform.position;
        MonoSingleton<HSNotiManager>.instance.Notify<Vector2>(NotifyType.NT_AttackBonusAnimal, new Vector2(_Pos.x, _Pos.y));
        GameUtils_Common.StartCoroutine(true, this, ResetCoroutine(), ref resetCoroutine);
    }

    IEnumerator ResetCoroutine()
    {
        yield return new WaitForSeconds(waitSec);

        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);

        GameUtils_Tween.TweenPosition(transform, startAnimalPos, resetSec);
        GameUtils_Tween.TweenAngle(transform, startAnimalAngle, resetSec);
    }
}
