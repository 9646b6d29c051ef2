/*
 * Drives one obstacle: stores its type and movement settings, places it, and starts one looping
 * coroutine for its motion. In normal mode the position comes from a BarrierPos table row offset
 * from the target basket. In challenge mode it comes from the caller, and the max and min values
 * are taken as absolute coordinates. Horizontal and vertical types swing between two targets
 * forever, rotating types spin one full turn per moveSec, and any other type stays still. The
 * running coroutine is kept in coroutineMove so StopMoveCoroutine can halt it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Barrier : MonoBehaviour
{
	/// <summary>
	/// Handle to the running motion coroutine, shared by SetBarrier and StopMoveCoroutine.
	/// </summary>
	System.Collections.IEnumerator coroutineMove;
	BarrierType barrierType;
    MoveType moveType;
	/// <summary>
	/// Seconds for one swing leg, or for one full turn on rotating types.
	/// </summary>
	float moveSec;
    /// <summary>
    /// In challenge mode these are absolute local targets; in normal mode they are offsets added to
    /// the position where each leg starts.
    /// </summary>
    float maxMovePos;
    float minMovePos;
    /// <summary>
    /// True subtracts from the z angle each frame, false adds to it.
    /// </summary>
    bool isRight;

    /// <summary>
    /// Sets scale and local position after the shorter overload runs, so the given position
    /// replaces whatever SetPos placed.
    /// </summary>
    public void SetInfo(BarrierType _BarrierType, MoveType _MoveType, float _MoveSec, float _ScaleX, float _ScaleY, float _PosX, float _PosY, float _MaxMovePos, float _MinMovePos, bool _IsRight)
    {
        SetInfo(_BarrierType, _MoveType, _MoveSec, _MaxMovePos, _MinMovePos, _IsRight);
        transform.localScale = new Vector3(_ScaleX, _ScaleY, 1);
        transform.localPosition = new Vector3(_PosX, _PosY, 0);
    }

    public void SetInfo(BarrierType _BarrierType, MoveType _MoveType, float _MoveSec, float _MaxMovePos, float _MinMovePos, bool _IsRight)
	{
        maxMovePos = _MaxMovePos;
        minMovePos = _MinMovePos;

        barrierType = _BarrierType;
        moveType = _MoveType;
		moveSec = _MoveSec;
        isRight = _IsRight;

        GameUtils_Common.SetActive(true, gameObject);

        transform.localEulerAngles = Vector3.zero;

        // In challenge mode placement is left to the caller.
        if (!GameData.challengeInfo.challengeState)
			SetPos();


		SetBarrier();
	}

	public void StopMoveCoroutine()
	{
		GameUtils_Common.StopCoroutine(this, ref coroutineMove);
	}

    /// <summary>
    /// Looks up the offset row for the target basket's position type and this barrier type, then
    /// adds it to that basket's local position.
    /// </summary>
    void SetPos()
    {
        BasketPosType posType = MonoSingleton<BasketManager>.instance.GetTargetBasketPosType();

        cBarrierPos barrierPos =
            MonoSingleton<DataTableManager>.instance.BarrierPos.Find(o => o.BasketPosType == posType && o.BarrierType == barrierType);

        Transform transformBasket = MonoSingleton<BasketManager>.instance.GetBasket(posType).transform;
        Vector3 posBasket = transformBasket.localPosition;

        Transform thisTransform = transform;
        thisTransform.localPosition = posBasket + new Vector3(barrierPos.PosX, barrierPos.PosY, 0);
    }

	/// <summary>
	/// Types without a case here get no coroutine and stay where they were placed.
	/// </summary>
	public void SetBarrier()
	{
		switch (barrierType)
		{
			case BarrierType.BT_HorizontalLine:
				GameUtils_Common.StartCoroutine(true, this, CoroutineMoveHorizontal(), ref coroutineMove);
				break;
			case BarrierType.BT_VerticalLine:
				GameUtils_Common.StartCoroutine(true, this, CoroutineMoveVertical(), ref coroutineMove);
				break;
			case BarrierType.BT_LineRotation:
			case BarrierType.BT_Circle:
			case BarrierType.BT_Circle2:
				GameUtils_Common.StartCoroutine(true, this, CoroutineMoveRotation(), ref coroutineMove);
				break;
		}
	}
	/// <summary>
	/// In normal mode the barrier first steps 0.5 left. Each leg moves at distance divided by
	/// moveSec; e.g. start x 1, max 2, moveSec 4 gives target 3 at 0.5 units per second for 4
	/// seconds.
	/// </summary>
	System.Collections.IEnumerator CoroutineMoveHorizontal()
	{
		Transform tThis = transform;

        if (!GameData.challengeInfo.challengeState)
            tThis.localPosition = tThis.localPosition - new Vector3(0.5f, 0, 0);

		while (true)
		{
			Vector3 initPos = tThis.localPosition;

            float targetX = 0f;

            if (GameData.challengeInfo.challengeState)
                targetX = maxMovePos;
            else
                targetX = maxMovePos + initPos.x;

			float moveX = 0f;
            
            // A zero speed means start and target coincide; the loop waits frame by frame until
            // the computed speed is non-zero.
            while (true)
            {
                moveX = (targetX - initPos.x) / moveSec;

                if (moveX != 0)
                    break;

                yield return null;
            }

            while (true)
            {
                if (moveX == 0f)
                {
                    Debug.Log(GameUtils_Common.GetLog(1, targetX, initPos.x, Time.fixedDeltaTime, moveSec));
                }

                tThis.localPosition += new Vector3(moveX * Time.deltaTime, 0, 0);

                // The leg ends on reaching or passing the target, so up to one frame's step of
                // overshoot carries into the next leg's start.
                if (targetX <= tThis.localPosition.x)
                    break;

                yield return null;
            }

			// The return leg measures from where the outbound leg actually stopped and ends at or
			// below its target.
			initPos = tThis.localPosition;

			if (GameData.challengeInfo.challengeState)
				targetX = minMovePos;
			else
				targetX = minMovePos + initPos.x;

            while (true)
            {
                moveX = (targetX - initPos.x) / moveSec;

                if (moveX != 0)
                    break;

                yield return null;
            }
            
            while (true)
            {
                if (moveX == 0f)
                {
                    Debug.Log(GameUtils_Common.GetLog(2, targetX, initPos.x, Time.deltaTime, moveSec));
                }

                tThis.localPosition += new Vector3(moveX * Time.deltaTime, 0, 0);

                if (targetX >= tThis.localPosition.x)
                    break;

                yield return null;
            }
		}
	}

	/// <summary>
	/// Same two-leg swing as the horizontal version, on the y axis, with a 1-unit downward step
	/// first in normal mode.
	/// </summary>
	System.Collections.IEnumerator CoroutineMoveVertical()
	{
		Transform tThis = transform;

        if (!GameData.challengeInfo.challengeState)
            tThis.localPosition = tThis.localPosition - new Vector3(0f, 1f, 0f);

        while (true)
		{
			Vector3 initPos = tThis.localPosition;

            float targetY = 0f;
			if(GameData.challengeInfo.challengeState)
                targetY = maxMovePos;
			else
                targetY = maxMovePos + initPos.y;

			float moveY = 0f;

            while (true)
            {
                moveY = (targetY - initPos.y) / moveSec;
                if (moveY != 0)
                    break;

                yield return null;
            }

            while (true)
            {
                tThis.localPosition += new Vector3(0, moveY * Time.deltaTime, 0);

                if (targetY <= tThis.localPosition.y)
                    break;

                yield return null;
            }

			initPos = tThis.localPosition;

            targetY = 0f;
            if (GameData.challengeInfo.challengeState)
                targetY = minMovePos;
			else
				targetY = minMovePos + initPos.y;

            while (true)
            {
                moveY = (targetY - initPos.y) / moveSec;

                if (moveY != 0)
                    break;

                yield return null;
            }

            while (true)
            {
                tThis.localPosition += new Vector3(0, moveY * Time.deltaTime, 0);

                if (targetY >= tThis.localPosition.y)
                    break;

                yield return null;
            }
		}
	}

	System.Collections.IEnumerator CoroutineMoveRotation()
	{
        Transform tThis = transform;

        // Degrees per second for one turn every moveSec; e.g. moveSec 2 gives 180 degrees per
        // second.
        float moveZ = 360f / moveSec;

		while (true)
		{   
			if(isRight)
				tThis.localEulerAngles -= new Vector3(0f, 0, moveZ * Time.deltaTime);
			else
				tThis.localEulerAngles += new Vector3(0f, 0, moveZ * Time.deltaTime);

			yield return null;
		}
	}

    /// <summary>
    /// Active uses the Default layer; inactive moves the barrier to col_etc.
    /// </summary>
    public void SetSuperGuideLine(bool _Active)
    {
        if(_Active)
        {
            GameUtils_Common.SetLayer("Default", true, gameObject);
        }
        else
        {
            GameUtils_Common.SetLayer("col_etc", true, gameObject);
        }
    }
}
