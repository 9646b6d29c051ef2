/*
 * Passes a trigger entry to Ball.Goalin with the linked basket, but only for a ball in flight
 * after the game has started.
 */
using UnityEngine;

public class BasketGoalTrgger2 : MonoBehaviour
{
    public Basket basket;

    void OnTriggerEnter2D(Collider2D other)
    {
        Ball _Ball = other.gameObject.GetComponent<Ball>();
        if (null == _Ball)
        {
            return;
        }

        if (Ball.BallState.BS_FLY == _Ball.GetBallState() && true == GameData.inGameInfo.started)
        {
            _Ball.Goalin(basket);
        }
    }
}
