/*
 * Reacts to the ball entering the trigger under the field. It first puts the ball into its fall
 * state, then shared GameData picks the outcome. Outside challenges, stage 0 retries at once,
 * while other stages offer the one-more prompt on the first loss and the game-over popup after
 * that. In challenges, normal runs spend a life and every other type ends at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndCollider : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag != "Ball") {
            return;
        }

		MonoSingleton<GameManager>.instance.ball.SetState(Ball.BallState.BS_Fall);

		// 챌린지 모드가 아닐 시
		if (!GameData.challengeInfo.challengeState) {
			// 스테이지 일때
			if (GameData.inGameInfo.stage == 0) {
				MonoSingleton<UIManager>.instance.Get<GameUI>().OnClickRetry();
			}
			// 무한 모드
			else {
				// 첫번째로 졌을 시 원모어 UI가 생김
				if (GameData.inGameInfo.firstKilled) {
					MonoSingleton<UIManager>.instance.Add<OnemoreUI>();
					// Cleared here so the next loss in the same run goes to the game-over popup
					// instead.
					GameData.inGameInfo.firstKilled = false;

					// 화난 얼굴로 변경
					MonoSingleton<BasketManager>.instance.SetFace(Basket.FaceType.Angry);
				}
				// 그게 아님
				else {
					GameUtils_Common.SetActive(true, MonoSingleton<UIManager>.instance.Get<GameUI>().gameOverPopup);
					// 화난 얼굴로 변경
					MonoSingleton<BasketManager>.instance.SetFace(Basket.FaceType.Angry);
				}
			}
		}
		// 챌린지 모드일 시
		else {
			// 만약 일반 챌린지라면
			if (GameData.challengeInfo.currentType == ChallengeGameType.CGT_Normal) {
				// 만약 목숨이 1이하 (1 즉 만빵 이지만 여기선 게임오버가 된 상태이므로 1이 최소임)
				if (GameData.challengeInfo.life <= 1) {
					// 챌린지를 모두 마무리하고 메인으로
					MonoSingleton<UIManager>.instance.Add<OverChallengeUI>("Challenge");
					
				}
				// 그게 아니라면 하나 줄어들뿐
				else {
					GameData.challengeInfo.life--;
					MonoSingleton<HSNotiManager>.instance.Notify(NotifyType.NT_ChallengeUpdateLife);
				}
			}
			// 다른 종류의 챌린지는 실패시 챌린지를 모두 마무리하고 메인으로
			else {
				MonoSingleton<UIManager>.instance.Add<OverChallengeUI>("Challenge");
			}
		}
    }
}
