/*
 * Animates a transform's world position, local scale or Euler angles, or a Text's font size,
 * toward a target over a given time, and then runs an optional callback. Every tween runs as a
 * coroutine on the GameManager singleton, so it does not start while that object is inactive.
 * Callbacks chain tweens, as Fish does with one move followed by two scale steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUtils_Tween {
    /// <summary>
    /// Each field keeps only the last iterator of its kind; a new tween does not stop older ones,
    /// so several tweens of one kind can run at once.
    /// </summary>
    private static System.Collections.IEnumerator tweenPositionTimer;

    private static System.Collections.IEnumerator tweenScaleTimer;

    private static System.Collections.IEnumerator tweenAngleTimer;

    private static System.Collections.IEnumerator tweenTextSizeTimer;

    public static void TweenPosition(Transform _MoveObj, Transform _Destinatin, float _MoveSec, System.Action _CB) {
        GameUtils_Common.StartCoroutine(MonoSingleton<GameManager>.instance, TweenPositionTimer(_MoveObj, _Destinatin.position, _MoveSec, _CB), ref tweenPositionTimer);
    }

    public static void TweenPosition(Transform _MoveObj, Vector3 _WorldPos, float _MoveSec, System.Action _CB = null) {
        GameUtils_Common.StartCoroutine(MonoSingleton<GameManager>.instance, TweenPositionTimer(_MoveObj, _WorldPos, _MoveSec, _CB), ref tweenPositionTimer);
    }

    /// <summary>
    /// Progress is flowSec divided by the duration, and Vector3.Lerp clamps it to 1, so the last
    /// frame lands on the target and the callback runs at the next frame's check. A zero duration
    /// runs the callback at once without moving. Time.deltaTime is scaled time, so Time.timeScale
    /// slows or freezes the tween.
    /// </summary>
    private static IEnumerator TweenPositionTimer(Transform _MoveObj, Vector3 _WorldPos, float _MoveSec, System.Action _CB) {
        Vector3 initPos = _MoveObj.position;

        float flowSec = 0.0f;
        while (true) {
            if (flowSec >= _MoveSec) {
                if (_CB != null) {
                    _CB();
                }
                break;
            }

            flowSec = flowSec + Time.deltaTime;

            Vector3 lerpPos = Vector3.Lerp(initPos, _WorldPos, flowSec / _MoveSec);
            // A destroyed object is skipped, but the timer still runs out and calls the callback.
            if(_MoveObj != null) {
                _MoveObj.position = lerpPos;
            }

            yield return null;
        }
    }

    public static void TweenScale(Transform _ScaleObj, Vector3 _LocalScale, float _ScaleSec, System.Action _CB = null) {
        GameUtils_Common.StartCoroutine(MonoSingleton<GameManager>.instance, TweenScaleTimer(_ScaleObj, _LocalScale, _ScaleSec, _CB), ref tweenScaleTimer);
    }

    private static IEnumerator TweenScaleTimer(Transform _ScaleObj, Vector3 _LocalScale, float _ScaleSec, System.Action _CB) {
		// A missing target runs the callback at once so that a chain still completes.
		if(_ScaleObj == null) {
            if (_CB != null) {
                _CB();
            }

			yield break;
		}

        Vector3 initScale = _ScaleObj.localScale;

        float flowSec = 0.0f;
        while (true) {
            if (flowSec >= _ScaleSec) {
                if (_CB != null) {
                    _CB();
                }
                break;
            }

            flowSec = flowSec + Time.deltaTime;

            if (_ScaleObj != null) {
                _ScaleObj.localScale = Vector3.Lerp(initScale, _LocalScale, flowSec / _ScaleSec);
            }

            yield return null;
        }
    }
    
    public static void TweenAngle(Transform _TurnObj, Vector3 _LocalAngle, float _TurnSec, System.Action _CB = null) {
        GameUtils_Common.StartCoroutine(MonoSingleton<GameManager>.instance, TweenAngleTimer(_TurnObj, _LocalAngle, _TurnSec, _CB), ref tweenAngleTimer);
    }

    private static IEnumerator TweenAngleTimer(Transform _TurnObj, Vector3 _LocalAngle, float _TurnSec, System.Action _CB) {
        Vector3 initAngle = _TurnObj.eulerAngles;

        float flowSec = 0.0f;
        while (true) {
            if (flowSec >= _TurnSec) {
                if (_CB != null) {
                    _CB();
                }
                break;
            }

            flowSec = flowSec + Time.deltaTime;

            // Each Euler component is interpolated on its own, so going from 350 to 10 degrees
            // passes through 180 instead of wrapping through 0.
            _TurnObj.eulerAngles = Vector3.Lerp(initAngle, _LocalAngle, flowSec / _TurnSec);

            yield return null;
        }
    }

    public static void TweenTextSize(Text _Text, int _Size, float _SizeSec, System.Action _CB) {
        GameUtils_Common.StartCoroutine(MonoSingleton<GameManager>.instance, TweenTextSizeTimer(_Text, _Size, _SizeSec, _CB), ref tweenTextSizeTimer);
    }

    private static IEnumerator TweenTextSizeTimer(Text _Text, int _Size, float _SizeSec, System.Action _CB) {
        int initSize = _Text.fontSize;

        float flowSec = 0.0f;
        while (true) {
            if (flowSec >= _SizeSec) {
                if (_CB != null) {
                    _CB();
                }
                break;
            }

            flowSec = flowSec + Time.deltaTime;

            // Truncated to int: going from 20 to 40, a progress of 0.49 gives 29.8, shown as 29,
            // and the final frame gives exactly 40.
            _Text.fontSize = (int) Mathf.Lerp(initSize, _Size, flowSec / _SizeSec);

            yield return null;
        }
    }
}
