// The screens UIManager.Add loads from UI/ (not the challenge and customize ones) and the bonus game's ball prefab.
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Prefabs
{
	/// <summary>
	/// Set by RegisterScreens and handed to BonusGameUI as its ballObj.
	/// </summary>
	public static GameObject BonusGameBall { get; private set; }

	/// <summary>Buttons named "XxxButton" wired to target's "OnXxx".</summary>
	static void Wire(Transform parent, Object target, params string[] names)
	{
		// Every "Button" in the name is removed to form the handler: "CloseUIButton" calls
		// OnCloseUI and "ClickRetryButton" calls OnClickRetry.
		foreach (var n in names) B.Button(parent, n, target, "On" + n.Replace("Button", ""));
	}

	static Text Label(Transform parent, string name, int index)
	{
		var t = B.Text(parent, name);
		// No text is set here; the label carries only its MamaLocalization index. Indices repeat
		// across screens: 21 labels both GameUI's BestScore and BestScoreUI's title, and 36 labels
		// the BonusGame1 label and both bonus screens' titles.
		t.gameObject.AddComponent<MamaLocalization>().index = index;
		return t;
	}

	static GameObject Hidden(string name, Transform parent)
	{
		var go = B.UI(name, parent);
		// Starts inactive. App.Tap and App.Show search with GetComponentsInChildren, which skips
		// inactive objects, so the buttons under it cannot be tapped until something activates it.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Local position is set with z fixed at 0.
	/// </summary>
	static void Place(Component c, float x, float y) => c.transform.localPosition = new Vector3(x, y, 0);

	static BoxCollider2D Box(Component c, float w, float h, bool trigger = false)
	{
		var b = c.gameObject.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// OkUI and OkCancelUI share this layout. Each button's text is its child, and only OkCancelUI
	/// gets the No button wired to OnNo.
	/// </summary>
	static void OkCancel(OkCancelUI ui, Transform root, bool no)
	{
		ui.explainText = B.Text(root, "Explain");
		ui.buttonText = B.Text(B.Button(root, "OkButton", ui, "OnOk").transform, "Text");
		if (no) ui.noButtonText = B.Text(B.Button(root, "NoButton", ui, "OnNo").transform, "Text");
	}

	static partial void RegisterScreens()
	{
		// Built top to bottom: resource bar, bonus timer, score, the start menu, then the in-game
		// controls and two popups, which start hidden.
		B.Screen<GameUI>("UI/GameUI", (ui, root) =>
		{
			var top = B.UI<ResourceUI>("ResourceUI", root);
			Place(top, 0, 4.3f);
			ui.iceTrans = B.Image(top.transform, "IceIcon", "item_ice1").transform;
			top.iceText = B.Text(top.transform, "IceText");
			top.fishText = B.Text(top.transform, "FishText");
			Wire(top.transform, top, "ShopButton");

			ui.remainBonusTime = B.UI("RemainBonusTime", root);
			var rbt = ui.remainBonusTime.transform;
			ui.remainBonusTime.AddComponent<Animator>();
			ui.remainBonusImageBG = B.Image(rbt, "BG");
			ui.remainBonusImage = B.Image(rbt, "Ice", "item_ice1");
			ui.remainBonusText = B.Text(rbt, "Multiplier");
			ui.remainBonusTimeText = B.Text(rbt, "Time");
			B.New<ParticleSystem>("Effect", rbt);

			ui.scoreText = B.Text(root, "ScoreText", "0");
			ui.scoreText.gameObject.AddComponent<global::Gradient>();
			ui.bestScore = Label(root, "BestScore", 21);
			ui.scoreIconObj = ScoreIconPrefab;

			ui.gameStartPopup = B.UI("GameStartPopup", root);
			var menu = B.UI("Menu", ui.gameStartPopup.transform).transform;
			// Only the Menu object is listed in activeFalseOpenOtherUI; the score and resource bar
			// are not.
			ui.activeFalseOpenOtherUI = new System.Collections.Generic.List<GameObject> { menu.gameObject };
			Label(menu, "Title", 7);
			Wire(menu, ui, "CustomizeButton", "ChallengeButton", "SettingButton", "LeaderboardButton", "ResourceButton", "AdsButton", "LikeButton", "BuyNoAdsButton", "BuyStarButton");
			// The AdsButton just wired by Wire is also held as someIceButton; Find locates it
			// because Wire used that name.
			ui.someIceButton = menu.Find("AdsButton").gameObject;
			ui.challengeSlider = B.Slider(menu, "ChallengeSlider");
			ui.customizeSlider = B.Slider(menu, "CustomizeSlider");
			ui.bonusList = new System.Collections.Generic.List<GameObject>();
			// Five bonus states, each a child of Menu with its own BonusGameButton calling
			// OnBonusGame. While all are active, "tap BonusGameButton 3" reaches BonusX6.
			foreach (var name in new[] { "BonusGame1", "BonusX2", "BonusX4", "BonusX6", "BonusWait" })
			{
				var bonus = B.UI(name, menu);
				Wire(bonus.transform, ui, "BonusGameButton");
				ui.bonusList.Add(bonus);
			}
			// Only BonusGame1's label is localized. The multiplier labels get fixed text such as
			// "Ice X4", and BonusWait holds the countdown text.
			Label(menu.Find("BonusGame1"), "Label", 36);
			foreach (var x in new[] { "X2", "X4", "X6" }) B.Text(menu.Find("Bonus" + x), "Label", "Ice " + x);
			ui.remainText = B.Text(menu.Find("BonusWait"), "RemainText");

			ui.ingame = Hidden("Ingame", root);
			var ingame = ui.ingame.transform;
			// OnSuperGuideLine (a free super guide line) has no button: the line comes through the rewarded ad.
			Wire(ingame, ui, "PauseButton", "RequestSuperGuideLineButton");
			// The super guide line field holds the request button's own object.
			ui.superGuideLine = ingame.Find("RequestSuperGuideLineButton").gameObject;
			ui.superGuideLineList = new System.Collections.Generic.List<GameObject>();
			for (int i = 1; i <= 3; i++) ui.superGuideLineList.Add(B.Image(ingame, "SuperGuideLine" + i, "super_guide").gameObject);

			ui.pausedPopup = Hidden("PausedPopup", root);
			// The paused popup carries its own PausedPopup script; its buttons still call GameUI's
			// handlers.
			ui.pausedPopup.AddComponent<PausedPopup>();
			Label(ui.pausedPopup.transform, "Title", 26);
			Wire(ui.pausedPopup.transform, ui, "RestartButton", "MainMenuButton");

			ui.gameOverPopup = Hidden("GameOverPopup", root);
			Label(ui.gameOverPopup.transform, "Title", 23);
			// Both popups wire to GameUI's one OnMainMenu handler.
			Wire(ui.gameOverPopup.transform, ui, "ClickRetryButton", "MainMenuButton");
		});

		B.Screen<OkUI>("UI/OkUI", (ui, root) => OkCancel(ui, root, false));
		B.Screen<OkCancelUI>("UI/OkCancelUI", (ui, root) => OkCancel(ui, root, true));

		B.Screen<ShopUI>("UI/ShopUI", (ui, root) =>
		{
			Label(root, "Title", 8);
			Wire(root, ui, "SomeIceAdsButton", "BuyIceButton", "BuyRemoveAdsButton", "CloseUIButton");
		});

		B.Screen<SettingUI>("UI/SettingUI", (ui, root) =>
		{
			Label(root, "Title", 9);
			// Each toggle passes itself to its handler (an object argument set in the inspector).
			Toggle SelfToggle(string name, string method)
			{
				// Built with no target, so B.Toggle adds no listener; the next line adds the one
				// that passes the toggle itself.
				var t = B.Toggle(root, name, null, null);
				t.onValueChanged.AddPersistentListener(ui, method, t);
				return t;
			}
			ui.volumeToggle = SelfToggle("SoundToggle", "OnToggleSound");
			ui.vibrateToggle = SelfToggle("VibrateToggle", "OnToggleVibrate");
			ui.bgmToggle = SelfToggle("BGMToggle", "OnToggleBGM");
			Label(ui.volumeToggle.transform, "Label", 10);
			Label(ui.vibrateToggle.transform, "Label", 12);
			Label(ui.bgmToggle.transform, "Label", 11);
			// Built directly rather than through Wire, because the field needs the Button and its
			// handler is OnRemoveAds.
			ui.removeAdsButton = B.Button(root, "RemoveAdsButton", ui, "OnRemoveAds");
			Label(ui.removeAdsButton.transform, "Label", 13);
			Wire(root, ui, "CloseUIButton");
		});

		B.Screen<BestScoreUI>("UI/BestScoreUI", (ui, root) =>
		{
			Label(root, "Title", 21);
			B.New<ParticleSystem>("Effect", root);
		});

		B.Screen<OnemoreUI>("UI/OnemoreUI", (ui, root) =>
		{
			ui.image = B.Image(root, "Ball");
			ui.slider = B.Slider(root, "TimeSlider");
			Label(B.Button(root, "ViewAdsButton", ui, "OnViewAds").transform, "Label", 24);
			var close = B.Button(root, "CloseUIButton", ui, "OnCloseUI");
			// The Animator is placed on the close button, and the script holds it; stopSec is 2
			// seconds.
			ui.animator = close.gameObject.AddComponent<Animator>();
			ui.stopSec = 2f;
		});

		B.Screen<UnLockedBallUI>("UI/UnLockedBallUI", (ui, root) =>
		{
			Label(root, "Title", 33);
			ui.image = B.Image(root, "Ball");
			ui.conditionText = B.Text(root, "Condition");
			Wire(root, ui, "CloseUIButton");
		});

		B.Screen<VideoSodaConditionUI>("UI/VideoSodaConditionUI", (ui, root) =>
		{
			ui.slider = B.Slider(root, "Progress");
			ui.sliderText = B.Text(root, "ProgressText");
			Wire(root, ui, "WatchButton", "CloseUIButton");
		});

		B.Screen<MissionSodaConditionUI>("UI/MissionSodaConditionUI", (ui, root) =>
		{
			ui.ballImage = B.Image(root, "Ball");
			ui.conditionText = B.Text(root, "Condition");
			ui.slider = B.Slider(root, "Progress");
			ui.sliderText = B.Text(root, "ProgressText");
			Wire(root, ui, "CloseUIButton");
		});

		B.Screen<OpenThemeConditionUI>("UI/OpenThemeConditionUI", (ui, root) =>
		{
			Label(root, "Title", 35);
			ui.lackCountText = B.Text(root, "LackCount");
			Wire(root, ui, "RouletteButton", "ChallengeButton", "CloseUIButton");
		});

		// The wheel turns about its centre, pinned in place; the push at the world origin below it turns it forward.
		B.Screen<RouletteUI>("UI/RouletteUI", (ui, root) =>
		{
			Label(root, "Title", 17);
			// The wheel is a Rigidbody2D at local (0, 1) with mass 400, angular drag 1.5 and no
			// gravity. Only its position is frozen, so a push can turn it but not move it.
			ui.roulette = B.UI<Rigidbody2D>("Wheel", root);
			Place(ui.roulette, 0, 1);
			ui.roulette.mass = 400;
			ui.roulette.angularDrag = 1.5f;
			ui.roulette.gravityScale = 0;
			ui.roulette.constraints = RigidbodyConstraints2D.FreezePosition;
			// Eight slots, 45 degrees apart on radius 1.5, going clockwise from the top. Slot 0 is
			// at (0, 1.5), slot 2 at (1.5, 0), slot 4 at (0, -1.5).
			for (int i = 0; i < 8; i++)
			{
				var slot = B.UI<RouletteList>("Slot" + i, ui.roulette.transform);
				float a = i * 45 * Mathf.Deg2Rad;
				Place(slot, 1.5f * System.MathF.Sin(a), 1.5f * System.MathF.Cos(a));
				slot.valueText = B.Text(slot.transform, "Text");
				slot.fish = B.Image(slot.transform, "fish", "fish").gameObject;
				slot.ball = B.Image(slot.transform, "ball", "ball").gameObject;
			}
			// The pin sits at y 2.5, directly over slot 0 when the wheel is unturned (wheel at 1
			// plus radius 1.5). The pin's transform is also the script's target.
			ui.pinAnimator = B.UI<Animator>("Pin", root);
			Place(ui.pinAnimator, 0, 2.5f);
			ui.target = ui.pinAnimator.transform;
			ui.bgEffect = Hidden("BGEffect", root);
			ui.fishEffect = Hidden("FishEffect", root);
			ui.resultEffect = Hidden("ResultEffect", root);
			ui.free = B.Button(root, "FreeButton", ui, "OnFree").gameObject;
			Label(ui.free.transform, "Label", 18);
			ui.pay = B.Button(root, "PayButton", ui, "OnPay").gameObject;
			ui.payText = B.Text(ui.pay.transform, "Text");
			Wire(root, ui, "CloseUIButton");
		});

		BonusGameBall = Engine.RegisterPrefab("Prefab/BonusGameBall", () =>
		{
			// The thrown ball: tagged "BonusBall", radius 0.3, with a Rigidbody2D left at its
			// default gravity and an Image for its look.
			var ball = B.UI<BonusGameBall>("BonusGameBall", null);
			ball.tag = "BonusBall";
			ball.rigidbody = ball.gameObject.AddComponent<Rigidbody2D>();
			ball.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
			ball.image = ball.gameObject.AddComponent<Image>();
			ball.tThis = ball.transform;
			ball.turnValue = 10;
			return ball.gameObject;
		});

		// The field lies at x 100, clear of the play area's colliders. A drag of about 150 pixels or more
		// (force = drag * power, velocity = force / mass * fixed step) throws the ball from the basket up to the animal.
		B.Screen<BonusGameUI>("UI/BonusGameUI", (ui, root) =>
		{
			Label(root, "Title", 36);
			Wire(root, ui, "CloseUIButton");
			// With power 3, a 150-pixel drag gives force 450 under the formula above; maxPower 900
			// matches a 300-pixel drag.
			ui.hitSec = 0.3f;
			ui.power = 3;
			ui.maxPower = 900;
			ui.ballObj = BonusGameBall;
			var field = B.UI("Field", root).transform;
			field.localPosition = new Vector3(100, 0, 0);
			ui.startPos = B.UI("StartPos", field).transform;
			// This Basket is bare: it has only a net sprite and a hidden trajectory object, with
			// none of the play field's rims or goal trigger.
			ui.basket = B.UI<Basket>("Basket", field);
			ui.basketTrans = ui.basket.transform;
			ui.basket.net = B.New<SpriteRenderer>("Net", ui.basketTrans);
			ui.basket.netTrans = ui.basket.net.transform;
			ui.basket.trajectoryObj = Hidden("Trajectory", ui.basketTrans);
			ui.ballRoot = B.Image(field, "BallRoot").gameObject;
			// Start point, basket and ball root all sit at field (0, -3), so the ball begins in
			// the basket.
			foreach (var c in new Component[] { ui.startPos, ui.basket, ui.ballRoot.transform }) Place(c, 0, -3);
			ui.rope = (RectTransform)B.Image(field, "Rope").transform;
			Place(ui.rope, 0, 4);
			// The animal sits at (0, 2.5), 5.5 units above the basket. Its box collider is solid,
			// not a trigger, and its Animator starts disabled.
			var animal = B.Image(field, "Animal");
			Place(animal, 0, 2.5f);
			animal.gameObject.AddComponent<Animator>().enabled = false;
			animal.gameObject.AddComponent<BonusGameAnimal>();
			Box(animal, 1.5f, 1.5f);
			ui.bonusIce = animal.gameObject;
			// The ice root shares the animal's position and starts at one hundredth scale.
			ui.iceRoot = B.UI("IceRoot", field);
			ui.iceRoot.transform.localPosition = animal.transform.localPosition;
			ui.iceRoot.transform.localScale = Vector3.one * 0.01f;
			// Four trigger walls enclose the field: bottom at y -6.5, top at 7.5, sides at x ±3.8.
			// As triggers they do not stop the ball; they only report contact to BonusGameWall.
			foreach (var (name, x, y, w, h) in new[] { ("Bottom", 0f, -6.5f, 12f, 1f), ("Top", 0f, 7.5f, 12f, 1f), ("Left", -3.8f, 0f, 1f, 16f), ("Right", 3.8f, 0f, 1f, 16f) })
			{
				var wall = B.UI<BonusGameWall>("Wall" + name, field);
				Place(wall, x, y);
				Box(wall, w, h, true);
			}
		});

		B.Screen<ResultBonusGameUI>("UI/ResultBonusGameUI", (ui, root) =>
		{
			Label(root, "Title", 36);
			ui.iceText = B.Text(root, "IceText");
			ui.fishText = B.Text(root, "FishText");
			// Built directly because the script stores these buttons as GameObjects; they call
			// OnOnemore and OnCloseUI.
			ui.onemoreButton = B.Button(root, "OnemoreButton", ui, "OnOnemore").gameObject;
			ui.endButton = B.Button(root, "CloseUIButton", ui, "OnCloseUI").gameObject;
			ui.mainEffect = B.New<ParticleSystem>("MainEffect", root);
			ui.effect = B.New<ParticleSystem>("Effect", root);
			ui.effect1 = B.New<ParticleSystem>("Effect1", root);
		});
	}
}
