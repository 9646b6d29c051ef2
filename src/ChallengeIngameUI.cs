/*
 * Runs the in-game screen of one challenge. SetInfo records the challenge type, opens the start
 * popup, raises the game camera above the challenge canvas and builds the stage from its table
 * rows. SetUI turns each row into a basket or a barrier, creates them all hidden, then reveals
 * them one by one at a fixed interval. Notification overrides refresh the life icons and the
 * bounce or score counters from the shared challenge state. EndGame tears everything down and
 * resets that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeIngameUI : HSNotification
{
    [Serializable]
    public class ChallengeUIInfo
    {
        public ChallengeGameType type;
        public GameObject ui;
    }

    [Serializable]
    public class BarrrierInfo
    {
        public BarrierType type;
        public GameObject barrierObj;
    }
    public GameObject scoreIconObj;

    public GameObject basketObj;

    /// <summary>
    /// One entry per challenge type; SetUI shows only the entry whose type is current.
    /// </summary>
    public List<ChallengeUIInfo> uiList = new List<ChallengeUIInfo>();
    /// <summary>
    /// Maps a barrier type to its prefab; SetUI looks up each barrier row here.
    /// </summary>
    public List<BarrrierInfo> barrierInfoList = new List<BarrrierInfo>();

    public Text titleText;
    public Text remainTimeText;
    public Text boundCountText;
    public Text scoreText;

    public List<GameObject> lifeList = new List<GameObject>();

    public void SetInfo( ChallengeGameType _Type )
    {
        // currentType must be set before SetUI starts, because the coroutine reads the type from
        // GameData rather than from the argument.
        GameData.challengeInfo.currentType = _Type;
        MonoSingleton<UIManager>.instance.Add<PlayChallengeUI>( "Challenge" ).SetInfo( _Type );
        GameData.challengeInfo.challengeState = true;

        Canvas canvas = MonoSingleton<UIManager>.instance.Get<ChallengeUI>().GetComponent<Canvas>();
        // Drawing the game camera one step above the challenge canvas camera puts the game scene
        // over that canvas.
        MonoSingleton<CameraManager>.instance.camera.depth = canvas.worldCamera.depth + 1;

        // Empties the basket list before SetUI adds this stage's baskets.
        MonoSingleton<BasketManager>.instance.ChallengeClear();

        StartCoroutine( SetUI() );

        int stage = MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo( _Type ).stage;
        titleText.text = string.Format( "Challenge {0}", stage );

        MonoSingleton<ChallengeManager>.instance.Restart();
    }

    IEnumerator SetUI()
    {
        ChallengeGameType type = GameData.challengeInfo.currentType;
        foreach ( ChallengeUIInfo info in uiList )
        {
            GameUtils_Common.SetActive( info.type == type, info.ui );
        }

        List<cChallengeGame> gameList = MonoSingleton<DataTableManager>.instance.ChallengeGame.
            FindAll( o => o.ChallengeGameType == type && o.Stage == MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo
            (type).stage );

        // The last basket row in table order; only that basket gets the last flag. Rows with no
        // barrier become baskets, and all other rows become barriers.
        cChallengeGame lastBasket = gameList.FindLast( o => o.BarrierType == BarrierType.BT_None );

        //우선 오브젝트를 만든 후 하나씩 활성화 시켜주자.
        List<GameObject> objList = new List<GameObject>();

        // Counts baskets only, so barrier rows between them don't shift basket indices.
        int basketIndex = 0;

        for ( int i = 0; i < gameList.Count; i++ )
        {
            cChallengeGame game = gameList[i];
            if ( game.BarrierType == BarrierType.BT_None )
            {
                Basket basket = GameUtils_Common.AddChild<Basket>( MonoSingleton<BasketManager>.instance.challengeRoot,
                    basketObj );
                objList.Add( basket.gameObject );
                basket.transform.localPosition = new Vector3( game.X, game.Y, 0 );
                // The first basket never gets a fish, whatever the rate roll says.
                bool fish = MonoSingleton<BasketManager>.instance.GetFishRate();
                float rotation = game.BasketRotation;
                // Baskets on the right keep the table angle and others negate it: BasketRotation
                // 30 gives z 30 when IsRight and -30 otherwise. IsRight baskets are also flipped
                // with x scale -1 below.
                rotation *= ( !game.IsRight ? -1 : 1 );
                
                Debug.Log(GameUtils_Common.GetLog( "이것이 마지막 골대인가", lastBasket.Num == game.Num, lastBasket.Num, game.Num ));
                bool last = lastBasket.Num == game.Num;
                basket.SetInfo( game.BarrierType, game.MoveType, game.MoveSec,
                    fish && basketIndex != 0, basketIndex++, new Vector3( 0, 0, rotation ),
                    game.MaxMovePos, game.MinMovePos, last );

                MonoSingleton<BasketManager>.instance.challengeBasketList.Add( basket );
                if ( game.IsRight )
                {
                    basket.transform.localScale = new Vector3( -1, 1, 1 );
                }
            }
            else
            {
                GameObject barrierPrefab
                    = barrierInfoList.Find( o => o.type == game.BarrierType ).barrierObj;
                Barrier barrier = GameUtils_Common.AddChild<Barrier>( MonoSingleton<BarrierManager>.instance.challengeRoot,
                    barrierPrefab );
                objList.Add( barrier.gameObject );
                barrier.SetInfo( game.BarrierType, game.MoveType, game.MoveSec,
                    game.BarrierScaleX, game.BarrierScaleY, game.X, game.Y,
                    game.MaxMovePos, game.MinMovePos, game.IsRight );
            }
            // Every new object, basket or barrier, starts hidden, so the reveal loop controls when
            // each appears.
            objList[objList.Count - 1].SetActive( false );
        }

        for ( int i = 0; i < objList.Count; i++ )
        {
            objList[i].SetActive( true );
            // Baskets and barriers are told apart by instance name. Basket prefab instances must
            // have names beginning with "basket", and barrier instances must not.
            if ( objList[i].gameObject.name.StartsWith( "basket" ) )
            {

                objList[i].GetComponent<Basket>().SetBasket();
            }
            else
            {
                objList[i].GetComponent<Barrier>().SetBarrier();
            }
            // One object appears per createChallengeObjectSec, in table order.
            yield return new WaitForSeconds( GameConst.createChallengeObjectSec );
        }
    }

    public void SetRemainTimeText( long _RemainTick )
    {
        remainTimeText.text = GameUtils_Common.ToTimeText( _RemainTick );
    }

    /// <summary>
    /// Destroys every spawned basket and barrier, shows the challenge list again, returns the game
    /// camera depth to 0, and clears the current type and fish count. ChallengeUI is fetched before
    /// this screen removes itself.
    /// </summary>
    public void EndGame()
    {
        GameUtils_Common.DestroyChild( MonoSingleton<BasketManager>.instance.challengeRoot.transform );
        MonoSingleton<BasketManager>.instance.ChallengeClear();
        GameUtils_Common.DestroyChild( MonoSingleton<BarrierManager>.instance.challengeRoot.transform );
        MonoSingleton<UIManager>.instance.Get<ChallengeUI>().gameObject.SetActive( true );
        MonoSingleton<CameraManager>.instance.camera.depth = 0;

        GameData.challengeInfo.currentType = ChallengeGameType.CGT_None;
        MonoSingleton<UIManager>.instance.Remove<ChallengeIngameUI>();

        GameData.challengeInfo.getFishCount = 0;
        MonoSingleton<ChallengeManager>.instance.Clear();
    }

    public void AddPointIcon( int _Point, Vector2 _Pos, string _Msg )
    {
        ScoreIcon scoreIcon = GameUtils_Common.AddChild<ScoreIcon>( gameObject, scoreIconObj );
        scoreIcon.SetInfo( _Point, _Msg, _Pos );
    }
    public void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Add<PauseChallengeUI>( "Challenge" );
    }
    internal override void OnChallengeUpdateLife()
    {
        // Walks the configured number of life slots, skipping any beyond lifeList, and shows slot
        // i only when i is below the remaining life. For example, 2 lives out of 3 shows the first
        // two icons.
        for ( int i = 0; i < GameConst.challengeNormalLife; i++ )
        {
            if ( i >= lifeList.Count )
            {
                continue;
            }
            GameUtils_Common.SetActive( i < GameData.challengeInfo.life, lifeList[i] );
        }
    }
    internal override void OnUpdateChallengeBounce()
    {
        GameData.ChallengeDetailInfo detail = MonoSingleton<ChallengeManager>.instance.
            GetChallengeDetailInfo( ChallengeGameType.CGT_Boundce );
        cBounceChallenge info = MonoSingleton<DataTableManager>.instance.BounceChallenge.
            Find( o => o.Stage == detail.stage );

        // Shows progress as total/target for the current bounce stage, e.g. "4/10".
        boundCountText.text = GameData.challengeInfo.totalBounceCount + "/" + info.BounceCount;
    }

    internal override void OnUpdateChallengeScore()
    {
        GameData.ChallengeDetailInfo detail = MonoSingleton<ChallengeManager>.instance.
            GetChallengeDetailInfo( ChallengeGameType.CGT_Score );
        cScoreChallenge info = MonoSingleton<DataTableManager>.instance.ScoreChallenge.Find( o => o.Stage == detail.stage );

        // Same total/target form, against the score stage's target score.
        scoreText.text = GameData.challengeInfo.totalScore + "/" + info.TargetScore;
    }
}
