/*
 * Runs challenge rounds stored in GameData.challengeInfo. It picks the current stage entry for a
 * challenge type, runs the time-out countdown as a coroutine, and resets the ball, camera, score
 * and counters when a round starts or a life is lost. GameStart is the shared reset: Restart adds
 * a full life, RestartFromPopup also restarts the timer, and OnChallengeUpdateLife picks between a
 * full restart and resuming the current stage. Clear syncs the saved stage list with the
 * ChallengeGame table.
 */
using System.Collections;
using UnityEngine;

public class ChallengeManager : MonoSingleton<ChallengeManager>
{
    IEnumerator remainTickCoroutine = null; 
    IEnumerator remainTimeOutChallenge = null;

    /// <summary>
    /// Returns the first uncleared entry of the type, or the last entry of that type once all are
    /// cleared; null only if none exists.
    /// </summary>
    public GameData.ChallengeDetailInfo GetChallengeDetailInfo(ChallengeGameType _Type)
    {
        GameData.ChallengeDetailInfo detailInfo = GameData.challengeInfo.infoList.Find(o => o.type == _Type && !o.clear);

        if (detailInfo == null)
        {
            detailInfo = GameData.challengeInfo.infoList.FindLast(o => o.type == _Type);
        }

        return detailInfo;
    }

