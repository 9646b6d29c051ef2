/*
 * A pause popup for challenge play that stops the game when it opens. Every way out goes through
 * OnCloseUI, which resumes the game and removes the popup before the player gives up or restarts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseChallengeUI : MonoBehaviour {
    public GameObject notNormalChallenge;

    public Image ballImage;

	private void Start() {
        MonoSingleton<GameManager>.instance.SetStopGame(true);

        // The ball image shows only for normal challenges; other types show the notNormalChallenge
        // object instead.
        ballImage.gameObject.SetActive(GameData.challengeInfo.currentType == ChallengeGameType.CGT_Normal);
        notNormalChallenge.SetActive(GameData.challengeInfo.currentType != ChallengeGameType.CGT_Normal);

        // Picks the challenge reward ball whose condition number equals the current challenge's
        // stage.
        cCustomize_Ball cBallData = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(o => o.CumstomizeConditionType == CumstomizeConditionType.CCT_Challenge && o.ConditionNum == MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(GameData.challengeInfo.currentType).stage);
        if (cBallData != null)
            ballImage.sprite = GameUtils_Ball.GetBallSprite(cBallData.CustomizeBallType);
    }

	public void OnGiveUp() {
        OnCloseUI();
        MonoSingleton<UIManager>.instance.Get<ChallengeIngameUI>().EndGame();
        MonoSingleton<UIManager>.instance.Get<ChallengeUI>().gameObject.SetActive(true);
    }

    public void OnRestart() {
        OnCloseUI();
        MonoSingleton<ChallengeManager>.instance.RestartFromPopup();
    }

    public void OnCloseUI() {
        MonoSingleton<GameManager>.instance.SetStopGame(false);
        MonoSingleton<UIManager>.instance.Remove<PauseChallengeUI>();
    }
}
