/*
 * A collectible fish that, once the ball touches it, flies to the fish icon on the game UI and
 * pulses that icon. It then adds one fish to the wallet and to the challenge fish count before
 * destroying itself. Its notification handlers remove it on other game events unless it is already
 * flying.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fish : HSNotification {
    private Transform tThis;

    private bool eatIce = false;

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag != "Ball" || eatIce) {
            return;
        }

        Receive(collision.gameObject);
    }

    public void SetInfo(Basket _Basket) {
        Transform tParent = _Basket.transform;
        GetTransform().localPosition = new Vector3(0, 2, 0);
    }

    private Transform GetTransform() {
        if (tThis == null) {
            tThis = transform;
        }

        return tThis;
    }

    /// <summary>
    /// The UI icon's world position goes to screen space through the UI camera and back to world
    /// space through the game camera, so the fish ends where the icon appears on screen.
    /// </summary>
    private void Receive(GameObject _Root) {
        Animator a = GetComponent<Animator>();
        // Turned off so the animation cannot overwrite the tweened position.
        a.enabled = false;

        eatIce = true;

        Transform t = MonoSingleton<UIManager>.instance.Get<GameUI>().iceTrans;

        transform.parent = null;

        Canvas c = MonoSingleton<UIManager>.instance.Get<GameUI>().GetComponent<Canvas>();
        Camera ui_camera = c.worldCamera;
        Camera game_camera = MonoSingleton<CameraManager>.instance.GetComponent<Camera>();

        Vector3 screen_point = ui_camera.WorldToScreenPoint(t.position);
        Vector3 origin = game_camera.ScreenToWorldPoint(screen_point);

        MonoSingleton<SoundManager>.instance.Play(SoundType.ST_EatIce);

        GameUtils_Tween.TweenPosition(GetTransform(), origin, 0.5f, ()=> {
            GameUtils_Tween.TweenScale(t, Vector3.one * 2f, 0.3f, ()=> {
                GameUtils_Tween.TweenScale(t, Vector3.one, 0.3f, ()=> {
                    Routine_Wallet.AddFish(true, 1);
                    GameData.challengeInfo.getFishCount++;

                    Destroy();
                });
            });
        });
    }

    internal override void OnGoalIceBasket() {
        // A fish that is already flying is kept, so it still reaches the wallet.
        if (eatIce == false) {
            Destroy();
        }
    }

    internal override void OnGameStartUI() {
        Destroy();
    }

    public void Destroy() {
        try {
            if (gameObject == null) {
                return;
            }

            GameObject.Destroy(gameObject);
        }
        catch {
            
        }
    }
}
