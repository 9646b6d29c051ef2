/*
 * On each Ball collision, adds a bump score. When showEffect is set, it also plays a wall-crash
 * effect at the ball's position.
 */
using UnityEngine;

public class CollisionBumped : MonoBehaviour
{
    // 이펙트를 사용하느냐
    public bool showEffect = false;
    // 우 이냐 o : x
    public bool isRight = false;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Ball" != collision.gameObject.tag){ return; }

        if (true == showEffect)
        {
            Transform _Obj = MonoSingleton<EffectManager>.instance.Play(EffectType.ET_CrashWithWall, transform);
            _Obj.position = collision.transform.position;
            // An x scale of -1 mirrors the effect for walls marked as right.
            float _Scale = isRight ? -1 : 1;
            _Obj.localScale = new Vector3(_Scale, 1, 1);
        }

        MonoSingleton<ScoreManager>.instance.AddBumpedScore();
    }
}
