/*
 * Turns a ball landing in the basket into points. In challenge mode it keeps bounce or score
 * totals in challengeInfo. In normal play it builds a score from bounces and from a streak of
 * clean shots. Normal play feeds AddScore, which updates the score, the high-score mission and the
 * best score. AddBumpedScore raises the bounce tally that the next Goal reads and then clears.
 */
using UnityEngine;

public class ScoreManager : MonoSingleton<ScoreManager>
{
    public GameObject scoreIconObj;

    public void Goal(Vector3 _Pos)
    {
        long addedScore = 0;
        string message = string.Empty;

        if(GameData.challengeInfo.challengeState)
        {
            if(GameData.challengeInfo.currentType == ChallengeGameType.CGT_Boundce)
            {
                // Bounces since the last goal are added to the total and the per-shot counter is
                // reset, so each bounce counts once.
                GameData.challengeInfo.totalBounceCount += GameData.challengeInfo.bounceCount;

                if (GameData.challengeInfo.bounceCount > 0)
                {
                    MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateChallengeBounce);
                    MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>().AddPointIcon(1, _Pos, string.Empty);
                }

                GameData.challengeInfo.bounceCount = 0;
            }
            else if(GameData.challengeInfo.currentType == ChallengeGameType.CGT_Score)
            {
                int count = 0;
                string text = string.Empty;

                // Two bounces give 3 and a rim touch gives 1. A clean shot gives its streak capped
                // at 9, plus 1: the fifth clean shot in a row gives 6, and the tenth and later
                // give 10.
                if (GameData.challengeInfo.scoreBounce > 0)
                {
                    count = GameData.challengeInfo.scoreBounce + 1;
                    GameData.challengeInfo.perfectScore = 0;
                    GameData.challengeInfo.scoreBounce = 0;

                    text = "Bounce!";
                }
                else if (GameData.inGameInfo.basketBumped)
                {
                    count = 1;
                    GameData.challengeInfo.perfectScore = 0;
                    GameData.inGameInfo.basketBumped = false;
                }
                else
                {
                    GameData.challengeInfo.perfectScore++;
                    count = Mathf.Clamp(GameData.challengeInfo.perfectScore, 0, GameConst.maxPerfectScore) + 1;

                    text = "Perfect!";

                    MonoSingleton<SoundManager>.instance.PlayPerfect(GameData.challengeInfo.perfectScore);
                }

                GameData.challengeInfo.totalScore += count;
                MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>().AddPointIcon(count, _Pos, text);

                MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateChallengeScore);
            }
        }
        else
        {
            Debug.Log(GameUtils_Common.GetLog(GameData.inGameInfo.bumpedScore, GameData.inGameInfo.basketBumped));
            // Bounces are checked before a rim touch, and either one resets the clean-shot streak
            // to zero.
            if (GameData.inGameInfo.bumpedScore > 0)
            {
                GameData.inGameInfo.perfectCount = 0;
                addedScore = GameData.inGameInfo.bumpedScore;
                message = "Bounce!!";
            }
            else if (GameData.inGameInfo.basketBumped)
            {
                GameData.inGameInfo.perfectCount = 0;
                GameData.inGameInfo.basketBumped = false;
            }
            else
            {
                if (GameData.optionInfo.vibrate)
                {
                    Handheld.Vibrate();
                }

                MonoSingleton<MissionManager>.instance.AddMissionValue(MissionType.MT_PerfectCount, 1);

                // The sound index uses the streak before the increment, so the first clean shot
                // plays entry 0.
                MonoSingleton<SoundManager>.instance.PlayPerfect((int)GameData.inGameInfo.perfectCount);
                GameData.inGameInfo.perfectCount++;
                // The streak after the increment is capped at 9, and 1 is added below. So the
                // first clean shot scores 2, the ninth and later score 10, three bounces score 4
                // and a rim touch scores 1.
                addedScore = GameData.inGameInfo.perfectCount > GameConst.maxPerfectScore ? GameConst.maxPerfectScore : GameData.inGameInfo.perfectCount;
                message = "Perfect!!";
            }

            // Cleared on every normal goal so that bounces from this shot don't carry into the
            // next one.
            MonoSingleton<ScoreManager>.instance.ClearBumpedScore();

            addedScore += 1;
            MonoSingleton<UIManager>.instance.Get<GameUI>().AddScoreIcon(addedScore, message, _Pos);
            AddScore(addedScore);
        }
    }

    public void AddScore(long _Score)
    {
        GameData.inGameInfo.score += _Score;
        MonoSingleton<UIManager>.instance.Get<GameUI>().AddScore();

        if (GameData.inGameInfo.bestScore < GameData.inGameInfo.score)
        {
            GameData.inGameInfo.bestScore = GameData.inGameInfo.score;

            // BestScoreUI sets this flag when it plays its particles, so later records don't open
            // it again while the flag stays true.
            if(GameData.inGameInfo.viewBestScoreEffect == false)
            {
                MonoSingleton<UIManager>.instance.Add<BestScoreUI>();
                MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_ViewBestScoreEffect);
            }

            MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_UpdateBestScore);
        }

        // The mission gets the best score after this addition, so a new record reaches it at once.
        MonoSingleton<MissionManager>.instance.SetMissionValue(MissionType.MT_HighScore, GameData.inGameInfo.bestScore); // 최고 점수 달성
    }

    public void AddBumpedScore()
    {
        GameData.inGameInfo.bumpedScore += 1;
    }

    /// <summary>
    /// Clear starts a fresh game with a zero score; Retry keeps the score and resets only the
    /// bounce tally and the streak.
    /// </summary>
    public void Clear()
    {
        GameData.inGameInfo.score = 0;
        Retry();
    }

    public void Retry()
    {
        ClearBumpedScore();
        GameData.inGameInfo.perfectCount = 0;
    }

    public void ClearBumpedScore()
    {
        GameData.inGameInfo.bumpedScore = 0;
    }
}
