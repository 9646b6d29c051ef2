/*
 * Keeps the camera level with the flying ball. It follows the ball upward at once, and snaps back
 * down only when the ball is more than underGap below it and the lowest basket lies in the lower
 * half of the screen.
 */
using UnityEngine;

public class CameraManager : MonoSingleton<CameraManager>{
    public Camera camera;
    float deadScreenLineY;
    Transform ball;
    Transform tThis;
    const float underGap = 3f;

    private void Start()
    {
        camera = GetComponent<Camera>();
        ball = MonoSingleton<GameManager>.instance.ball.transform;
        // Holds half the screen height in pixels, taken once at Start.
        deadScreenLineY = Screen.height * 0.5f;
    }
    /// <summary>
    /// Runs after Update, so it reads the ball's position for this frame; x stays 0 and z stays
    /// -10.
    /// </summary>
    void LateUpdate () {

        if (ball.GetComponent<Ball>().GetBallState() == Ball.BallState.BS_FLY)
        {
            if (GetTransform().position.y < ball.position.y)
            {
                GetTransform().position = new Vector3(0, ball.position.y, -10);
            }

            float diff = GetTransform().position.y - ball.position.y;
            if (diff > underGap)
            {
                GameObject basket = MonoSingleton<BasketManager>.instance.GetLowerBasket();
                if (Camera.main.WorldToScreenPoint(basket.transform.position).y <= deadScreenLineY)
                {
                    FocusBall();
                }
            }
        }
    }

    public void FocusBall()
    {
        GetTransform().position = new Vector3(0, ball.position.y + underGap, -10);
    }

    public void Clear()
    {
        GetTransform().localPosition = new Vector3(0, 0, -10);
    }

    public Transform GetTransform()
    {
        if (tThis == null)
        {
            tThis = this.transform;
        }
        return tThis;
    }
}
