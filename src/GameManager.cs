/*
 * Runs the core shoot-the-ball loop: it starts the game, turns mouse or touch drags into a shot
 * force, previews the path and fires the ball, then sets up each next stage from the data tables.
 * Update handles press and release and the coroutine polls the drag every deltaTime seconds. They
 * share m_bDrag, m_vtrStart and bStart, so a release only fires if the coroutine has already seen
 * the drag pass the minimum power. Pause changes write to GameData.inGameInfo and run callbacks
 * registered per pause type and pause state. GameStart and Clear reset the shared in-game data
 * before play.
 */
using Assets.SimpleAndroidNotifications;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using NotificationManager = Assets.SimpleAndroidNotifications.NotificationManager;
using Debug = UnityEngine.Debug;

public class GameManager : MonoSingleton<GameManager>
{
    /// <summary>
    /// When set, SetNextGame logs the stage and ice rows it picked.
    /// </summary>
    public bool debugMode;

    public GameObject iceObj;
    public GameObject fishObj;

    public Transform endCollider;

    public Ball ball;
    public SpriteRenderer bgSprite;

    public EventSystem eventSystem;
    public GameObject m_trajectory;
    /// <summary>
    /// Seconds between UpdateCoroutine ticks; Shoot also multiplies the shot force by it, so
    /// changing it changes both preview refresh and shot strength.
    /// </summary>
    public float deltaTime;
    
    /// <summary>
    /// Screen position where the current drag began; GetForce measures the pull from here.
    /// </summary>
    private Vector3 m_vtrStart;
    /// <summary>
    /// True only while the current drag is past GameConst.dragMinPower; a release shoots only when
    /// this is set.
    /// </summary>
    private bool bStart = false;
    private bool m_bDrag = false;

    /// <summary>
    /// Holds at most one callback per pause type and pause state pair, enforced by AddStartPauseCB.
    /// </summary>
    private List<PauseInfo> pauseInfoList = new List<PauseInfo>();

    private Camera gameUICamera;
    private Ray gameUIRay;

    /// <summary>
    /// Holds a layer index from LayerMask.NameToLayer, not a bit mask, so CheckClickUI compares it
    /// directly with gameObject.layer.
    /// </summary>
    private int uiLayerMask;

    private UnityEngine.UI.GraphicRaycaster graphicRaycaster;

    private void Start()
    {
        // 데이터 및 툴 초기화
        MonoSingleton<DataTableManager>.instance.Init();
        MonoSingleton<BillingManager>.instance.InitBilling();
        MonoSingleton<SoundManager>.instance.PlayBGM(SoundType.ST_BGM_1);
        ballRigidbody = ball.GetComponent<Rigidbody2D>();
        Application.targetFrameRate = 60;
        Debug.Log(GameUtils_Common.GetLog(SystemInfo.deviceName, SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier));
        // 개임용 UI 생성
        gameUICamera = MonoSingleton<UIManager>.instance.Add<GameUI>().GetComponentInChildren<Camera>();
        uiLayerMask = LayerMask.NameToLayer("UI");
        graphicRaycaster = MonoSingleton<UIManager>.instance.Get<GameUI>().GetComponent<UnityEngine.UI.GraphicRaycaster>();
        // UpdateCoroutine -> 드래그 동작 관련
        GameStart();
        // The drag coroutine runs for the object's lifetime; GameStart must already have reset the
        // shot state it reads.
        StartCoroutine(UpdateCoroutine());
    }

