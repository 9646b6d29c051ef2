/*
 * Collectible ice: when a ball touches it, it flies to the ice counter on the game UI and pulses
 * that counter. It then credits the wallet and the total-ice mission, and destroys itself.
 * Notification callbacks remove any ice not yet collected when a goal is scored or the game-start
 * UI appears.
 */
using UnityEngine;

public class Ice : HSNotification
{
	private Transform tThis;

	private bool eatIce;

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag != "Ball" || eatIce)
			return;

		Receive();
	}

	public void SetInfo(Basket _Basket)
	{
		var tBasket = _Basket.transform;

		// The position is local, so the two-unit offset is relative to whatever the ice is
		// parented to.
		GetTransform().localPosition = new Vector3(0, 2, 0);
	}

	private Transform GetTransform()
	{ 
		if(tThis == null)
		{
			tThis = transform;
		}
		return tThis;
	}

	private void Receive()
	{
		var anim = GetComponent<Animator>();
		// Stopping the animator keeps it from overriding the tweened position, and eatIce stops
		// OnGoalIceBasket from destroying the ice mid-flight.
		anim.enabled = false;
		eatIce = true;

		var iceTrans = MonoSingleton<UIManager>.instance.Get<GameUI>().iceTrans;
		gameObject.transform.parent = null;
		var tCanvas = MonoSingleton<UIManager>.instance.Get<GameUI>().GetComponent<Canvas>();
		Camera tUICamera = tCanvas.worldCamera;
		Camera worldCamera = MonoSingleton<CameraManager>.instance.GetComponent<Camera>();
		// Maps the UI icon through the canvas camera into screen space, then back through the game
		// camera, to get a world point lying over the icon.
		Vector3 pos = tUICamera.WorldToScreenPoint(iceTrans.position);
		Vector3 wpos = worldCamera.ScreenToWorldPoint(pos);
		MonoSingleton<SoundManager>.instance.Play(SoundType.ST_EatIce);
		GameUtils_Tween.TweenPosition(GetTransform(), wpos, 0.5f, () =>
		{
			GameUtils_Tween.TweenScale(iceTrans, Vector3.one * 2, 0.3f, () =>
			{
				GameUtils_Tween.TweenScale(iceTrans, Vector3.one, 0.3f, () =>
				{
					var value = MonoSingleton<BonusManager>.instance.GetIceValue();
					Routine_Wallet.AddIce(true, value);
					MonoSingleton<MissionManager>.instance.AddMissionValue(MissionType.MT_TotalIce, value);
					Destroy();
				});
			});
		});
	}

	internal override void OnGoalIceBasket()
	{
		if (!eatIce)
		{
			Destroy();
		}
	}

	internal override void OnGameStartUI()
	{
		Destroy();
	}

	private void Destroy()
	{
		if (this == null)
			return;

		Destroy(gameObject);
	}
}
