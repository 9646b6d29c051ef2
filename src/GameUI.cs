/*
 * Drives the main in-game HUD. It manages the start, pause and game-over popups, the score text,
 * the super guide line indicators, the bonus button and its countdown, and the progress sliders
 * for customizations and challenges. As an HSNotification it reacts to overridden callbacks, such
 * as drag start, bonus changes and ad success, by toggling these objects and reading GameData.
 * Button handlers mostly forward to manager singletons. Ad-driven actions finish later in
 * OnFullSuccess or OnRewardSuccess, matched by the ad type they requested. Two coroutine fields
 * are passed by reference to GameUtils_Common.StartCoroutine along with each new bonus countdown
 * or effect delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : HSNotification
{
    /// <summary>
    /// Bonus button variants; OnUpdateBonus shows only the one whose GameObject name matches the
    /// table row's IceUIPrefabName and hides the rest.
    /// </summary>
    public List<GameObject> bonusList;
    /// <summary>
    /// One indicator per super guide line; SetSuperGuideLineCount shows the first N of them, where
    /// N is the remaining count.
    /// </summary>
    public List<GameObject> superGuideLineList;
    public GameObject gameOverPopup;
    public GameObject gameStartPopup;
    public GameObject pausedPopup;
    public GameObject superGuideLine;
    public GameObject ingame;
    public GameObject onlyIngameObj;
    public GameObject remainBonusTime;
    public GameObject scoreIconObj;
    public GameObject someIceButton;
    /// <summary>
    /// Objects hidden while settings is open, and shown again through SetActiveHideUI(true) when
    /// the bonus result closes.
    /// </summary>
    public List<GameObject> activeFalseOpenOtherUI;
    public Transform iceTrans;

    public Image remainBonusImageBG;
    public Image remainBonusImage;
    public Text remainBonusText;
    public Text remainBonusTimeText;
    public Text scoreText;
    public Text bestScore;
    public Text remainText;

    public Slider challengeSlider;
    public Slider customizeSlider;

    private IEnumerator delayCoroutine;
    private IEnumerator waitBonusTimer;

    /// <summary>
    /// Fills the sliders and score colors, plays the title sound and draws the bonus button. The
    /// remaining-bonus panel and best score start hidden until OnRemainBonusTime or
    /// OnViewBestScoreEffect shows them.
    /// </summary>
    void Start()
    {
        SetSlider();
        OnUpdateEquipBG();

        MonoSingleton<SoundManager>.instance.Play(SoundType.ST_EnterTitle);
        OnUpdateBonus();

        GameUtils_Common.SetActive(false, remainBonusTime, bestScore.gameObject);
    }

    /// <summary>
    /// Pops the score text to double size and back, 0.3 s each way. The new score is written only
    /// after the shrink finishes, so the number changes once the text is back at normal scale.
    /// </summary>
    public void AddScore()
    {
        GameUtils_Tween.TweenScale(scoreText.transform, Vector3.one * 2f, 0.3f, () =>
        {
            GameUtils_Tween.TweenScale(scoreText.transform, Vector3.one * 1f, 0.3f, () =>
            {
                scoreText.text = GameData.inGameInfo.score.ToString();
            });
        });
    }

    /// <summary>
    /// Sets each slider to an owned or cleared fraction; for example 3 owned balls plus 2 owned
    /// backgrounds out of 20 table rows gives 5 / 20 = 0.25. Challenges count table rows whose Num
    /// is 1 against cleared entries in GameData.
    /// </summary>
    private void SetSlider()
    {
        List<cCustomize_BG> bgList = MonoSingleton<DataTableManager>.instance.Customize_BG;
        List<cCustomize_Ball> ballList = MonoSingleton<DataTableManager>.instance.Customize_Ball;

        int totalNum = bgList.Count + ballList.Count;
        int customizeNum = GameData.customizeInfo.customizeBallInfoList.FindAll(o => o.have).Count
            + GameData.customizeInfo.customizeBGInfoList.FindAll(o => o.have).Count;
        customizeSlider.value = (float)customizeNum / totalNum;

        int totalChallengeNum = MonoSingleton<DataTableManager>.instance.ChallengeGame.FindAll(o => o.Num == 1).Count;
        int currentChallengeNum = GameData.challengeInfo.infoList.FindAll(o => o.clear).Count;
        challengeSlider.value = (float)currentChallengeNum / totalChallengeNum;
    }

    public void SetSuperGuideLineCount()
    {
        // With a remaining count of 2 and four indicators, items 0 and 1 are shown and items 2 and
        // 3 are hidden.
        for (int i = 0; i < superGuideLineList.Count; i++)
        {
            bool active = GameData.inGameInfo.remainSuperGuideLineCount >= i + 1;
            GameUtils_Common.SetActive(active, superGuideLineList[i]);
        }
    }

    public void AddScoreIcon(long _Score, string _Message, Vector3 _Pos)
    {
        // During a challenge, score popups appear only in score-type challenges.
        if (GameData.challengeInfo.challengeState && GameData.challengeInfo.currentType != ChallengeGameType.CGT_Score)
            return;

        // Each popup is a new child of this UI, built from the scoreIconObj template and placed by
        // SetInfo.
        ScoreIcon icon = GameUtils_Common.AddChild<ScoreIcon>(gameObject, scoreIconObj);
        icon.SetInfo(_Score, _Message, _Pos);
    }

    public void SetSuperGuideable(bool _Active)
    {
        GameUtils_Common.SetActive(_Active, superGuideLine);
    }

    public void SetActiveHideUI(bool _Active)
    {
        activeFalseOpenOtherUI.ForEach(o => o.SetActive(_Active));
    }

    #region BUTTON
    /// <summary>
    /// Restores the ice ad button that an AT_Reward_Ice25 reward hides. It then closes the
    /// game-over popup before asking GameManager to retry.
    /// </summary>
    public void OnClickRetry()
    {
        someIceButton.SetActive(true);
        GameUtils_Common.SetActive(false, gameOverPopup);
        MonoSingleton<GameManager>.instance.RetryGame();
    }

    public void OnPause()
    {
        Debug.Log(GameUtils_Common.GetLog("GameUI OnPause"));
        // Pausing is refused while a basket is appearing or an ad is playing, which leaves the
        // game running and the popup closed.
        if (MonoSingleton<BasketManager>.instance.appearBasket != null)
        {
            Debug.Log(GameUtils_Common.GetLog("appear 살아있음"));
            return;
        }

        if (MonoSingleton<AdsManager>.instance.isPlayingFullAds || MonoSingleton<AdsManager>.instance.isPlayingRewardAds)
        {
            Debug.Log(GameUtils_Common.GetLog("On Pause With Ads"));
            return;
        }

        MonoSingleton<GameManager>.instance.SetStopGame(true);
        GameUtils_Common.SetActive(true, pausedPopup);
    }

    /// <summary>
    /// Only hides the paused popup; this method does not call SetStopGame itself.
    /// </summary>
    public void OnRestart()
    {
        GameUtils_Common.SetActive(false, pausedPopup);
    }

    /// <summary>
    /// Shows a full-screen ad of type AT_Full_NormalGameOver; the return to the start popup happens
    /// in OnFullSuccess when that type succeeds. OnemoreUI also lands here when it closes.
    /// </summary>
    public void OnMainMenu()
    {
        MonoSingleton<HSAdsManager>.instance.ViewFullAds(AdsManager.AdsType.AT_Full_NormalGameOver);
    }

    public void OnCustomize()
    {
        MonoSingleton<UIManager>.instance.Add<CustomizeUI>("Customize");
    }

    /// <summary>
    /// Chooses by the next bonus type. During BT_Wait nothing happens, and BT_Game1 opens the bonus
    /// mini game with SetOnemore(true). Any other type requests the AT_Reward_BonusIceMode reward
    /// ad, which OnRewardSuccess handles.
    /// </summary>
    public void OnBonusGame()
    {
        Debug.Log(GameUtils_Common.GetLog("OnBonusGame"));
        if (GameData.bonusInfo.nextBonusType == BonusType.BT_Wait)
        {
            Debug.Log(GameUtils_Common.GetLog("대기시간인데 버튼 누름 아무일도 일어나지 않음"));
        }
        else if (GameData.bonusInfo.nextBonusType == BonusType.BT_Game1)
        {
            MonoSingleton<UIManager>.instance.Add<BonusGameUI>().SetOnemore(true);
        }
        else
        {
            MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_BonusIceMode);
        }
    }

    public void OnChallenge()
    {
        GameUtils_Common.SetActive(false, pausedPopup);
        MonoSingleton<UIManager>.instance.Add<ChallengeUI>("Challenge");
    }

    /// <summary>
    /// Hides the objects in activeFalseOpenOtherUI while the settings UI is open.
    /// </summary>
    public void OnSetting()
    {
        MonoSingleton<UIManager>.instance.Add<SettingUI>();
        SetActiveHideUI(false);
    }

    public void OnLeaderboard()
    {
        MonoSingleton<GPGSManager>.instance.ShowLeaderboard();
    }

    public void OnResource()
    {
        MonoSingleton<UIManager>.instance.Add<ShopUI>();
    }

    public void OnAds()
    {
        MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_Ice25);
    }

    public void OnLike()
    {

    }

    public void OnBuyNoAds()
    {
        MonoSingleton<BillingManager>.instance.Billing(BillingManager.ProductNameType.RemoveAds, null);
    }

    public void OnBuyStar()
    {
        MonoSingleton<BillingManager>.instance.Billing(BillingManager.ProductNameType.Ice1000, null);
    }

    public void OnSuperGuideLine()
    {
        MonoSingleton<GameManager>.instance.SetSuperGuideLine(true);
    }

    /// <summary>
    /// Stops the game before the reward ad plays; OnRewardSuccess resumes it when the
    /// AT_Reward_SuperGuideLine reward arrives.
    /// </summary>
    public void OnRequestSuperGuideLine()
    {
        MonoSingleton<GameManager>.instance.SetStopGame(true);
        MonoSingleton<HSAdsManager>.instance.ViewRewardAds(AdsManager.AdsType.AT_Reward_SuperGuideLine);
    }
    #endregion

    /// <summary>
    /// Looks up the table row for the next bonus type and returns if none matches. It shows the
    /// variant that row names and runs the countdown coroutine for BT_Wait. If an ad was watched
    /// for the bonus, it shows the ice amount and image, plays the panel animation and particle
    /// effect, and turns both off after 3 seconds.
    /// </summary>
    internal override void OnUpdateBonus()
    {
        cBonus bonus = MonoSingleton<DataTableManager>.instance.Bonus.Find(o => o.BonusType == GameData.bonusInfo.nextBonusType);

        if (bonus == null)
                return;

        for (int i = 0; i < bonusList.Count; i++)
        {
            GameUtils_Common.SetActive(bonusList[i].gameObject.name == bonus.IceUIPrefabName, bonusList[i].gameObject);
            if (bonus.BonusType == BonusType.BT_Wait)
                GameUtils_Common.StartCoroutine(this, WaitBonusTimer(), ref waitBonusTimer);
        }
        if (GameData.bonusInfo.viewAD)
        {
            remainBonusText.text = "X" + MonoSingleton<BonusManager>.instance.GetIceValue();
            remainBonusImage.sprite = GameUtils_Resource.Load<Sprite>("Image/Ice/" + MonoSingleton<BonusManager>.instance.GetIceImageName());

            Animator ani = remainBonusTime.GetComponent<Animator>();
            ani.SetBool("start", true);
            ParticleSystem effect = ani.GetComponentInChildren<ParticleSystem>(true);
            // Toggled off and on before Play so the effect object is active for playback even if
            // an earlier delay left it off.
            effect.gameObject.SetActive(false);
            effect.gameObject.SetActive(true);
            effect.Play();

            GameUtils_Common.StartCoroutine(this, DelayCoroutine(3f, () =>
            {
                effect.gameObject.SetActive(false);
                ani.SetBool("start", false);
            }), ref delayCoroutine);
        }
    }

    /// <summary>
    /// Refreshes the countdown text once a second from the stored next tick and stops once that
    /// tick is reached. The text comes from MamaString entry 14, filled with the formatted time.
    /// </summary>
    private IEnumerator WaitBonusTimer()
    {
        while (true)
        {
            long remainTick = GameData.bonusInfo.nextTick - GameUtils_Common.GetCurTick();

            if (remainTick <= 0)
            {
                Debug.Log(GameUtils_Common.GetLog("보너스 대기 시간 끝났음"));
                yield break;
            }

            string remainTimeText = GameUtils_Common.ToTimeText(remainTick);
            remainText.text = MamaString.Get(14, remainTimeText);

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Editor context menu helper that flips the panel's start animation flag.
    /// </summary>
    [ContextMenu("Testeffect")]
    public void TestEffect()
    {
        Animator ani = remainBonusTime.GetComponent<Animator>();
        ani.SetBool("start", !ani.GetBool("start"));
    }

    /// <summary>
    /// Waits _Sec seconds of scaled time, then runs the callback.
    /// </summary>
    private IEnumerator DelayCoroutine(float _Sec, System.Action _CB)
    {
        yield return new WaitForSeconds(_Sec);
        _CB();
    }

    /// <summary>
    /// Outside a challenge, a drag swaps the start popup for the in-game objects and shows the
    /// current score.
    /// </summary>
    internal override void OnStartDrag()
    {
        if (GameData.challengeInfo.challengeState)
            return;

        GameUtils_Common.SetActive(false, gameStartPopup);
        GameUtils_Common.SetActive(true, ingame, scoreText.gameObject);

        scoreText.text = GameData.inGameInfo.score.ToString();
    }

    /// <summary>
    /// Resets the super guide line state and hides both scores, then opens an UnLockedBallUI for
    /// newly owned balls. The list already holds only new balls, so the check skips every ball
    /// whose condition is not CCT_Mission; only mission-unlocked balls get the popup.
    /// </summary>
    internal override void OnGameStartUI()
    {
        someIceButton.SetActive(true);
        SetSuperGuideable(false);
        SetSuperGuideLineCount();
        GameUtils_Common.SetActive(false, bestScore.gameObject, scoreText.gameObject);

        List<GameData.CustomizeBallInfo> ballList = GameData.customizeInfo.customizeBallInfoList.FindAll(o => o.have && o.newBall);
        for (int i = 0; i < ballList.Count; i++)
        {
            cCustomize_Ball ball = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(o => o.CustomizeBallType == ballList[i].customizeBallType);

            if (ball.CumstomizeConditionType != CumstomizeConditionType.CCT_Mission && ballList[i].newBall)
                continue;

            MonoSingleton<UIManager>.instance.Add<UnLockedBallUI>().SetInfo(ball);
        }
    }

    internal override void OnBumped(Vector3 _Pos)
    {
    }

    internal override void OnGoal(Vector3 _Pos)
    {
    }

    /// <summary>
    /// Shows the remaining bonus time and tints its text and background with the current ice prefab
    /// color.
    /// </summary>
    internal override void OnRemainBonusTime(long _RemainTick)
    {
        GameUtils_Common.SetActive(true, remainBonusTime);
        remainBonusTimeText.text = GameUtils_Common.ToTimeText(_RemainTick);
        remainBonusTimeText.color = MonoSingleton<BonusManager>.instance.GetIcePrefabColor();
        remainBonusImageBG.color = MonoSingleton<BonusManager>.instance.GetIcePrefabColor();
    }

    internal override void OnEndBonusTime()
    {
        GameUtils_Common.SetActive(false, remainBonusTime);
    }

    /// <summary>
    /// Colors the score and best score text with the equipped background's hex color from the
    /// table.
    /// </summary>
    internal override void OnUpdateEquipBG()
    {
        Gradient gradient = scoreText.GetComponent<Gradient>();

        cCustomize_BG eqBG = MonoSingleton<DataTableManager>.instance.Customize_BG.Find(o => o.CustomizeBGType == GameData.customizeInfo.bgCustomizeType);
        scoreText.color = GameUtils_Common.ToColor(eqBG.ScoreTextHexColor);
        bestScore.color = GameUtils_Common.ToColor(eqBG.ScoreTextHexColor);
    }

    internal override void OnViewBestScoreEffect()
    {
        GameUtils_Common.SetActive(true, bestScore.gameObject);
    }

    internal override void OnEndGame()
    {
        GameUtils_Common.SetActive(false, scoreText.gameObject);
    }

    #region NOTIFY
    /// <summary>
    /// Changes to customization or challenge data all recompute the sliders through SetSlider.
    /// </summary>
    internal override void OnUpdateCustomizeBallInfo()
    {
        SetSlider();
    }

    internal override void OnUpdateCustomizeBGInfo()
    {
        SetSlider();
    }

    internal override void OnUpdateChallengeInfo()
    {
        SetSlider();
    }

    /// <summary>
    /// After the game-over full ad, the pause and game-over popups close and the start popup
    /// returns. A new game is started and NT_EndGame is sent.
    /// </summary>
    internal override void OnFullSuccess(AdsManager.AdsType _AdsType)
    {
        switch (_AdsType)
        {
            case AdsManager.AdsType.AT_Full_NormalGameOver:
                GameUtils_Common.SetActive(false, pausedPopup, gameOverPopup);

                GameUtils_Common.SetActive(true, gameStartPopup);
                MonoSingleton<GameManager>.instance.GameStart();
                MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_EndGame);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Ice25 hides the ice ad button until OnClickRetry or OnGameStartUI shows it again.
    /// BonusIceMode records the watch time, sets viewAD and advances the bonus. SuperGuideLine
    /// resumes the game stopped in OnRequestSuperGuideLine and passes the Ads table row's Value to
    /// SetSuperGuideLine.
    /// </summary>
    internal override void OnRewardSuccess(AdsManager.AdsType _AdsType)
    {
        switch (_AdsType)
        {
            case AdsManager.AdsType.AT_Reward_Ice25:
                someIceButton.SetActive(false);
                break;

            case AdsManager.AdsType.AT_Reward_BonusIceMode:
                GameData.bonusInfo.startViewADTick = GameUtils_Common.GetCurTick();
                GameData.bonusInfo.viewAD = true;
                MonoSingleton<BonusManager>.instance.NextBonus();
                break;

            case AdsManager.AdsType.AT_Reward_SuperGuideLine:
                cAds ads = MonoSingleton<DataTableManager>.instance.Ads.Find(o => o.AdsType == _AdsType);

                MonoSingleton<GameManager>.instance.SetStopGame(false);
                SetSuperGuideable(true);
                MonoSingleton<GameManager>.instance.SetSuperGuideLine(true, (int)ads.Value);
                break;
            default:
                break;
        }
    }
    #endregion
}
