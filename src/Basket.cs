/*
 * Drives one hoop on the playfield. SetInfo loads its table-driven sprites, starts a
 * back-and-forth movement coroutine for barrier-free baskets, and can attach an ice or fish child.
 * SetCurrent then freezes the basket as the one holding the ball. These calls share the movement
 * coroutine handle, the lazily created guide object and cached transforms. The notification
 * overrides reset or promote baskets after a goal or a challenge restart by comparing index with
 * the challenge stage or hoop counter. In normal play, only the lower basket reacts to a goal, by
 * playing an effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Basket : HSNotification
{
    /// <summary>
    /// SetType swaps the sprites on these three renderers, and leaves all three untouched unless
    /// every one is assigned.
    /// </summary>
    public SpriteRenderer net;
    public SpriteRenderer front;
    public SpriteRenderer back;
    /// <summary>
    /// GetNetTrans fills this from net on first use, and SetScale stretches it.
    /// </summary>
    public Transform netTrans;

    public GameObject happy;
    public GameObject angry;

    /// <summary>
    /// Prefab for the movement guide; GetTrajectory makes a single instance of it under this
    /// basket's parent.
    /// </summary>
    public GameObject trajectoryObj;
    /// <summary>
    /// The challenge SetInfo shows small only on the last basket and big on all the others.
    /// </summary>
    public GameObject small;
    public GameObject big;

    public enum FaceType { Idle, Happy, Angry }

    /// <summary>
    /// Position of this basket among the stage's barrier-free challenge rows. It is used as the
    /// list index into that filtered table and compared with the challenge stage and hoop counters.
    /// </summary>
    public int index = 0;
    /// <summary>
    /// When set, OnGoal skips the goal effect for the lower basket.
    /// </summary>
    public bool appear = false;
    /// <summary>
    /// Any value other than BT_None stops SetBasket from starting movement.
    /// </summary>
    BarrierType barrierType = BarrierType.BT_None;
    MoveType moveType = MoveType.MT_None;
    /// <summary>
    /// Duration of one movement leg in seconds; speed is the leg length divided by this.
    /// </summary>
    float moveSec = 0f;
    /// <summary>
    /// Handle of the movement coroutine, shared by SetBasket and StopMoveCoroutine.
    /// </summary>
    IEnumerator coroutineMove = null;
    GameObject trajectory = null;
    Transform trans;
    /// <summary>
    /// Set by SetFish; while it is non-null, SetFish will not add a second fish.
    /// </summary>
    Fish fishObj = null;
    bool fish = false;
    /// <summary>
    /// Local rotation applied by the challenge SetInfo, kept so a reset can apply it again.
    /// </summary>
    Vector3 angle = Vector3.zero;

    //! 이동 범위
    float maxMovePos = 0f;
    /// <summary>
    /// In a challenge, these are absolute local coordinates of the two turning points. Otherwise
    /// they are offsets added to the position where each leg starts, so min must be negative for
    /// the basket to turn back.
    /// </summary>
    float minMovePos = 0f;

    /// <summary>
    /// Marks the goal basket of a challenge course, which gets the small hoop and the goal sprites.
    /// </summary>
    bool last = false;


    //! 챌린지에서만 사용하는 함수
    public void SetInfo(BarrierType _BarrierType, MoveType _MoveType, float _MoveSec, bool _Fish, int _Index, Vector3 _Angle, float _MaxMovePos, float _MinMovePos, bool _Last)
    {
        // The challenge-only fields are stored first, then the shared setup runs without ice. The
        // goal sprites must be set after that call, because it always switches the sprites to
        // BT_NotGoal.
        fish = _Fish;
        index = _Index;
        angle = _Angle;
        last = _Last;

        // The rotation goes on the local transform here, while SetCurrent clears the world
        // rotation.
        GetTrans().localEulerAngles = angle;

        SetInfo(_BarrierType, _MoveType, _MoveSec, false, _MaxMovePos, _MinMovePos);

        big.SetActive(!_Last);
        small.SetActive(_Last);

        // SetFish returns early when a fish already exists, so repeated setup keeps a single fish.
        if (fish){SetFish();}
        if (_Last){SetType(BasketType.BT_ChallengeGoal);}
    }

    /// <summary>
    /// Shared setup: stores the movement data, shows the NotGoal sprites, starts movement through
    /// SetBasket, optionally adds ice, and resets the face to idle.
    /// </summary>
    public void SetInfo(BarrierType _BarrierType, MoveType _MoveType, float _MoveSec, bool _Ice, float _MaxMovePos, float _MinMovePos)
    {
        barrierType = _BarrierType;
        moveType = _MoveType;
        moveSec = _MoveSec;
        maxMovePos = _MaxMovePos;
        minMovePos = _MinMovePos;

        SetType(BasketType.BT_NotGoal);
        SetBasket();
        if (_Ice){SetIce();}
        SetFace(FaceType.Idle);
    }

    /// <summary>
    /// Makes this the basket holding the ball. It hides the guide (GetTrajectory creates it first
    /// if it never existed), clears the world rotation so the hoop stands upright, shows the
    /// Current sprites, halts movement and shows the happy face.
    /// </summary>
    public void SetCurrent()
    {
        GameUtils_Common.SetActive(false, GetTrajectory());
        GetTrans().eulerAngles = Vector3.zero;

        SetType(BasketType.BT_Current);
        StopMoveCoroutine();

        SetFace(FaceType.Happy);
    }

    public void SetFace(FaceType _Type)
    {
        switch (_Type)
        {
            case FaceType.Idle:
                GameUtils_Common.SetActive(false, happy, angry);
                break;
            case FaceType.Happy:
                GameUtils_Common.SetActive(false, angry);
                GameUtils_Common.SetActive(true, happy);
                break;
            case FaceType.Angry:
                GameUtils_Common.SetActive(false, happy);
                GameUtils_Common.SetActive(true, angry);
                break;
        }
    }

    /// <summary>
    /// Uses the first table row whose type matches; each sprite path is Image/Basket/ followed by
    /// the row's name.
    /// </summary>
    public void SetType(BasketType _BasketType)
    {
        cBasket _Loader = MonoSingleton<DataTableManager>.instance.Basket.Find(o => o.BasketType == _BasketType);
        if (null != net && null != front && null != back)
        {
            net.sprite = GameUtils_Resource.Load<Sprite>("Image/Basket/" + _Loader.BasketNetImgName);
            front.sprite = GameUtils_Resource.Load<Sprite>("Image/Basket/" + _Loader.BasketFrontImgName);
            back.sprite = GameUtils_Resource.Load<Sprite>("Image/Basket/" + _Loader.BasketBackImgName);
        }
    }

    /// <summary>
    /// Stretches only the net's y scale with shot power: magnitude times 0.01, clamped to 1..2. For
    /// example, (120, 160) has magnitude 200 and gives 2, while (30, 40) gives 0.5, which is
    /// clamped up to 1.
    /// </summary>
    public void SetScale(Vector2 _Power)
    {
        float y = _Power.magnitude * 0.01f;
        y = Mathf.Clamp(y, 1f, 2f);
        GetNetTrans().localScale = new Vector3(1f, y, 1f);
    }

    public void StopMoveCoroutine()
    {
        GameUtils_Common.StopCoroutine(this, ref coroutineMove);
    }

    /// <summary>
    /// The guide is a child of the parent, so it does not follow the basket's movement; every call
    /// snaps it to the basket's current world position.
    /// </summary>
    GameObject GetTrajectory()
    {
        if (null == trajectory)
        {
            trajectory = GameUtils_Common.AddChild<Transform>(transform.parent.gameObject, trajectoryObj).gameObject;
        }
        trajectory.transform.position = transform.position;
        return trajectory;
    }

    Transform GetNetTrans()
    {
        if (null == netTrans)
        {
            netTrans = net.transform;
        }
        return netTrans;
    }

    /// <summary>
    /// Baskets with a barrier stay still, and move types other than horizontal or vertical start
    /// nothing.
    /// </summary>
    public void SetBasket()
    {
        if (BarrierType.BT_None != barrierType)
        {
            return;
        }

        switch (moveType)
        {
            case MoveType.MT_Horizontal:
                GameUtils_Common.SetActive(true, GetTrajectory());
                // Horizontal guides keep zero local rotation and vertical ones turn 90 degrees, so
                // one guide prefab serves both axes.
                GetTrajectory().transform.localEulerAngles = Vector3.zero;
                GameUtils_Common.StartCoroutine(true, this, CoroutineMoveHorizontal(), ref coroutineMove);
                break;
            case MoveType.MT_Vertical:
                GameUtils_Common.SetActive(true, GetTrajectory());
                GetTrajectory().transform.localEulerAngles = new Vector3(0, 0, 90);
                GameUtils_Common.StartCoroutine(true, this, CoroutineMoveVertical(), ref coroutineMove);
                break;
        }
    }

    void SetIce()
    {
        //! 얼음 생성
        string _SkinPath = MonoSingleton<BonusManager>.instance.GetIcePrefabName();
        string _Path = "Prefab/Ice/" + _SkinPath;
        GameObject _Obj = GameUtils_Resource.Load(_Path);

        GameData.inGameInfo.resourceType = ResourceType.RT_Ice;
        Ice _Ice = GameUtils_Common.AddChild<Ice>(this.gameObject, _Obj);
        if (null != _Ice)
        {
            _Ice.SetInfo(this);
        }
    }

    void SetFish()
    {
        if (null != fishObj)
        {
            return;
        }

        string _Path = "Prefab/Challenge/Fish";
        GameObject _Obj = GameUtils_Resource.Load(_Path);

        GameData.inGameInfo.resourceType = ResourceType.RT_Fish;
        fishObj = GameUtils_Common.AddChild<Fish>(this.gameObject, _Obj);
        if (null != fishObj)
        {
            fishObj.SetInfo(this);
        }
    }

    /// <summary>
    /// Shifts left by half a unit once, then repeats two legs forever: right to the max point, then
    /// left to the min point. Each leg moves at (target - start) / moveSec, so it takes about
    /// moveSec seconds. A leg ends on the first frame the position reaches or passes the target,
    /// and the overshoot is kept. Example outside a challenge with x 0, max 2, min -2 and moveSec
    /// 1: x starts at -0.5, moves right at 2 units/s to 1.5, then left to -0.5.
    /// </summary>
    IEnumerator CoroutineMoveHorizontal()
    {
        Transform tThis = transform;
        tThis.localPosition -= new Vector3(0.5f, 0f, 0f);
        while (true)
        {
            Vector3 _InitPos = tThis.localPosition;
            float _MovePos = 0f;
            // In a challenge the target is absolute; otherwise it is measured from where this leg
            // starts.
            if (GameData.challengeInfo.challengeState)
            {
                _MovePos = maxMovePos;
            }
            else
            {
                _MovePos = maxMovePos + _InitPos.x;
            }

            float _MoveX = 0f;
            while (true)
            {
                // A zero speed means the target equals the start, so the speed is recomputed each
                // frame until it differs.
                _MoveX = (_MovePos - _InitPos.x) / moveSec;
                if (0f != _MoveX)
                {
                    break;
                }
                else
                {
                    yield return null;
                }
            }
            
            while (true)
            {
                if (0f == _MoveX)
                {
                    Debug.Log(GameUtils_Common.GetLog(1, _MovePos, _InitPos.x, Time.deltaTime, moveSec));
                }
                tThis.localPosition += new Vector3(_MoveX * Time.deltaTime, 0f, 0f);

                // The right leg stops on reaching or passing the target, so a target left of the
                // start ends it after one step.
                if (_MovePos <= tThis.localPosition.x)
                {
                    break;
                }
                yield return null;
            }

            _InitPos = tThis.localPosition;
            _MovePos = 0f;
            if (GameData.challengeInfo.challengeState)
            {
                _MovePos = minMovePos;
            }
            else
            {
                _MovePos = minMovePos + _InitPos.x;
            }
            

            
            while (true)
            {
                _MoveX = (_MovePos - _InitPos.x) / moveSec;
                if (0f != _MoveX)
                {
                    break;
                }
                else
                {
                    yield return null;
                }
            }
            while (true)
            {
                if (0f == _MoveX)
                {
                    Debug.Log(GameUtils_Common.GetLog(2, _MovePos, _InitPos.x, Time.deltaTime, moveSec));
                }
                tThis.localPosition += new Vector3(_MoveX * Time.deltaTime, 0f, 0f);

                if (_MovePos >= tThis.localPosition.x)
                {
                    break;
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// Same pattern as the horizontal movement, on y: shifted down one unit once, then moves up to
    /// the max point and down to the min point forever.
    /// </summary>
    IEnumerator CoroutineMoveVertical()
    {
        Transform tThis = transform;
        tThis.localPosition -= new Vector3(0f, 1f, 0f);
        while (true)
        {
            Vector3 _InitPos = tThis.localPosition;
            float _MovePos = 0f;
            if (GameData.challengeInfo.challengeState)
            {
                _MovePos = maxMovePos;
            }
            else
            {
                _MovePos = maxMovePos + _InitPos.y;
            }

            float _MoveY = 0f;

            while (true)
            {
                _MoveY = (_MovePos - _InitPos.y) / moveSec;
                if (0f != _MoveY)
                {
                    break;
                }
                else
                {
                    yield return null;
                }
            }
            
            while (true)
            {
                tThis.localPosition += new Vector3(0f, _MoveY * Time.deltaTime, 0f);

                if (_MovePos <= tThis.localPosition.y)
                {
                    break;
                }

                yield return null;
            }

            _InitPos = tThis.localPosition;
            _MovePos = 0f;
            if (GameData.challengeInfo.challengeState)
            {
                _MovePos = minMovePos;
            }
            else
            {
                _MovePos = minMovePos + _InitPos.y;
            }
            
            while (true)
            {
                _MoveY = (_MovePos - _InitPos.y) / moveSec;
                if (0f != _MoveY)
                {
                    break;
                }
                else
                {
                    yield return null;
                }
            }
            while (true)
            {
                tThis.localPosition += new Vector3(0, _MoveY * Time.deltaTime, 0);

                if (_MovePos >= tThis.localPosition.y)
                {
                    break;
                }
                yield return null;
            }
        }
    }

    public void SetSuperGuideLine(bool _Active)
    {
        if (_Active)
        {
            GameUtils_Common.SetLayer("Default", false, net.gameObject, front.gameObject, back.gameObject);
        }
        else
        {
            GameUtils_Common.SetLayer("col_etc", false, net.gameObject, front.gameObject, back.gameObject);
        }
    }

    public void ShootEffect()
    {
        MonoSingleton<EffectManager>.instance.Play(EffectType.ET_Basket_Start, GetTrans());
    }

    public Transform GetTrans()
    {
        if (null == trans)
        {
            trans = transform;
        }
        return trans;
    }


#region 챌린지에서만 사용하는 함수

    /// <summary>
    /// 챌린지 리스타트가 일어났을 떄의 동작
    /// </summary>
    internal override void OnChallengeRestart()
    {
        GameData.ChallengeDetailInfo _Info = MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(GameData.challengeInfo.currentType);
        // The challenge table is filtered to barrier-free rows of the current type and stage, then
        // indexed by index. The row order must therefore match the basket indices, and an index
        // past the filtered count throws.
        cChallengeGame _Loader = MonoSingleton<DataTableManager>.instance.ChallengeGame.FindAll(o => BarrierType.BT_None == o.BarrierType && o.ChallengeGameType == GameData.challengeInfo.currentType && o.Stage == _Info.stage)[index];
        
        //! 목표였다면
        if (index == GameData.challengeInfo.stage)
        {
            if (1 == index)
            {
                Debug.Log(GameUtils_Common.GetLog(111, this.GetTrans().localPosition));
            }
            // The target basket keeps its place and only stops moving.
            StopMoveCoroutine();
        }
        else
        {

            if (1 == index)
            {
                Debug.Log(GameUtils_Common.GetLog(22, this.GetTrans().localPosition));
            }
            // Other baskets return to their table position (z becomes 0 through the Vector2
            // conversion) and rerun full setup, which starts movement again and restores the fish
            // if the flag is still set.
            GetTrans().localPosition = new Vector2(_Loader.X, _Loader.Y);
            SetInfo(barrierType, moveType, moveSec, fish, index, angle, maxMovePos, minMovePos, last);
        }

        // Every basket up to the current stage, including the target, is then made current, which
        // halts the movement that setup just started.
        if (index <= GameData.challengeInfo.stage)
        {
            if (1 == index)
            {
                Debug.Log(GameUtils_Common.GetLog(333, this.GetTrans().localPosition));
            }
            SetCurrent();
        }

        if (1 == index)
        {
            Debug.Log(GameUtils_Common.GetLog(44, this.GetTrans().localPosition));
        }
    }

    internal override void OnChallengeUpdateLife()
    {
        // A life update resets the baskets exactly as a restart does.
        OnChallengeRestart();
    }

#endregion

    internal override void OnGameStartUI()
    {
        // The guide is hidden when the start UI shows.
        GameUtils_Common.SetActive(false, GetTrajectory());
    }

    internal override void OnGoal(Vector3 _Pos)
    {
        //! 챌린지라면
        if (GameData.challengeInfo.challengeState)
        {
            // In a challenge, the basket matching the stage is where the ball scored. It stops and
            // loses its fish, and clearing the flag keeps later setup calls from spawning the fish
            // again.
            if (index == GameData.challengeInfo.stage)
            {
                if (1 == index)
                {
                    Debug.Log(GameUtils_Common.GetLog(121212, this.GetTrans().localPosition));
                }

                StopMoveCoroutine();

                if (null != fishObj)
                {
                    fishObj.Destroy();
                }
                fish = false;
            }
            else
            {
                GameData.ChallengeDetailInfo _Info = MonoSingleton<ChallengeManager>.instance.GetChallengeDetailInfo(GameData.challengeInfo.currentType);
                // Other baskets return to their row, found the same way as in OnChallengeRestart.
                cChallengeGame _Loader = MonoSingleton<DataTableManager>.instance.ChallengeGame.FindAll(o => BarrierType.BT_None == o.BarrierType && o.ChallengeGameType == GameData.challengeInfo.currentType && o.Stage == _Info.stage)[index];

                if (1 == index)
                {
                    Debug.Log(GameUtils_Common.GetLog(2323, this.GetTrans().localPosition));
                }
                //! 기존 정보 다시 세팅해줌
                GetTrans().localPosition = new Vector2(_Loader.X, _Loader.Y);
                SetInfo(barrierType, moveType, moveSec, fish, index, angle, maxMovePos, minMovePos, last);
            }

            // Here the promotion bound is the hoop counter, not the stage.
            if (index <= GameData.challengeInfo.hoop)
            {
                if (1 == index)
                {
                    Debug.Log(GameUtils_Common.GetLog(3434, this.GetTrans().localPosition));
                }
                SetCurrent();
            }
        }
        //! 챌린지가 아닐 때
        else
        {
            //! 하위 바스켓
            if (MonoSingleton<BasketManager>.instance.GetLowerBasket() == this.gameObject)
            {
                if (appear)
                {
                    return;
                }

                if (0 < GameData.inGameInfo.perfectCount)
                {
                    MonoSingleton<EffectManager>.instance.Play(EffectType.ET_Basket_Perfect, GetTrans());
                }
                else
                {
                    MonoSingleton<EffectManager>.instance.Play(EffectType.ET_Basket_Basic, GetTrans());
                }
            }
        }
    }
}
