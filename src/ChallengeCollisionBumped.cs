/*
 * During a challenge, counts each Ball collision. The bounce challenge raises bounceCount and the
 * score challenge raises scoreBounce; other challenge types and normal play count nothing.
 */
using UnityEngine;

public class ChallengeCollisionBumped : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if ("Ball" != collision.gameObject.tag){ return; }

        if (GameData.challengeInfo.challengeState)
        {
            if (ChallengeGameType.CGT_Boundce == GameData.challengeInfo.currentType)
            {
                GameData.challengeInfo.bounceCount += 1;
            }
            else if (ChallengeGameType.CGT_Score == GameData.challengeInfo.currentType)
            {
                GameData.challengeInfo.scoreBounce += 1;
            }
        }
    }
}
