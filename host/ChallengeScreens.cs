// The challenge and customize screens (UI/Challenge/..., UI/Customize/...) and the challenge barrier prefabs.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Prefabs
{
	/// <summary>
	/// The challenge types in the order both challenge screens build their rows.
	/// ChallengeIngameUI's panels are later read by position, so uiList[0] is Normal, [1] TimeOut,
	/// [2] NoGuideLine, [3] Boundce and [4] Score. Reordering this array would put the lives, timer
	/// and counters into the wrong panels.
	/// </summary>
	static readonly ChallengeGameType[] challengeTypes = { ChallengeGameType.CGT_Normal, ChallengeGameType.CGT_TimeOut, ChallengeGameType.CGT_NoGuideLine, ChallengeGameType.CGT_Boundce, ChallengeGameType.CGT_Score };

	/// <summary>
	/// The in-game challenge screen reads BasketPrefab and ScoreIconPrefab, which RegisterGameplay
	/// sets. Register calls RegisterGameplay before this method.
	/// </summary>
	static partial void RegisterChallengeAndCustomize()
	{
		// One ChallengeList row per type under "Scroll", each named after its enum value (such as
		// "CGT_TimeOut"), with its own ClickButton calling that row's OnClick. With all rows
		// active and interactable, "tap ClickButton 1" reaches the TimeOut row, because children
		// are searched in this order.
		B.Screen<ChallengeUI>("UI/Challenge/ChallengeUI", (ui, root) =>
		{
			Wire(root, ui, "CloseUIButton");
			ui.scrollRect = (RectTransform)B.UI("Scroll", root).transform;
			foreach (var t in challengeTypes)
			{
				var l = B.UI<ChallengeList>(t.ToString(), ui.scrollRect);
				l.type = t;
				l.iconImage = B.Image(l.transform, "Icon");
				l.typeText = B.Text(l.transform, "Type");
				l.conditionText = B.Text(l.transform, "Condition");
				// Every row is built with all three of its states at once: the lock icon, the
				// "Coming soon" note, and the Open group holding the progress slider and its text.
				l.lockObj = B.Image(l.transform, "Lock", "lock").gameObject;
				l.notOpen = B.Text(l.transform, "NotOpen", "Coming soon").gameObject;
				l.open = B.UI("Open", l.transform);
				l.slider = B.Slider(l.open.transform, "Progress");
				l.sliderText = B.Text(l.open.transform, "ProgressText");
				B.Button(l.transform, "ClickButton", l, "OnClick");
			}
		});

		// One prefab per barrier type, named with the three-letter "BT_" cut off. For example,
		// BT_Circle2 gives path "Prefab/Challenge/BarrierCircle2" and object "barrierCircle2". The
		// list is built once, and every ChallengeIngameUI built below is handed that same list.
		var barriers = new[] { BarrierType.BT_HorizontalLine, BarrierType.BT_VerticalLine, BarrierType.BT_LineRotation, BarrierType.BT_Circle, BarrierType.BT_Circle2 }.Select(t => new ChallengeIngameUI.BarrrierInfo
		{
			type = t,
			barrierObj = Engine.RegisterPrefab("Prefab/Challenge/Barrier" + t.ToString().Substring(3), () => NewBarrier(t, "barrier" + t.ToString().Substring(3)).gameObject)
		}).ToList();

		B.Screen<ChallengeIngameUI>("UI/Challenge/ChallengeIngameUI", (ui, root) =>
		{
			Wire(root, ui, "CloseUIButton");
			ui.basketObj = BasketPrefab;
			ui.scoreIconObj = ScoreIconPrefab;
			ui.barrierInfoList = barriers;
			ui.titleText = B.Text(root, "Title");
			foreach (var t in challengeTypes)
				ui.uiList.Add(new ChallengeIngameUI.ChallengeUIInfo { type = t, ui = B.UI(t.ToString().Substring(4), root) });
			// The three life icons go in the Normal panel. The other panels each get the one
			// element read by its index, as listed in challengeTypes.
			var normal = ui.uiList[0].ui.transform;
			for (int i = 0; i < 3; i++) ui.lifeList.Add(B.Image(normal, "Life", "life").gameObject);
			ui.remainTimeText = B.Text(ui.uiList[1].ui.transform, "RemainTime");
			B.Text(ui.uiList[2].ui.transform, "NoGuideLine", "No guide line");
			ui.boundCountText = B.Text(ui.uiList[3].ui.transform, "BounceCount");
			ui.scoreText = B.Text(ui.uiList[4].ui.transform, "Score");
		});

		B.Screen<PlayChallengeUI>("UI/Challenge/PlayChallengeUI", (ui, root) =>
		{
			// Wire drops "Button" from each name and prefixes "On", so these call OnCloseUI and
			// OnPlay.
			Wire(root, ui, "CloseUIButton", "PlayButton");
			ui.titleText = B.Text(root, "Title");
			ui.clearConditionText = B.Text(root, "ClearCondition");
			ui.ballImage = B.Image(root, "Ball");
			ui.etc = B.Text(root, "Etc", "Clear the condition to get fish").gameObject;
		});

		B.Screen<PauseChallengeUI>("UI/Challenge/PauseChallengeUI", (ui, root) =>
		{
			// Restart and give-up call OnRestart and OnGiveUp, the same handler names the
			// game-over screen below uses on its own script.
			Wire(root, ui, "CloseUIButton", "RestartButton", "GiveUpButton");
			B.Text(root, "Title", "Paused");
			ui.ballImage = B.Image(root, "Ball");
			ui.notNormalChallenge = B.Text(root, "Etc", "Give up and lose the reward?").gameObject;
		});

		B.Screen<OverChallengeUI>("UI/Challenge/OverChallengeUI", (ui, root) =>
		{
			Wire(root, ui, "CloseUIButton", "RestartButton", "GiveUpButton");
			ui.titleText = B.Text(root, "Title");
			ui.normal = B.UI("Normal", root);
			ui.ballImage = B.Image(ui.normal.transform, "Ball");
			ui.etc = B.Text(root, "Etc", "Try again for the fish").gameObject;
		});

		B.Screen<CompletedChallengeUI>("UI/Challenge/CompletedChallengeUI", (ui, root) =>
		{
			Wire(root, ui, "CloseUIButton");
			ui.getFishCountText = B.Text(root, "GetFishCount");
			ui.normalChallenge = B.UI("Normal", root);
			ui.ballImage = B.Image(ui.normalChallenge.transform, "Ball");
			// EquipButton sits inside the Normal group. When that group is inactive, the button is
			// hidden too, and Tap, which skips inactive objects, cannot find it.
			Wire(ui.normalChallenge.transform, ui, "EquipButton");
			ui.etcChallange = B.Text(root, "Etc", "Challenge cleared").gameObject;
			B.New<ParticleSystem>("Effect", root);
		});

		// Two scrolls, ball first (false before true), so scrollRectList[0] is the ball list and
		// [1] the background list. Background content gets the Normal and Fish groups; ball
		// content gets Normal, Video, Mission, Challenge and Roulette.
		B.Screen<CustomizeUI>("UI/Customize/CustomizeUI", (ui, root) =>
		{
			Wire(root, ui, "CloseUIButton", "TokenButton", "AdsButton");
			foreach (var bg in new[] { false, true })
			{
				var scroll = (RectTransform)B.UI(bg ? "BGScroll" : "BallScroll", ui.transform).transform;
				ui.scrollRectList.Add(scroll);
				var content = B.UI<ScrollViewContent>("Content", scroll);
				content.isBG = bg;
				content.isBall = !bg;
				var types = bg ? new[] { CumstomizeConditionType.CCT_Normal, CumstomizeConditionType.CCT_Fish }
					: new[] { CumstomizeConditionType.CCT_Normal, CumstomizeConditionType.CCT_Video, CumstomizeConditionType.CCT_Mission, CumstomizeConditionType.CCT_Challenge, CumstomizeConditionType.CCT_Roulette };
				foreach (var t in types)
				{
					// Each group is named without the four-letter "CCT_" prefix, such as "Video".
					var go = B.UI(t.ToString().Substring(4), content.transform);
					var title = B.Text(go.transform, "Title");
					var grid = B.UI<GridLayoutGroup>("Grid", go.transform);
					// Backgrounds are laid out one per grid row and balls four per row; both
					// groups use an interval of 80.
					grid.constraintCount = bg ? 1 : 4;
					if (bg) { var g = go.AddComponent<BGGroup>(); g.conditionType = t; g.grid = grid; g.titleText = title; g.interval = 80; }
					else { var g = go.AddComponent<BallGroup>(); g.conditionType = t; g.grid = grid; g.titleText = title; g.interval = 80; }
				}
			}
		});

		// The list items differ only in size (160 for a ball, 300 for a background) and in the
		// background's ThemeName text.
		B.Prefab("UI/Customize/CustomizeBallList", () => ListItem(B.UI<BallList>("CustomizeBallList", null), 160));
		B.Prefab("UI/Customize/CustomizeBGList", () =>
		{
			var l = B.UI<BGList>("CustomizeBGList", null);
			l.temeNameText = B.Text(l.transform, "ThemeName");
			return ListItem(l, 300);
		});
	}

	/// <summary>The parts BallList and BGList share (same field names on both).</summary>
	static GameObject ListItem(dynamic l, float size)
	{
		// Taking l as dynamic lets one body fill BallList and BGList, which share these field
		// names. A field missing on either type fails only at run time, when that prefab is built.
		Transform p = l.transform;
		l.size = size;
		l.image = B.Image(p, "Image");
		l.equip = B.Text(p, "Equip", "Equipped").gameObject;
		l.lockIcon = B.Image(p, "Lock", "lock").gameObject;
		l.ice = B.Image(p, "Ice", "ice").gameObject;
		l.iceText = B.Text(l.ice.transform, "IceText");
		l.fish = B.Image(p, "Fish", "fish").gameObject;
		l.fishText = B.Text(l.fish.transform, "FishText");
		l.video = B.Image(p, "Video", "video").gameObject;
		// Only the video badge starts inactive; the lock, ice, fish and roulette badges stay
		// active until a script changes them.
		l.video.SetActive(false);
		l.roulette = B.Image(p, "Roulette", "roulette").gameObject;
		l.slider = B.Slider(p, "Progress");
		l.sliderText = B.Text(p, "ProgressText");
		// Casting to Object makes this call bind statically to B.Button's Object parameter instead
		// of going through the dynamic binder.
		B.Button(p, "ClickButton", (Object)l, "OnClick");
		return l.gameObject;
	}
}
