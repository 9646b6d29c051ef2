/*
 * Spins a bonus-round ball by turnValue degrees around z on every frame, so the spin speed follows
 * the frame rate. SetInfo pushes the ball with a one-off force and gives it the sprite of the
 * player's chosen ball customization.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusGameBall : MonoBehaviour
{
    public float turnValue;
    public Rigidbody2D rigidbody;
    public Transform tThis;
    public Image image;

    void Update()
    {
        tThis.localEulerAngles += new Vector3(0, 0, turnValue);
    }

    public void SetInfo(Vector3 _Force)
    {
        rigidbody.AddForce(_Force);

        cCustomize_Ball _Loader = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(o => o.CustomizeBallType == GameData.customizeInfo.ballCustomizeType);
        string _Path = "Image/Ball/" + _Loader.BallSpriteName;
        image.sprite = GameUtils_Resource.Load<Sprite>(_Path);
    }
}