    /// <summary>
    /// Sets remainTick to the current tick plus the stage's WaitSec, then each second notifies,
    /// waits and subtracts one second's ticks, stopping once remainTick is zero or below.
    /// </summary>
    IEnumerator RemainTickCoroutine()
    {
        GameData.ChallengeDetailInfo detailInfo = GetChallengeDetailInfo(ChallengeGameType.CGT_Normal);

        if (detailInfo == null)
        {
            yield break;
        }

        cNormalChallenge normal = MonoSingleton<DataTableManager>.instance.NormalChallenge.Find(o => o.Stage == detailInfo.stage);

        GameData.challengeInfo.remainTick = GameUtils_Common.GetCurTick() + GameUtils_Common.ToTick(normal.WaitSec);

        while (true)
        {
            if (GameData.challengeInfo.remainTick <= 0)
            {
                yield break;
            }

            MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWaitChallengeTime);
            yield return new WaitForSeconds(1);
            GameData.challengeInfo.remainTick -= GameUtils_Common.ToTick(1);
        }
    }

    public void StartTimeOutChallenge()
    {
        if (GameData.challengeInfo.currentType == ChallengeGameType.CGT_TimeOut)
        {
            GameUtils_Common.StartCoroutine(true, this, RemainTimeOutChallenge(), ref remainTimeOutChallenge);
        }
    }

    public void StopTimeOutChallenge()
    {
		if (GameData.challengeInfo.currentType == ChallengeGameType.CGT_TimeOut)
		{
			GameUtils_Common.StopCoroutine(this, ref remainTimeOutChallenge);
		}
    }

    /// <summary>
    /// Measures time left against a fixed endTick and re-reads the clock every frame. While time
    /// remains it updates ChallengeIngameUI. After that it opens OverChallengeUI, and the Get check
    /// keeps later frames from adding a second copy. It runs until StopTimeOutChallenge stops it.
    /// </summary>
    IEnumerator RemainTimeOutChallenge()
    {
        GameData.ChallengeDetailInfo detailInfo = GetChallengeDetailInfo(ChallengeGameType.CGT_TimeOut);

        cTimeOutChallenge timeOutChallenge = MonoSingleton<DataTableManager>.instance.TimeOutChallenge.Find(o => o.Stage == detailInfo.stage);

        long remainTick = GameUtils_Common.ToTick(timeOutChallenge.TimeOutSec);
        long endTick = GameUtils_Common.GetCurTick() + remainTick;

        while (true)
        {
            remainTick = endTick - GameUtils_Common.GetCurTick();

            if (remainTick < 0)
            {
                if (!MonoSingleton<UIManager>.instance.Get<OverChallengeUI>())
                {
                    MonoSingleton<UIManager>.instance.Add<OverChallengeUI>("Challenge");
                }
            }
            else
            {
                var ui = MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>();

                if (ui != null)
                {
                    ui.SetRemainTimeText(remainTick);
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Stage and hoop return to 0 here, and life is untouched. The time-out coroutine is stopped
    /// last, so a caller that wants the timer must start it afterwards.
    /// </summary>
    public void GameStart()
    {
        GameData.inGameInfo.basketBumped = false;
        GameData.inGameInfo.firstKilled = true;
        GameData.inGameInfo.started = false;

        GameData.challengeInfo.stage = 0;
        GameData.challengeInfo.hoop = 0;

        GameData.challengeInfo.totalBounceCount = 0;
        GameData.challengeInfo.bounceCount = 0;
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateChallengeBounce);

        GameData.challengeInfo.totalScore = 0;
        GameData.challengeInfo.scoreBounce = 0;
        GameData.challengeInfo.perfectScore = 0;
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateChallengeScore);

        MonoSingleton<GameManager>.instance.ResetShoot();

        MonoSingleton<ScoreManager>.instance.Clear();

        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateWalletInfo);

        MonoSingleton<GameManager>.instance.ball.Goalin();
        MonoSingleton<GameManager>.instance.ball.Clear();
        MonoSingleton<CameraManager>.instance.Clear();
        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_ChallengeRestart);

        MonoSingleton<ChallengeManager>.instance.StopTimeOutChallenge();
    }

    public void Restart()
    {
        MonoSingleton<ChallengeManager>.instance.GameStart();
        GameData.challengeInfo.life = GameConst.challengeNormalLife;

        MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_ChallengeUpdateLife);
    }

    public void RestartFromPopup()
    {
        Restart();
        StartTimeOutChallenge();
    }

    /// <summary>
    /// Appends an uncleared entry for each first row (Num 1) missing from the saved list. For
    /// example, 5 first rows against 3 entries gives diff 2; all 5 rows are then checked and the
    /// missing ones are added. The scan runs only when diff is positive.
    /// </summary>
    public void Clear()
    {
		var stageFirstRows = MonoSingleton<DataTableManager>.instance.ChallengeGame.FindAll(o => o.Num == 1);
		var diff = stageFirstRows.Count - GameData.challengeInfo.infoList.Count;
        
		if(diff > 0)
		{
			// 구 유저 체크 하여 갱신 필요
			var addedGameList = new System.Collections.Generic.List<cChallengeGame>();
			stageFirstRows.ForEach(o =>
			{
				var find = GameData.challengeInfo.infoList.Find(x => x.stage == o.Stage && x.type == o.ChallengeGameType);

				if(find == null)
				{
					addedGameList.Add(o);
				}
			});

			for (int i = 0; i < addedGameList.Count; i++)
			{
				Debug.Log("Challenge manager added - " + addedGameList[i].ChallengeGameType + " , " + addedGameList[i].Stage);
				GameData.challengeInfo.infoList.Add(new GameData.ChallengeDetailInfo()
				{
					clear = false,
					stage = addedGameList[i].Stage,
					type = addedGameList[i].ChallengeGameType
				});
			}
		}

        GameData.challengeInfo.challengeState = false;
        GameData.challengeInfo.hoop = 0;
        GameData.challengeInfo.stage = 0;
        GameData.challengeInfo.start = false;
        GameData.challengeInfo.currentType = ChallengeGameType.CGT_None;	
    }

    /// <summary>
    /// Does nothing while life is full. With no hoop reached, the round restarts fully. Otherwise
    /// stage and hoop are saved across GameStart, which zeroes them, and the ball returns to that
    /// stage's basket; life is not refilled on this path.
    /// </summary>
    internal override void OnChallengeUpdateLife()
    {
        if (GameData.challengeInfo.life >= GameConst.challengeNormalLife)
        {
            return;
        }

        if (GameData.challengeInfo.hoop == 0)
        {
            RestartFromPopup();
        }
        else
        {
            int currStage = GameData.challengeInfo.stage;
            int currHoop = GameData.challengeInfo.hoop;

            GameStart();

            GameData.challengeInfo.stage = currStage;
            GameData.challengeInfo.hoop = currHoop;
            MonoSingleton<GameManager>.instance.ball.Goalin(MonoSingleton<BasketManager>.instance.challengeBasketList[currStage]);
            MonoSingleton<CameraManager>.instance.FocusBall();
        }
    }
}
