/*
 * A floating score label. It maps the goal's world position through the game camera to the screen,
 * then into the world space of the GameUI canvas camera. It shows the message and points, rises
 * half a unit over half a second and then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreIcon : MonoBehaviour
{
    public Text text;
    public Transform tTrans;

    public void SetInfo(long _AddedScore, string _Message, Vector3 _Position)
    {
        Vector2 screenPos = MonoSingleton<CameraManager>.instance.GetComponent<Camera>().WorldToScreenPoint(_Position);
        Vector2 wPos = MonoSingleton<UIManager>.instance.Get<GameUI>().GetComponent<Canvas>().worldCamera.ScreenToWorldPoint(screenPos);
        tTrans.position = wPos;



        text.text = "+ " + _Message + "\n" + _AddedScore;

        var localPos = transform.localPosition;
        localPos.z = 0;
        transform.localPosition = localPos;

        GameUtils_Tween.TweenPosition(tTrans, tTrans.position + new Vector3(0, GameConst.scoreIconFlowHeight, 0), GameConst.scoreIconFlowSec, () =>
        {
            Destroy(gameObject);
        });
    }
}
