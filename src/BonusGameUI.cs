/*
 * Runs a drag-to-shoot bonus round. On start it picks one of the first two bonus-game table rows
 * and shows that row's animal; each mouse drag then aims a basket, and each release launches a
 * ball. Hits arrive through OnAttackBonusAnimal, which counts them, swaps the animal sprite at the
 * row's hit thresholds, plays the hit animation and may drop ice. Once the count passes the row's
 * end count, EndBonusGame runs once, may schedule the next bonus, and opens the result screen with
 * rolled ice and fish rewards. OnCloseUI restores the hidden main game UI and removes this screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BonusGameUI : HSNotification
{
    public enum StateType
    {
        UP, DOWN
    }
    /// <summary>
    /// How long the animal's Animator stays enabled after each hit.
    /// </summary>
    public float hitSec;
    public float maxPower;
    public float downSpeed;
    public float up;
    public float down;
    public GameObject iceRoot;

    public GameObject ballObj;
    public GameObject ballRoot;
    public Transform startPos;
    public Transform uiIceTrans;
    /// <summary>
    /// Multiplier from drag distance in screen pixels to launch force.
    /// </summary>
    public float power;

    public RectTransform rope;
    public Transform basketTrans;

    public GameObject bonusIce;

    public Basket basket;
    #region 해당 로직
    bool drag;
    bool onemore;
    /// <summary>
    /// Hits so far, compared against the row's sprite thresholds and end count.
    /// </summary>
    int attackCount;
    Vector2 start;
    IEnumerator hitDelay;
    cBonusGame bonusGame;

    Vector3 startAnimalPos;
    Vector3 startRopePos;
    float ropeStartHeight;

    Transform animalTrans;

    Image image;

    /// <summary>
    /// Set when the round first ends, so rewards and the next-bonus schedule happen once even if
    /// more hits arrive.
    /// </summary>
    bool end;

    /// <summary>
    /// Animal sprite from Start. The result screen gets this one, not the damaged-stage sprite.
    /// </summary>
    Sprite sprite;
    #endregion
    private void Start()
    {
        var list = MonoSingleton<DataTableManager>.instance.BonusGame;
        // Integer Range excludes the upper bound, so only rows 0 and 1 can be picked.
        int ran = UnityEngine.Random.Range(0, 2);
        bonusGame = list[ran];

        image = bonusIce.GetComponent<Image>();
        sprite = GetSprite(bonusGame.AnimalSpriteName);
        image.sprite = sprite;
        animalTrans = bonusIce.transform;

        startAnimalPos = animalTrans.localPosition;
        ropeStartHeight = rope.rect.height;

        startRopePos = rope.localPosition;

        MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI( false );

        ballRoot.GetComponent<Image>().sprite = GameUtils_Ball.GetBallSprite
            ( GameData.customizeInfo.ballCustomizeType );
    }
    private void Update()
    {
        Vector3 mouse = Input.mousePosition;
        // On the press frame drag becomes true and start equals the mouse, so the drag block below
        // sees a zero force.
        if ( Input.GetMouseButtonDown(0) )
        {
            drag = true;
            start = Input.mousePosition;

        }
        else if ( Input.GetMouseButtonUp(0) )
        {
            // drag is cleared before the drag block, so a release frame only shoots, after
            // resetting the basket's drag scale to zero.
            drag = false;
            Vector2 force = GetForce( mouse );
            basket.SetScale( Vector2.zero );
            Attack( force );
        }
        if ( drag )
        {
            Vector2 force = GetForce( mouse );
            DragBasket( force );
            basket.SetScale( force );
            drag = true;
        }
    }


    public void SetOnemore( bool _Onemore )
    {
        onemore = _Onemore;
    }
    /// <summary>
    /// Returns true when any UI raycast hit under the position has a Button component; hits without
    /// a Button don't count.
    /// </summary>
    private bool CheckClickUI( Vector2 _InputPos )
    {
        PointerEventData pointerData = new PointerEventData( null );
        pointerData.position = _InputPos;

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll( pointerData, results );

        int uiLayer = LayerMask.NameToLayer( "UI" );

        bool clickUI = false;
        results.ForEach( _Result =>
        {
            if ( _Result.gameObject.GetComponent<Button>() != null )
            {
                clickUI = true;
            }
        } );
        return clickUI;
    }
    /// <summary>
    /// Subtracting 90 degrees turns the basket's up axis along the force: force (0, 60) gives atan2
    /// 90, so rotation 0.
    /// </summary>
    public void DragBasket( Vector2 _Power )
    {
        float angle = Mathf.Atan2( _Power.y, _Power.x ) * Mathf.Rad2Deg - 90;

        basketTrans.transform.rotation = Quaternion.AngleAxis
            ( angle, Vector3.forward );

    }
    /// <summary>
    /// Force points from the current mouse back toward the drag start, so dragging down aims up.
    /// Example: start (100,100), mouse (100,40), power 2 gives (0,120); with maxPower 60 it is
    /// scaled by 60/120 to (0,60), keeping its direction.
    /// </summary>
    public Vector2 GetForce( Vector3 mouse )
    {

        Vector2 force = ( new Vector2( start.x, start.y ) - new Vector2( mouse.x, mouse.y ) ) * power;
        if ( force.magnitude > maxPower )
        {
            force *= maxPower / force.magnitude;
        }
        return force;
    }
    private void Attack( Vector2 _Force )
    {
        BonusGameBall ball = GameUtils_Common.AddChild<BonusGameBall>( ballRoot, ballObj );
        ball.transform.position = startPos.position;
        ball.SetInfo( _Force );
    }

    private void EndBonusGame()
    {
        if( end )
        {
            return;
        }
        end = true;
        // With onemore set, the next bonus tick becomes now plus the configured interval, and the
        // bonus manager moves on before the result screen opens.
        if( onemore )
        {
            cBonus data = MonoSingleton<DataTableManager>.instance.Bonus.Find( o => o.BonusType == BonusType.BT_Game1 );
            MonoSingleton<BonusManager>.instance.SetNextTick(GameUtils_Common.GetCurTick()
                + (GameUtils_Common.ToTick(GameConst.intervalTickNextBonusSec)));
            MonoSingleton<BonusManager>.instance.NextBonus();
        }

        image.gameObject.SetActive( false );
        StartCoroutine( EndBonusCoroutine() );
    }
    IEnumerator EndBonusCoroutine()
    {
        // Integer Range excludes max, so the +1 makes both reward rolls inclusive; for example
        // 3..5 can give 3, 4 or 5.
        int ice = UnityEngine.Random.Range( bonusGame.MinRewardIce, bonusGame.MaxRewardIce + 1 );
        int fish = UnityEngine.Random.Range( bonusGame.MinRewardFish, bonusGame.MaxRewardFish + 1 );

        Texture2D tex = GameUtils_Resource.Load<Texture2D>("Image/BonusGameAnimal/" + bonusGame.AnimalSpriteName);

        MonoSingleton<UIManager>.instance.Add<ResultBonusGameUI>().SetInfo( ice, fish, onemore, sprite, tex);

        yield return null;
    }
    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Get<GameUI>().SetActiveHideUI( true );
        MonoSingleton<UIManager>.instance.Remove<BonusGameUI>();
    }

    internal override void OnAttackBonusAnimal( Vector2 _Pos)
    {
        Transform effect = MonoSingleton<EffectManager>.instance.Play( EffectType.ET_Bonus_Hit, transform );
        effect.position = new Vector3( _Pos.x, _Pos.y, effect.position.z );

        // The sound gets the hit index before it is incremented, so the first hit plays index 0.
        MonoSingleton<SoundManager>.instance.PlayBonus(attackCount);
        attackCount += 1;
        // Thresholds are checked from the highest down, so the most damaged sprite wins. With
        // thresholds 3, 6 and 9, the fourth hit shows sprite 1 and the tenth shows sprite 3.
        if ( attackCount > bonusGame.AttackCount3 )
        {
            image.sprite = GetSprite( bonusGame.AnimalSpriteName3 );
        }
        else if ( attackCount > bonusGame.AttackCount2 )
        {
            image.sprite = GetSprite( bonusGame.AnimalSpriteName2 );
        }
        else if ( attackCount > bonusGame.AttackCount1 )
        {
            image.sprite = GetSprite( bonusGame.AnimalSpriteName1 );
        }
        StartCoroutine(CreateIceCoroutine(_Pos));
        GameUtils_Common.StartCoroutine( this, Delay( hitSec ), ref hitDelay );
        // Strict comparison: with EndCount 10 the round ends on the eleventh hit. Later hits still
        // play effects and drop ice, but EndBonusGame returns early.
        if ( bonusGame.EndCount < attackCount )
        {
            EndBonusGame();
        }
    }
    private IEnumerator Delay( float _DelaySec )
    {
        Animator ani = bonusIce.GetComponent<Animator>();
        ani.enabled = true;
        yield return new WaitForSeconds( _DelaySec );
        ani.enabled = false;
    }
    IEnumerator CreateIceCoroutine( Vector2 _Pos )
    {
        // ratio runs from 1 to 100, so a chance of 30 succeeds on 30 of 100 values; 0 never drops
        // and 100 always does.
        int ratio = UnityEngine.Random.Range( 1, 101 );
        if ( bonusGame.AttackReceiveChance >= ratio )
        {
            // Drops 1 to AttackReceiveMaxValueIce pieces, one every 0.3 seconds.
            int receiveIceValue = UnityEngine.Random.Range( 1, bonusGame.AttackReceiveMaxValueIce + 1 );
            for ( int i = 0; i < receiveIceValue; i++ )
            {
                MonoSingleton<GameManager>.instance.CreateIce( iceRoot, 100, true, true );
                yield return new WaitForSeconds( 0.3f );
            }
        }
    }
    private Sprite GetSprite( string _Name )
    {
        return GameUtils_Resource.Load<Sprite>( "Image/BonusGameAnimal/" + _Name );
    }
}
