/*
 * Predicts a shot's flight by stepping 2D physics by hand on its own Rigidbody2D and places its
 * child markers at the predicted points. CalculatePath stops automatic simulation and applies the
 * force. For each of seven markers it simulates ahead, records the position and rewinds the body.
 * It then moves the ball object there and restarts automatic simulation. Hide also clears the
 * cached basket, so the next shot fetches the current lower basket.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trajectory : MonoBehaviour
{
    // fields
    public GuideLineType guideLineType;

    public Rigidbody2D    rigidbody2D;

    private Ball ball;
    private Transform basketTrans;

    private List<Transform> childList     = new List<Transform>();
    private List<SpriteRenderer> rendererList = new List<SpriteRenderer>();

    // methods
    private void Start()
    {
        GetComponentsInChildren(true, rendererList);

        for(int i = 0; i < transform.childCount; i++)
        {
            childList.Add(transform.GetChild(i));
        }

        Hide();
    }

    private Ball GetBall()
    {
        if(ball == null)
        {
            ball = MonoSingleton<GameManager>.instance.ball;
        }

        return ball;
    }

    private Transform GetBasketTrans()
    {
        if(basketTrans == null)
        {
            basketTrans = MonoSingleton<BasketManager>.instance.GetLowerBasket().transform;
        }

        return basketTrans;
    }
    public void Hide()
    {
        basketTrans = null;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        if(GameData.challengeInfo.challengeState && GameData.challengeInfo.currentType == ChallengeGameType.CGT_NoGuideLine)
        {
            return;
        }

        gameObject.SetActive(true);
    }

    private Vector2 PathPoint(Vector2 startP, Vector2 startVel, float t)
    {
        // The standard projectile formula p + v·t + ½·g·t²: with gravity (0, -9.81), v (2, 5) and
        // t = 1, it gives p + (2, 0.095).
        return startP + startVel * t + 0.5f * Physics2D.gravity * t * t;
    }

    public void CalculatePath(GameObject ball, Vector2 force)
    {
        GameUtils_Common.StartTimer("start");

        // Manual stepping needs autoSimulation off, and it must be turned back on at the end or
        // all 2D physics in the game stays frozen.
        Physics2D.autoSimulation = false;
        ball.transform.tag       = "Untagged";

        GameUtils_Common.CenterTimer("start2");

        this.rigidbody2D.isKinematic = false;

        float predictSec = GameConst.guideLineStartDistance;

        GameUtils_Common.CenterTimer("start3");
        // Seven passes fill childList[0..6], so the guide needs at least seven children; marker i
        // sits 0.1·(i+1) seconds ahead, the last at 0.7 s.
        for(int i = 0; i < GameConst.guideLindDotCount; i++)
        {
            this.rigidbody2D.AddForce(force);
            childList[i].position = predictRigidBodyPosInTime(this.rigidbody2D, predictSec, i == GameConst.guideLindDotCount - 1);
            predictSec += GameConst.guideLineIntervalDistance;

            GameUtils_Common.CenterTimer("start4_" + i);
        }

        ball.transform.position = this.rigidbody2D.position;

        GetBall().SetUpAngle(GetBasketTrans().up);

        this.rigidbody2D.isKinematic = true;
        Physics2D.autoSimulation  = true;

        GameUtils_Common.CenterTimer("start5");
    }

    // Helper function to get a RB position in X amount of time.
    private Vector3 predictRigidBodyPosInTime(Rigidbody2D sourceRigidbody, float timeInSec, bool _IsLast)
    {
        float timeLeft = timeInSec;

        Vector3 originPos = sourceRigidbody.position;
        GameUtils_Common.CenterTimer("in1");

        int count = 0;

        float deltaTime = MonoSingleton<GameManager>.instance.deltaTime;

        // Only whole steps run: with deltaTime 0.02 and 0.15 s asked, 7 steps (0.14 s) run and the
        // rest is dropped. A deltaTime of zero never ends the loop.
        while (timeLeft >= deltaTime)
        {
            GameUtils_Common.CenterTimer("in50" + timeLeft + "_" + deltaTime);
            timeLeft -= deltaTime;
            // Physics2D.Simulate advances every 2D body in the scene by one step, not just this
            // one.
            Physics2D.Simulate(deltaTime);
            count++;
        }

        Vector3 predictedPos = sourceRigidbody.position;
        GameUtils_Common.CenterTimer("in99");

        // Velocity and position are reset so every marker is predicted from the same start; other
        // bodies moved by Simulate are not rewound.
        sourceRigidbody.velocity = Vector3.zero;
        sourceRigidbody.position = originPos;
        GameUtils_Common.CenterTimer("in100");

        return predictedPos;
    }
}