    private void Update()
    {
        // While a bonus, challenge or customize popup is open, input is ignored. The exception is
        // when the in-game challenge UI is also present. UpdateCoroutine uses the same test to
        // cancel any drag in progress.
        if (MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>() == null
            && (MonoSingleton<UIManager>.instance.Get<BonusGameUI>() != null
            || MonoSingleton<UIManager>.instance.Get<ChallengeUI>() != null
            || MonoSingleton<UIManager>.instance.Get<CustomizeUI>() != null))
        {
            return;
        }
        
        Vector3 inputPos = Input.mousePosition;

        // Negative coordinates, such as a pointer left of or below the window, are rejected; there
        // is no upper bound check.
        if (IsPossibleClickRect(inputPos) == false)
        {
            return;
        }

        // A press on a UI button does not start a drag, except while a challenge is running.
        if (CheckClickUI(inputPos) && !GameData.challengeInfo.challengeState)
        {
            return;
        }

        // Drags are accepted only while the ball waits in BS_READY, so a ball in flight cannot be
        // re-shot.
        if (ball.GetBallState() != Ball.BallState.BS_READY)
        {
            return;
        }

        // Starting a drag also counts a play, because HSNotiManager.Notify adds one to
        // MT_PlayGameCount for NT_StartDrag.
        if (Input.GetMouseButtonDown(0))
        {
            MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_StartDrag);
            m_bDrag = true;
            m_vtrStart = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The drag state, preview and basket scale are reset on every release, whether or not
            // a shot follows.
            m_bDrag = false;
            m_trajectory.GetComponent<Trajectory>().Hide();
            MonoSingleton<BasketManager>.instance.SetBasketScale(Vector3.one);

            // bStart is set by UpdateCoroutine once the pull passes the minimum, so a short tap
            // releases without shooting.
            if (bStart)
            {
                Shoot();
            }
        }
    }

    /// <summary>
    /// Polls every deltaTime seconds instead of every frame. WaitForSeconds uses scaled time, so
    /// this loop stalls while SetStopGame holds Time.timeScale at 0.
    /// </summary>
    private IEnumerator UpdateCoroutine()
    {
        while (true)
        {
            // 팝업창이 떠있을 때 안됨
            if (MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>() == null
                && (MonoSingleton<UIManager>.instance.Get<BonusGameUI>() != null
                || MonoSingleton<UIManager>.instance.Get<ChallengeUI>() != null
                || MonoSingleton<UIManager>.instance.Get<CustomizeUI>() != null))
            {
                // Cancelling here clears m_bDrag, so a release after the popup closes cannot shoot
                // from a stale start point.
                m_bDrag = false;
                m_trajectory.GetComponent<Trajectory>().Hide();
                MonoSingleton<BasketManager>.instance.SetBasketScale(Vector3.one);
                yield return new WaitForSeconds(deltaTime);
                continue;
            }

            Vector3 inputPos = Input.mousePosition;

            if (CheckClickUI(inputPos) && !GameData.challengeInfo.challengeState)
            {
                m_bDrag = false;
                m_trajectory.GetComponent<Trajectory>().Hide();
                MonoSingleton<BasketManager>.instance.SetBasketScale(Vector3.one);
                yield return new WaitForSeconds(deltaTime);
                continue;
            }

            if (m_bDrag)
            {
                // Recomputed from the live pointer each tick, so the preview follows the finger
                // until release.
                Vector2 force = GetForce(inputPos);

                if (force.magnitude > GameConst.dragMinPower)
                {
                    // Marks the round as started, which makes OnApplicationPause open the GameUI
                    // pause screen.
                    GameData.inGameInfo.started = true;

                    bStart = true;

                    GetTrajectory().Show();

                    MonoSingleton<BasketManager>.instance.SetBasketScale(force);

                    CalculatePath(force);
                }
                else
                {
                    // Pulling back under the minimum after passing it clears bStart, so releasing
                    // there does not shoot.
                    if (bStart)
                    {
                        bStart = false;

                        m_trajectory.GetComponent<Trajectory>().Hide();

                        MonoSingleton<BasketManager>.instance.SetBasketScale(Vector3.one);

                        yield return new WaitForSeconds(deltaTime);
                        continue;
                    }
                }
            }

            yield return new WaitForSeconds(deltaTime);
        }
    }

    /// <summary>
    /// Records the tick when the app leaves and when it returns. The rest of the game can then
    /// measure the time spent away.
    /// </summary>
    private void OnApplicationPause(bool _Pause)
    {
        if (_Pause)
        {
            // 마지막 멈추는 틱을 나중에 갱신한다. (앱을 나가서 병신됐다가 들어올 때를 위해)
            GameData.inGameInfo.pauseStartTick = GameUtils_Common.GetCurTick();

            // The pause screen opens only if a drag has already started the round.
            if (GameData.inGameInfo.started)
            {
                MonoSingleton<UIManager>.instance.Get<GameUI>().OnPause();
            }
        }
        else
        {
            GameData.inGameInfo.pauseEndTick = GameUtils_Common.GetCurTick();
        }

        GameData.inGameInfo.pause = _Pause;

        // FindAll returns a new list, so a callback that adds or removes pause entries does not
        // disturb this loop.
        pauseInfoList.FindAll(_Is =>
        {
            return _Is.pause == _Pause;
        }).ForEach(_Info =>
        {
            _Info.cb();
        });
    }

    /// <summary>
    /// Stops or resumes game time and runs the same pause callbacks as an app pause, but records no
    /// ticks.
    /// </summary>
    public void SetStopGame(bool _Pause)
    {
        if (_Pause)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

        GameData.inGameInfo.pause = _Pause;

        pauseInfoList.FindAll(_Is =>
        {
            return _Is.pause == _Pause;
        }).ForEach(_Info =>
        {
            _Info.cb();
        });
    }

    /// <summary>
    /// A second registration for the same type and state is ignored, and the first callback stays
    /// in place.
    /// </summary>
    public void AddStartPauseCB(PauseType _PauseType, bool _Pause, Action _CB)
    {
        PauseInfo pauseInfo = pauseInfoList.Find(_Is =>
        {
            return _Is.pause == _Pause
            && _Is.pauseType == _PauseType;
        });

        if (pauseInfo == null)
        {
            pauseInfoList.Add(new PauseInfo()
            {
                cb = _CB,
                pause = _Pause,
                pauseType = _PauseType,
            });
        }
    }

    public void RemoveStartPauseCB(PauseType _PauseType, bool _Pause)
    {
        PauseInfo pauseInfo = pauseInfoList.Find(_Is =>
        {
            return _Is.pause == _Pause
            && _Is.pauseType == _PauseType;
        });

        if (pauseInfo != null)
        {
            pauseInfoList.Remove(pauseInfo);
        }
    }


    /// <summary>
    /// Only negative coordinates are refused.
    /// </summary>
    private bool IsPossibleClickRect(Vector2 _InputPos)
	{
        if (_InputPos.x < 0)
        {
            return false;
        }
        if (_InputPos.y < 0)
        {
            return false;
        }

        return true;
	}

    private bool CheckClickUI(Vector2 _InputPos)
    {
        return CheckClickUI(_InputPos, false);
    }

    /// <summary>
    /// Raycasts through every EventSystem raycaster at the position. It returns true if any hit is
    /// on the UI layer and carries a Button component. When _Log is set, it logs each hit's name.
    /// </summary>
    private bool CheckClickUI(Vector2 _InputPos, bool _Log)
    {
        //레이캐스트 연산
        PointerEventData m_ped = new PointerEventData(null);
        m_ped.position = _InputPos;
        List<RaycastResult> m_rrList = new List<RaycastResult>();

        eventSystem.RaycastAll(m_ped, m_rrList);

        bool clickUI = false;

        m_rrList.ForEach(_Result =>
        {
            if (_Log)
            {
                Debug.Log(GameUtils_Common.GetLog("호버!", _Result.gameObject.name));
            }
            
            if (_Result.gameObject.layer == this.uiLayerMask && _Result.gameObject.GetComponent<UnityEngine.UI.Button>() != null)
            {
                clickUI = true;
            }
        });

        return clickUI;
    }

    /// <summary>
    /// Clear runs first to reset GameData.inGameInfo before the managers and UI are told that a new
    /// game begins. NT_GameStartUI must come before the final SetSuperGuideLine call, as the Korean
    /// comment notes.
    /// </summary>
    public void GameStart()
    {
        // 하드코딩하지 말고 테이블의 첫번째 값으로 리셋할 때 아래 코드 실행하기
        Clear();
        SetSuperGuideLine(false);
        ResetShoot();
        MonoSingleton<ScoreManager>.instance.Clear();
        MonoSingleton<CameraManager>.instance.Clear();
        MonoSingleton<BasketManager>.instance.Clear();
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWalletInfo);
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_GameStartUI);
        MonoSingleton<BarrierManager>.instance.Init();
        ball.Goalin();
        SetSuperGuideLine(false);
        SetSuperGuideLine(false);

        // 시작할 때 보너스 게임 구간인지 갱신된 상태를 알리기 위해 NT_GameStartUI 호출 후 아래 코드 호출
        SetSuperGuideLine(false);

        // The best-score effect flag is set only when no best score exists yet (0).
        if (GameData.inGameInfo.bestScore != 0)
        {
            GameData.inGameInfo.viewBestScoreEffect = false;
        }
        else
        {
            GameData.inGameInfo.viewBestScoreEffect = true;
        }
    }

    /// <summary>
    /// Picks a stage row by weighted random. It takes the largest StageRate1 as the range, rolls 0
    /// to max inclusive (Range's int upper bound is exclusive, hence +1), and returns the first row
    /// whose StageRate1 reaches the roll. With rates 30, 60, 100 in table order, a roll of 45 picks
    /// the second row. For stages up to 10 and every third stage (stage 0 included), the range
    /// comes from the last normal, non-moving row. Otherwise it comes from the last row with a
    /// nonzero rate.
    /// </summary>
    private cStage GetStage()
    {
        cStage stage = null;

        // 정상 플로우라면 3단위 클리어 중에서 적임자 데이터 테이블에서 찾는다
        if (GameData.inGameInfo.stage % 3 == 0 || GameData.inGameInfo.stage <= 10)
        {
            cStage lastNormalStage = MonoSingleton<DataTableManager>.instance.Stage.FindLast(_Is =>
            {
                return _Is.StageType == StageType.ST_Normal
                && _Is.MoveType == MoveType.MT_None;
            });

            int maxRate = lastNormalStage.StageRate1;
            int stageNum = UnityEngine.Random.Range(0, maxRate + 1);

            stage = MonoSingleton<DataTableManager>.instance.Stage.Find(_Is =>
            {
                return _Is.StageRate1 >= stageNum;
            });
        }
        else
        {
            // 컨티뉴 플로우라면 모두 노말로 끄집어낸다
            cStage lastNormalStage = MonoSingleton<DataTableManager>.instance.Stage.FindLast(_Is =>
            {
                return _Is.StageRate1 != 0;
            });

            int maxRate = lastNormalStage.StageRate1;
            int stageNum = UnityEngine.Random.Range(0, maxRate + 1);
            stage = MonoSingleton<DataTableManager>.instance.Stage.Find(_Is =>
            {
                return _Is.StageRate1 >= stageNum;
            });
        }

        return stage;
    }

    /// <summary>
    /// Rolls 0 to 100 inclusive and returns the first ice row whose ClaRate reaches the roll. Find
    /// returns null if no row does.
    /// </summary>
    private cStage_Ice GetStageIce()
    {
        int stageRandom = UnityEngine.Random.Range(0, 101);

        cStage_Ice iceData = MonoSingleton<DataTableManager>.instance.Stage_Ice.Find(_Is =>
        {
            return _Is.ClaRate >= stageRandom;
        });

        return iceData;
    }

    private void Shoot()
    {
        MonoSingleton<SoundManager>.instance.Play(SoundType.ST_Throw);

        // Fires with the force at the release position, scaled by deltaTime and
        // GameConst.shootPower.
        ball.Shoot(GetForce(Input.mousePosition) * deltaTime * GameConst.shootPower);
    }

    public void CalculatePath(Vector2 _Power)
    {
        var owner = ball.GetOwnerBasket();

        if (owner != null)
		{
            // Turns the ball's owner basket to face the shot: Atan2 gives 90° for a straight-up
            // force (0,1), and subtracting 90 makes that rotation 0.
            var shootAngle = Mathf.Atan2(_Power.y, _Power.x) * Mathf.Rad2Deg - 90;
            owner.transform.rotation = Quaternion.AngleAxis(shootAngle, Vector3.forward);
        }

        // 궤적에 영향주는 레이어의 설정을 바꾼 후 하나 만들고
        ball.ApplyTrajectoryCollisionLayer(true);
        // The trajectory collision layers are switched on just for this simulation and back off
        // right after. This way the preview sees them and the ball's normal collisions are
        // restored.
        GetTrajectory().CalculatePath(ball.gameObject, _Power);
        // 궤적에 영향주는 레이어의 설정을 원래대로 돌림
        ball.ApplyTrajectoryCollisionLayer(false);
    }

    private Trajectory trajectory;
    private Trajectory GetTrajectory()
    {
        if (trajectory == null)
        {
            trajectory = m_trajectory.GetComponent<Trajectory>();
        }

        return trajectory;
    }

    /// <summary>
    /// Works like a slingshot: the force is the start point minus the current point, so pulling
    /// down aims up. Start (500,400) and pointer (450,300) give (50,100) before scaling. The result
    /// is scaled by ballPower and capped at dragMaxPower length, keeping its direction.
    /// </summary>
    public Vector2 GetForce(Vector3 mouse)
    {
        float vDeltaTime = MonoSingleton<GameManager>.instance.deltaTime;
        Vector2 vVec = new Vector2(m_vtrStart.x, m_vtrStart.y) - new Vector2(mouse.x, mouse.y);

        // Acts as max(0, y): a negative y falls below the min and becomes 0, and a positive y
        // equals the max and stays. A pointer above the start, such as (450,500), gives (50,0).
        vVec.y = Mathf.Clamp(vVec.y, 0, vVec.y);

        Vector2 vDiretion = vVec * GameConst.ballPower;
        if (vDiretion.magnitude > GameConst.dragMaxPower)
        {
            vDiretion *= GameConst.dragMaxPower / vDiretion.magnitude;
        }

        return vDiretion;
    }

    private Rigidbody2D ballRigidbody;
    
    /// <summary>
    /// Restores normal ball collisions and clears bStart, so no pending release can shoot.
    /// </summary>
    public void ResetShoot()
    {
        ball.ApplyTrajectoryCollisionLayer(false);
        bStart = false;
    }

    public void SetNextGame()
    {
        ResetShoot();

        cStage stage = GetStage();
        cStage_Ice stageIce = GetStageIce();

        // Debug로그
        if (debugMode)
        {
            Debug.Log(GameUtils_Common.GetLog("NextStage", GameUtils_Common.GetMember(stage)));
            Debug.Log(GameUtils_Common.GetLog("NextStage_Ice", GameUtils_Common.GetMember(stageIce)));
        }

        // The ice barrier is used only when the ice roll gives RT_Ice and the stage basket does
        // not move.
        bool iceBarrier = (stageIce.ResourceType == ResourceType.RT_Ice);
        bool moveBasket = (stage.MoveType != MoveType.MT_None);

        MonoSingleton<BasketManager>.instance.SetNextBasket(stage, iceBarrier && !moveBasket);
        MonoSingleton<BarrierManager>.instance.SetNextBarrier(stage);

        // 다음 바리어 타입에 따라 슈퍼 가이드 라인을 해금할 수 있게 하거나, 잠시 비활성화한다.
        if (stage.BarrierType != BarrierType.BT_None)
        {
            // With a barrier ahead, the super guide line can be unlocked only if none remain. If
            // some remain, the current setting is left unchanged.
            if (GameData.inGameInfo.remainSuperGuideLineCount <= 0)
            {
                MonoSingleton<UIManager>.instance.Get<GameUI>().SetSuperGuideable(true);
            }
        }
        else
        {
            MonoSingleton<UIManager>.instance.Get<GameUI>().SetSuperGuideable(false);
        }
    }

    public void SetSuperGuideLine(bool _Active)
    {
        SetSuperGuideLine(_Active, 0);
    }

    /// <summary>
    /// Activating stores _SuperGuideLineCount as the remaining uses and blocks unlocking.
    /// Deactivating returns to the normal guide line with zero remaining. The one-argument overload
    /// passes 0.
    /// </summary>
    public void SetSuperGuideLine(bool _Active, int _SuperGuideLineCount)
    {
        MonoSingleton<BasketManager>.instance.SetSuperGuideLine(_Active);
        MonoSingleton<BarrierManager>.instance.SetSuperGuideLine(_Active);

        // true라면 저장된 개수만큼 꺼낸다
        if (_Active)
        {
            GameData.inGameInfo.remainSuperGuideLineCount = _SuperGuideLineCount;
            MonoSingleton<UIManager>.instance.Get<GameUI>().SetSuperGuideLineCount();
            MonoSingleton<UIManager>.instance.Get<GameUI>().SetSuperGuideable(false);
            GameData.inGameInfo.guideLineType = GuideLineType.GLT_Super;
        }
        else
        {
            MonoSingleton<UIManager>.instance.Get<GameUI>().SetSuperGuideable(false);
            GameData.inGameInfo.guideLineType = GuideLineType.GLT_Normal;
            GameData.inGameInfo.remainSuperGuideLineCount = 0;
        }
    }

    /// <summary>
    /// Each call uses one super guide line. From 1 it drops to 0, which switches the super line
    /// off.
    /// </summary>
    public void DecreaseSuperGuideLineCount()
	{
        GameData.inGameInfo.remainSuperGuideLineCount--;

        MonoSingleton<UIManager>.instance.Get<GameUI>().SetSuperGuideLineCount();

        if (GameData.inGameInfo.remainSuperGuideLineCount <= 0)
		{
            SetSuperGuideLine(false);
        }
	}

    /// <summary>
    /// Resets the per-round fields of GameData.inGameInfo. Stage returns to 0, which GetStage
    /// treats as the normal flow.
    /// </summary>
    public void Clear()
    {
        GameData.inGameInfo.guideLineType = GuideLineType.GLT_Normal;
        GameData.inGameInfo.resourceType = ResourceType.RT_None;
        GameData.inGameInfo.score = 0;
        GameData.inGameInfo.perfectCount = 0;

        MonoSingleton<ScoreManager>.instance.ClearBumpedScore();

        GameData.inGameInfo.pauseStartTick = 0;
        GameData.inGameInfo.pauseEndTick = 0;
        GameData.inGameInfo.remainSuperGuideLineCount = 0;
        GameData.inGameInfo.stage = 0;
        GameData.inGameInfo.pause = false;
        GameData.inGameInfo.viewBestScoreEffect = false;
        GameData.inGameInfo.started = false;
        GameData.inGameInfo.firstKilled = true;
        GameData.inGameInfo.basketBumped = false;
    }

    public void RetryGame()
    {
        // 기록 초기화
        MonoSingleton<ScoreManager>.instance.Retry();

        // 공 초기화
        ball.Clear();

        // 카메라기 뻘짓하지 않도록 초기화
        MonoSingleton<CameraManager>.instance.FocusBall();

        // 바스켓 초기화
        MonoSingleton<BasketManager>.instance.GetLowerBasket().transform.localEulerAngles = Vector3.zero;
        // Zeroes the lower basket's local rotation and sets its face back to Idle.
        MonoSingleton<BasketManager>.instance.SetFace(Basket.FaceType.Idle);
    }


    #region 로직 무관 연출용 코드

    /// <summary>
    /// Spawns an ice or fish prefab under _Root at a random offset of up to ±_Size on each axis. It
    /// grows it to 1.5 and moves it over 0.5 s, then shrinks it back over 0.5 s and destroys it.
    /// When _Added is set, it credits one unit of that resource to the wallet once the animation
    /// ends.
    /// </summary>
    public void CreateIce(GameObject _Root, float _Size, bool _Added, bool _Ice)
	{
        float randomX = UnityEngine.Random.Range(-_Size, _Size);
        float randomY = UnityEngine.Random.Range(-_Size, _Size);

        GameObject prefabObj = _Ice ? iceObj : fishObj;

        Transform ice = GameUtils_Common.AddChild<Transform>(_Root, prefabObj);
        ice.localPosition += new Vector3(randomX, randomY, 0);

        GameUtils_Tween.TweenScale(ice, Vector2.one * 1.5f, 0.5f);
        GameUtils_Tween.TweenPosition(ice, new Vector3(0.26f, 0.9f, _Root.transform.position.z), 0.5f, () =>
        {
            GameUtils_Tween.TweenScale(ice, Vector2.one, 0.5f, () =>
            {
                // Ref) Destroy는 동기화가 안됨(프레임 끝날 때 파괴됨)
                if (ice != null)
                {
                    // The null check skips Destroy if the object is already gone before the tween
                    // finishes.
                    Destroy(ice.gameObject);
                }

                if (_Added && _Ice)
                {
                    Routine_Wallet.AddIce(true, 1);
                }
                else if (_Added && !_Ice)
                {
                    Routine_Wallet.AddFish(true, 1);
                }
                return;
            });
        });
    }

    #endregion

}
