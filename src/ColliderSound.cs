/*
 * Plays the configured sound type whenever an object tagged Ball collides with this collider.
 */
using UnityEngine;

public class ColliderSound : MonoBehaviour
{
    // 재생하고자하는 타입
    public SoundType soundType;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Ball" != collision.transform.tag){ return; }
        MonoSingleton<SoundManager>.instance.Play(soundType);
    }
}
