/*
 * Holds one barrier per barrier type and shows at most one per stage: SetNextBarrier first hides
 * all of them, then configures the one that matches the stage. It also stops every barrier's
 * movement coroutine and toggles every barrier's super guide line together.
 */
using UnityEngine;

public class BarrierManager : MonoSingleton<BarrierManager>
{
     public Barrier horizontal;
    public Barrier vertical;
    public Barrier lineRotation;
    public Barrier circleRotation;
    public Barrier circle2Rotation;

    public GameObject challengeRoot;

    public override void Init()
    {
        GameUtils_Common.SetActive(false, horizontal.gameObject, vertical.gameObject, circleRotation.gameObject, lineRotation.gameObject, circle2Rotation.gameObject);
    }

    public void SetNextBarrier(cStage _Stage)
    {
        // Because everything is hidden first, a stage with BT_None ends with no barrier visible.
        Init();

        if (_Stage.BarrierType == BarrierType.BT_None)
            return;

        var tBarrier = GetBarrier(_Stage.BarrierType);

        var tRedBasket = MonoSingleton<BasketManager>.instance.GetLowerBasket().transform;
        var tBlueBasket = MonoSingleton<BasketManager>.instance.GetUpperBasket().transform;

        // Reads the current basket positions, so the side depends on whether the baskets were
        // moved before this call. This comparison is the reverse of the one
        // BasketManager.SetNextBasket uses for its own tLeft.
        bool tLeft = tRedBasket.position.x < tBlueBasket.position.x;
        Debug.Log(GameUtils_Common.GetLog(tLeft));

        tBarrier.SetInfo(_Stage.BarrierType, _Stage.MoveType, _Stage.MoveSec, _Stage.MaxMovePos, _Stage.MinMovePos, tLeft);
    }

    public void StopCoroutine()
    {
        horizontal.StopMoveCoroutine();
        vertical.StopMoveCoroutine();
        lineRotation.StopMoveCoroutine();
        circleRotation.StopMoveCoroutine();
        circle2Rotation.StopMoveCoroutine();
    }

    private Barrier GetBarrier(BarrierType _Type)
    {
        // Only the five listed types map to a barrier; any other value gives null.
        switch (_Type)
        {
            case BarrierType.BT_HorizontalLine: { return horizontal; }
            case BarrierType.BT_VerticalLine: { return vertical; }
            case BarrierType.BT_LineRotation: { return lineRotation; }
            case BarrierType.BT_Circle: { return circleRotation; }
            case BarrierType.BT_Circle2: { return circle2Rotation; }
            default: { return null; }
        }
    }

    public void SetSuperGuideLine(bool _Active)
    {
        horizontal.SetSuperGuideLine(_Active);
        vertical.SetSuperGuideLine(_Active);
        lineRotation.SetSuperGuideLine(_Active);
        circleRotation.SetSuperGuideLine(_Active);
        circle2Rotation.SetSuperGuideLine(_Active);
    }
}
