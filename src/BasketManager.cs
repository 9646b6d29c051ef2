/*
 * Runs the two-hoop cycle: SetNextBasket moves the lower basket to a random spot above the upper
 * one and leaves a short-lived copy where it was. Lower and upper are worked out from y positions
 * on every call. In challenge mode, the lower basket instead comes from challengeBasketList,
 * indexed by challenge state. The class also resets the baskets, sets their faces and guide lines,
 * and rolls a 30% chance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BasketManager : MonoSingleton<BasketManager>
{
    public Basket basket0;
    public Basket basket1;
    public Basket appearBasket;

    public GameObject challengeRoot;
    public List<Basket> challengeBasketList = new List<Basket>();

    private Transform basketTrans0;
    private Transform basketTrans1;

    /// <summary>
    /// Caches the transforms that the lower/upper comparisons read on every call.
    /// </summary>
    protected override void AwakeBody()
    {
        basketTrans0 = basket0.transform;
        basketTrans1 = basket1.transform;
    }

    public void SetBasketScale(Vector2 _Power)
    {
        GetLowerBasketComponent().SetScale(_Power);
    }

    public void SetNextBasket(cStage _Stage, bool _Ice)
    {
        var tLower = GetLowerBasket().transform;
        var tUpper = GetUpperBasket().transform;

        // True when the lower basket is to the right of the upper one; the new spot is then picked
        // on the right side, otherwise on the left.
        bool tLeft = tLower.position.x > tUpper.position.x;

        // Clones the lower basket at its current pose, mirrored when tLeft, and plays its
        // animation; AutoDestroy removes the copy after 0.5 s while the real basket jumps away.
        var tBasket = GameUtils_Common.AddChild(gameObject, tLower.gameObject).transform;
        var tBasketAni = tBasket.GetChild(1).GetComponent<Animator>();
        tBasketAni.enabled = true;
        appearBasket = tBasket.GetComponent<Basket>();
        appearBasket.appear = true;
        appearBasket.gameObject.AddComponent<AutoDestroy>().destroySec = 0.5f;
        tBasket.position = tLower.position;
        tBasket.localScale = tLeft ? new Vector3(-1, 1, 1) : Vector3.one;
        tBasket.localEulerAngles = tLower.localEulerAngles;

        // The upper basket is reset to upright and becomes the current target.
        tUpper.localEulerAngles = Vector3.zero;
        tUpper.GetComponent<Basket>().SetCurrent();

        var tUpperPositionX = tUpper.position.x;
        float tPositionX = 0;
        // Keeps the new x at least 2 units from the upper basket within ±2.7. For example, an
        // upper x of 0.5 gives the range 2.5–2.7, while an upper x of 1.0 clamps to 2.7 and always
        // yields 2.7.
        if (tLeft)
        {
            var upperPos = tUpperPositionX + GameConst.minIntervalCreateX;
            if (upperPos > GameConst.basketCreateRightMaxPosX)
                upperPos = GameConst.basketCreateRightMaxPosX;

            tPositionX = Random.Range(upperPos, GameConst.basketCreateRightMaxPosX);
        }
        else
        {
            var upperPos = tUpperPositionX - GameConst.minIntervalCreateX;
            if (upperPos < GameConst.basketCreateLeftMinPosX)
                upperPos = GameConst.basketCreateLeftMinPosX;

            tPositionX = Random.Range(GameConst.basketCreateLeftMinPosX, upperPos);
        }

        // Putting the basket 2.5–4.5 units above the upper one swaps their roles for the next
        // shot.
        var tForward = Random.Range(GameConst.basketMinCreateHeight, GameConst.basketMaxCreateHeight);
        var tPositionY = tUpper.position.y + tForward;

        tLower.position = new Vector3(tPositionX, tPositionY, 0);

        var tRotation = _Stage.BasketRotation;
        // The tilt sign follows the side: a rotation of 20 becomes 20° when tLeft and -20°
        // otherwise.
        tRotation *= tLeft ? 1 : -1;
        tLower.localEulerAngles = new Vector3(0, 0, tRotation);

        if (_Stage.StageType != StageType.ST_Null)
        {
            tLower.GetComponent<Basket>().SetInfo(_Stage.BarrierType, _Stage.MoveType, _Stage.MoveSec, _Ice, _Stage.MaxMovePos, _Stage.MinMovePos);
        }
    }

    public BasketPosType GetTargetBasketPosType()
    {
        var tLower = GetLowerBasket().transform;
        var tUpper = GetUpperBasket().transform;

        // A lower basket to the left of the upper one gives BPT_Right, which GetBasket maps to
        // basket1.
        var tBasketType = tLower.position.x < tUpper.position.x ?
                    BasketPosType.BPT_Right : BasketPosType.BPT_Left;

        return tBasketType;
    }

    public Basket GetBasket(BasketPosType _BasketPosType)
    {
        switch (_BasketPosType)
        {
            case BasketPosType.BPT_Right: { return basket1; }
            case BasketPosType.BPT_Left: { return basket0; }
            default: { return null; }
        }
    }

    public GameObject GetLowerBasket()
    {
        if (!GameData.challengeInfo.challengeState)
        {
            // At equal heights basket0 counts as lower and basket1 as upper, so this getter and
            // GetUpperBasket never return the same basket.
            GameObject tBasket = basketTrans0.position.y > basketTrans1.position.y ? basket1.gameObject : basket0.gameObject;
            return tBasket;
        }

        var tBasket2 = challengeBasketList[GameData.challengeInfo.hoop];
        return tBasket2.gameObject;
    }

    public GameObject GetUpperBasket()
    {
        GameObject tBasket = basketTrans0.position.y > basketTrans1.position.y ? basket0.gameObject : basket1.gameObject;
        return tBasket;
    }

    public Basket GetLowerBasketComponent()
    {
        Basket tBasket = null;
        
        if (!GameData.challengeInfo.challengeState)
        {
            tBasket = basketTrans0.position.y > basketTrans1.position.y ? basket1 : basket0;
           return tBasket;
        }

        return challengeBasketList[GameData.challengeInfo.stage];
    }

    public Basket GetUpperBasketComponent()
    {
        Basket tBasket = basketTrans0.position.y > basketTrans1.position.y ? basket0 : basket1;
        return tBasket;
    }

    public void Clear()
    {
        // Re-enables both baskets, which ChallengeClear hides, and returns them to their fixed
        // start poses with movement stopped.
        GameUtils_Common.SetActive(true, basket0.gameObject, basket1.gameObject);

        basket0.SetType(BasketType.BT_NotGoal);
        basketTrans0.position = GameConst.Basket0Pos;
        basketTrans0.rotation = Quaternion.identity;
        basket0.StopMoveCoroutine();

        basket1.SetType(BasketType.BT_NotGoal);
        basketTrans1.position = GameConst.Basket1Pos;
        basketTrans1.rotation = Quaternion.identity;
        basket1.StopMoveCoroutine();

        SetFace(Basket.FaceType.Idle);
    }

    public void SetFace(Basket.FaceType _Type)
    {
        // In challenge mode every challenge basket turns Angry, whatever type is passed.
        if (GameData.challengeInfo.challengeState)
        {
            challengeBasketList.ForEach(o => { o.SetFace(Basket.FaceType.Angry); });
            return;
        }

        basket0.SetFace(_Type);
        basket1.SetFace(_Type);
    }

    public void ChallengeClear()
    {
        challengeBasketList.Clear();
        GameUtils_Common.SetActive(false, basket0.gameObject, basket1.gameObject);
    }

    public void SetSuperGuideLine(bool _Active)
    {
        basket0.SetSuperGuideLine(_Active);
        basket1.SetSuperGuideLine(_Active);
    }

    public bool GetFishRate()
    {
        //30%
        int tRandom = Random.Range(1, 101);

        if(30 >= tRandom)
        {
            return true;
        }

        return false;
    }
}
