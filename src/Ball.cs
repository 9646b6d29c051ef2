/*
 * Runs the player's ball as a physics body. The ball rests kinematic on a basket, gets launched by
 * Shoot, spins while flying, and on a goal updates progress and effects. Shoot makes the body
 * dynamic and records the start tick. Update uses that tick to offer a retry once a flight runs
 * too long, and the pause callback pushes the tick forward by each pause's length. Goalin first
 * calls Clear to re-park the ball on the hit basket, then updates the shared GameData for normal
 * or challenge mode and picks which streak effect to show.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Ball : HSNotification
{
    /// <summary>
    /// Update acts only in BS_FLY, where it checks the flight timeout and spins the ball; the other
    /// two states do nothing there.
    /// </summary>
    public enum BallState
    {
        BS_READY,
        BS_FLY,
        BS_Fall
    }

    /// <summary>
    /// Euler rotation in degrees applied once per frame during flight, so the spin rate depends on
    /// frame rate.
    /// </summary>
    public Vector3 rotate;

    /// <summary>
    /// Either renderer may be left unassigned; SetInfo fills whichever is present, so the same
    /// component serves a world sprite or a UI image.
    /// </summary>
    public SpriteRenderer sprite;
    public Image image;

    public GameObject basicEffect;
    public GameObject perfectEffect;

    /// <summary>
    /// Stronger effect shown instead of perfectEffect once the perfect streak reaches
    /// ballPerfectEffectStartScore2.
    /// </summary>
    public GameObject perfectEffect2;

    BallState state;
    Rigidbody2D body;

    GameObject ownerBasket;

    Transform tThis;

    /// <summary>
    /// Tick taken at Shoot, moved forward by each pause's length so paused time does not count
    /// toward the flight timeout.
    /// </summary>
    long startFlyTick;

    /// <summary>
    /// Local rotation captured at the moment of a goal into a new basket, or into the lower basket
    /// in challenge mode.
    /// </summary>
    Vector3 goalEuler;

    static UnityAction callback;

    protected override void AwakeBody()
    {
        tThis = transform;
        body = gameObject.GetComponent<Rigidbody2D>();

        // Kinematic keeps gravity and collisions from moving the ball until Shoot releases it.
        body.isKinematic = true;

        state = BallState.BS_READY;

        // Shifts the start tick by the pause length; e.g. start 1000 with a pause from 2000 to
        // 2300 makes it 1300, so elapsed flight time ignores the 300 paused ticks.
        MonoSingleton<GameManager>.instance.AddStartPauseCB(PauseType.PT_FlyBall, false, () =>
        {
            long pauseTick = GameData.inGameInfo.pauseEndTick - GameData.inGameInfo.pauseStartTick;
            startFlyTick += pauseTick;
        });

        // GameConst.ballSpeed is used as the body's linear drag, not as a launch speed.
        body.drag = GameConst.ballSpeed;
        body.gravityScale = GameConst.ballGravity;

        SetInfo();
    }

    void Update()
    {
        switch (state)
        {
            case BallState.BS_READY:
                break;
            case BallState.BS_FLY:
                // The OkUI null check keeps the retry prompt from being added again every frame
                // while one is open, and the pause flag holds it back during a pause.
                if (GameUtils_Common.ToTick(GameConst.resetGameSec) < GameUtils_Common.GetCurTick() - startFlyTick && MonoSingleton<UIManager>.instance.Get<OkUI>() == null && !GameData.inGameInfo.pause)
                {
                    string msg = MamaString.Get(5);

                    MonoSingleton<UIManager>.instance.Add<OkUI>().Set(msg, () =>
                    {
                        MonoSingleton<UIManager>.instance.Get<GameUI>().OnClickRetry();
                    });
                }

                tThis.Rotate(rotate);
                break;
            case BallState.BS_Fall:
                break;
        }
    }

    /// <summary>
    /// Reads the equipped customization and applies its sprite and particle colors; runs on awake
    /// and again through OnUpdateEquipBall.
    /// </summary>
    void SetInfo()
    {
        var customizeType = GameData.customizeInfo.ballCustomizeType;

        if (sprite != null)
        {
            sprite.sprite = GameUtils_Ball.GetBallSprite(customizeType);
        }

        if (image != null)
        {
            image.sprite = GameUtils_Ball.GetBallSprite(customizeType);
        }

        // Any assigned effect needs a Customize_Ball row for the equipped type, since the color
        // lookups below read from it.
        cCustomize_Ball ballCustomize = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find (o => o.CustomizeBallType == customizeType);

        if (basicEffect != null)
        {
            var main = basicEffect.GetComponent<ParticleSystem>().main;
            main.startColor = new ParticleSystem.MinMaxGradient(GameUtils_Common.ToColor(ballCustomize.BasicEffectHexColor));
        }

        if (perfectEffect != null)
        {
            // Passing true also picks up inactive children, so colors are set while the effect is
            // hidden; the first system found gets color 1 and every later one color 2.
            ParticleSystem[] particles = perfectEffect.GetComponentsInChildren<ParticleSystem>(true);

            for (int i = 0; i < particles.Length; i++)
            {
                var main = particles[i].main;

                if (i == 0)
                {
                    main.startColor = new ParticleSystem.MinMaxGradient(GameUtils_Common.ToColor(ballCustomize.PerfectEffectHexColor1));
                }
                else
                {
                    main.startColor = new ParticleSystem.MinMaxGradient(GameUtils_Common.ToColor(ballCustomize.PerfectEffectHexColor2));
                }
            }
        }

        if (perfectEffect2 != null)
        {
            ParticleSystem[] particles = perfectEffect2.GetComponentsInChildren<ParticleSystem>(true);

            for (int i = 0; i < particles.Length; i++)
            {
                var main = particles[i].main;

                if (i == 0)
                {
                    main.startColor = new ParticleSystem.MinMaxGradient(GameUtils_Common.ToColor(ballCustomize.PerfectEffectHexColor3));
                }
                else
                {
                    main.startColor = new ParticleSystem.MinMaxGradient(GameUtils_Common.ToColor(ballCustomize.PerfectEffectHexColor4));
                }
            }
        }
    }

    public BallState GetBallState()
    {
        return state;
    }

    /// <summary>
    /// isKinematic must be cleared before AddForce, because force on a kinematic body has no
    /// effect.
    /// </summary>
    public void Shoot(Vector2 force)
    {
        body.isKinematic = false;
        startFlyTick = GameUtils_Common.GetCurTick();
        body.AddForce(force);
        SetState(BallState.BS_FLY);

        // A flying ball has no owner basket until Clear parks it again.
        ownerBasket = null;

        transform.tag = "Ball";

        if (GameData.challengeInfo.challengeState)
        {
            MonoSingleton<BasketManager>.instance.challengeBasketList[GameData.challengeInfo.stage].ShootEffect();

            // The basic trail shows only below the second streak threshold; at or above it the
            // perfect effects take over at the goal.
            if (GameData.challengeInfo.perfectScore < GameConst.ballPerfectEffectStartScore2)
                basicEffect.SetActive(true);
        }
        else
        {
            MonoSingleton<BasketManager>.instance.GetLowerBasketComponent().ShootEffect();

            if (GameData.inGameInfo.perfectCount < GameConst.ballPerfectEffectStartScore2)
            {
                basicEffect.SetActive(true);
            }
        }

        // 특수 가이드라인일 경우 카운트 감소 - 슈팅시작
        if (GameData.inGameInfo.guideLineType == GuideLineType.GLT_Super)
            MonoSingleton<GameManager>.instance.DecreaseSuperGuideLineCount();
    }

    public GameObject GetOwnerBasket()
    {
        return ownerBasket;
    }

    /// <summary>
    /// Puts the ball on the trajectory layer or the play layer, which decides what it can collide
    /// with.
    /// </summary>
    public void ApplyTrajectoryCollisionLayer(bool flag)
    {
        if (flag)
        {
            gameObject.layer = LayerMask.NameToLayer("col_ball_trajectory");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("col_ball_play");
        }
    }

    public void SetUpAngle(Vector3 _Up)
    {
        tThis.up = _Up;
    }

    public void SetState(BallState _BallState)
    {
        state = _BallState;
    }

    /// <summary>
    /// Picks basket0 in normal mode or the first challenge basket in challenge mode, then runs the
    /// full goal handling.
    /// </summary>
    public void Goalin()
    {
        if (!GameData.challengeInfo.challengeState)
        {
            Goalin(MonoSingleton<BasketManager>.instance.basket0);
        }
        else
        {
            Goalin(MonoSingleton<BasketManager>.instance.challengeBasketList[0]);
        }
    }

    /// <summary>
    /// Clear runs first so the ball is stopped, kinematic and placed on the basket before any score
    /// or stage change.
    /// </summary>
    public void Goalin(Basket _Basket)
    {

        Clear(_Basket);

        MonoSingleton<SoundManager>.instance.Play(SoundType.ST_Goal);

        // A basket other than the lower one counts as progress; landing back in the lower basket
        // only resets challenge counters below.
        if (MonoSingleton<BasketManager>.instance.GetLowerBasket() != _Basket.gameObject)
        {
            if (GameData.challengeInfo.challengeState)
            {
                // hoop holds the highest basket index reached. With hoop 3, a goal into index 2
                // resets the streak counters and leaves hoop at 3; a goal into index 4 raises hoop
                // to 4.
                int index = MonoSingleton<BasketManager>.instance.challengeBasketList.IndexOf(_Basket);

                if(GameData.challengeInfo.currentType == ChallengeGameType.CGT_Boundce)
                {
                    if (GameData.challengeInfo.hoop > index)
                        GameData.challengeInfo.bounceCount = 0;
                }
                else if(GameData.challengeInfo.currentType == ChallengeGameType.CGT_Score)
                {
                    Debug.Log(GameUtils_Common.GetLog(GameData.challengeInfo.hoop >= index, "골1"));
                    
                    if (GameData.challengeInfo.hoop > index)
                    {
                        GameData.challengeInfo.scoreBounce = 0;
                        GameData.challengeInfo.perfectScore = 0;
                    }
                }

                if (GameData.challengeInfo.hoop < index)
                    GameData.challengeInfo.hoop = index;

                GameData.challengeInfo.stage = index;

                MonoSingleton<ScoreManager>.instance.Goal(tThis.position);

                // True once the last basket is reached, e.g. hoop 4 with five challenge baskets;
                // the stage table's target then decides between the over and completed screens.
                if (GameData.challengeInfo.hoop + 1 == MonoSingleton<BasketManager>.instance.challengeBasketList.Count)
                {
                    if (GameData.challengeInfo.currentType == ChallengeGameType.CGT_Boundce)
                    {
                        var detail = MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(ChallengeGameType.CGT_Boundce);
                        var table = MonoSingleton<DataTableManager>.instance.BounceChallenge.Find(o => o.Stage == detail.stage);

                        if (GameData.challengeInfo.totalBounceCount < table.BounceCount)
                        {
                            MonoSingleton<UIManager>.instance.Add<OverChallengeUI>("Challenge");
                        }
                        else
                        {
                            MonoSingleton<UIManager>.instance.Add<CompletedChallengeUI>("Challenge");
                        }
                    }
                    else if (GameData.challengeInfo.currentType == ChallengeGameType.CGT_Score)
                    {
                        var detail = MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(ChallengeGameType.CGT_Score);
                        var table = MonoSingleton<DataTableManager>.instance.ScoreChallenge.Find(o => o.Stage == detail.stage);

                        if (GameData.challengeInfo.totalScore < table.TargetScore)
                        {
                            MonoSingleton<UIManager>.instance.Add<OverChallengeUI>("Challenge");
                        }
                        else
                        {
                            MonoSingleton<UIManager>.instance.Add<CompletedChallengeUI>("Challenge");
                        }
                    }
                    else
                    {
                        MonoSingleton<UIManager>.instance.Add<CompletedChallengeUI>("Challenge");
                    }
                }
            }
            else
            {
                // Normal mode: score, advance the stage, stop barrier movement and move to the
                // next game.
                MonoSingleton<ScoreManager>.instance.Goal(tThis.position);

                GameData.inGameInfo.stage++;
                MonoSingleton<BarrierManager>.instance.StopCoroutine();

                if(GameData.inGameInfo.resourceType == ResourceType.RT_Ice)
                        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_GoalIceBasket);

                MonoSingleton<GameManager>.instance.SetNextGame();

            }

            MonoSingleton<HSNotiManager>.instance.Notify<Vector3>(NotifyType.NT_Goal, tThis.position);

            goalEuler = tThis.localEulerAngles;
        }
        else
        {
            // In normal mode, landing back in the lower basket changes no progress; only the
            // effect updates below run.
            if (GameData.challengeInfo.challengeState)
            {
                // Landing back in the lower basket during a challenge wipes the bounce, total and
                // perfect counters before recording the basket index.
                GameData.challengeInfo.bounceCount = 0;
                GameData.challengeInfo.totalScore = 0;
                GameData.challengeInfo.perfectScore = 0;

                int index = MonoSingleton<BasketManager>.instance.challengeBasketList.IndexOf(_Basket);

                if (GameData.challengeInfo.hoop < index)
                    GameData.challengeInfo.hoop = index;

                GameData.challengeInfo.stage = index;

                MonoSingleton<HSNotiManager>.instance.Notify<Vector3>(NotifyType.NT_Goal, tThis.position);

                goalEuler = tThis.localEulerAngles;
            }
        }

        basicEffect.SetActive(false);

        // Both mode counters are checked in either mode. At the second threshold only
        // perfectEffect2 shows; between the first and second thresholds only perfectEffect shows;
        // below both, neither shows.
        perfectEffect2.SetActive(GameData.challengeInfo.perfectScore >= GameConst.ballPerfectEffectStartScore2 || GameData.inGameInfo.perfectCount >= GameConst.ballPerfectEffectStartScore2);

        if(perfectEffect2.activeSelf)
            MonoSingleton<EffectManager>.instance.Play(EffectType.ET_BGPerfect, MonoSingleton<CameraManager>.instance.transform);

        perfectEffect.SetActive(!perfectEffect2.activeSelf && (GameData.challengeInfo.perfectScore >= GameConst.ballPerfectEffectStartScore || GameData.inGameInfo.perfectCount >= GameConst.ballPerfectEffectStartScore));
    }

    /// <summary>
    /// Re-parks the ball on whichever basket is currently the lower one.
    /// </summary>
    public void Clear()
    {
        Basket basketTmp = MonoSingleton<BasketManager>.instance.GetLowerBasketComponent();

        Clear(basketTmp);
    }

    /// <summary>
    /// Turns off the basic and first perfect effects; perfectEffect2 is left as it is.
    /// </summary>
    public void ClearEffect()
    {
        if (basicEffect != null)
        {
            basicEffect.SetActive(false);
        }

        if( perfectEffect !=  null )
        {
            perfectEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Velocities are zeroed before making the body kinematic, so no leftover motion carries into
    /// the next shot.
    /// </summary>
    public void Clear(Basket _Basket)
    {
        body.velocity = Vector3.zero;
        body.angularVelocity = 0f;
        body.isKinematic = true;
        SetState(BallState.BS_READY);

        MonoSingleton<GameManager>.instance.ResetShoot();

        tThis.position = _Basket.transform.position;
        ownerBasket = _Basket.gameObject;
    }



    /// <summary>
    /// Reapplies the sprite and effect colors from the current customization data.
    /// </summary>
    internal override void OnUpdateEquipBall()
    {
        SetInfo();
    }
}
