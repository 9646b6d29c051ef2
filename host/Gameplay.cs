// The play field's prefabs: the basket, the floating score label, the pickups (ice and fish) and the icons that fly
// to the wallet, as their prefab files would hold them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
	public static GameObject BasketPrefab { get; private set; }
	public static GameObject ScoreIconPrefab { get; private set; }
	public static GameObject IceIcon { get; private set; }
	public static GameObject FishIcon { get; private set; }

	/// <summary>A world object under parent at local (x, y) with a sprite.</summary>
	static SpriteRenderer Sprite(string name, Transform parent, float x = 0, float y = 0)
	{
		var s = B.New<SpriteRenderer>(name, parent);
		s.transform.localPosition = new Vector3(x, y, 0);
		return s;
	}

	static T Circle<T>(string name, Transform parent, float x, float y, float radius, bool trigger) where T : Component
	{
		var c = B.New<CircleCollider2D>(name, parent);
		c.transform.localPosition = new Vector3(x, y, 0);
		c.radius = radius;
		c.isTrigger = trigger;
		return typeof(T) == typeof(CircleCollider2D) ? c as T : c.gameObject.AddComponent<T>();
	}

	/// <summary>A pickup: the script, its animator and a trigger the ball flies through.</summary>
	static GameObject Pickup<T>(string name) where T : Component
	{
		var p = B.New<T>(name);
		p.gameObject.AddComponent<Animator>();
		p.gameObject.AddComponent<SpriteRenderer>();
		p.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		p.GetComponent<CircleCollider2D>().radius = 0.4f;
		return p.gameObject;
	}

	/// <summary>A barrier of that type: a line 1.6 long (the vertical one 0.6, so that a shot clears it), or for the circles an arm turning about its end.</summary>
	public static Barrier NewBarrier(BarrierType type, string name, Transform parent = null)
	{
		var b = B.New<Barrier>(name, parent);
		b.gameObject.AddComponent<SpriteRenderer>();
		var c = b.gameObject.AddComponent<BoxCollider2D>();
		bool line = type == BarrierType.BT_HorizontalLine || type == BarrierType.BT_LineRotation;
		c.size = type == BarrierType.BT_VerticalLine ? new Vector2(0.2f, 0.6f) : line ? new Vector2(1.6f, 0.2f) : new Vector2(0.8f, 0.2f);
		if (!line && type != BarrierType.BT_VerticalLine) c.offset = new Vector2(0.6f, 0);
		return b;
	}

	static partial void RegisterGameplay()
	{
		var basketTrajectory = B.Prefab("Prefab/BasketTrajectory", () => Sprite("BasketTrajectory", null).gameObject);

		// The ball rests at the basket's centre, clear of the rims; the goal trigger catches it falling in from above.
		BasketPrefab = Engine.RegisterPrefab("Prefab/Basket", () =>
		{
			var basket = B.New<Basket>("basket");
			var t = basket.transform;
			basket.back = Sprite("back", t);
			var body = B.New<Animator>("body", t).transform;
			body.GetComponent<Animator>().enabled = false;
			basket.front = Sprite("front", body);
			basket.net = Sprite("net", body, 0, -0.2f);
			basket.netTrans = basket.net.transform;
			basket.net.gameObject.AddComponent<Animator>().enabled = false;
			basket.net.gameObject.AddComponent<NetTrigger>().waveSec = 0.3f;
			var net = basket.net.gameObject.AddComponent<BoxCollider2D>();
			net.size = new Vector2(0.6f, 0.1f);
			net.offset = new Vector2(0, -0.3f);
			basket.happy = Sprite("happy", body).gameObject;
			basket.angry = Sprite("angry", body).gameObject;
			basket.small = Sprite("small", body).gameObject;
			basket.big = Sprite("big", body).gameObject;
			basket.trajectoryObj = basketTrajectory;
			foreach (var x in new[] { -0.5f, 0.5f })
			{
				var rim = Circle<BasketTrigger>(x < 0 ? "rimLeft" : "rimRight", body, x, 0.15f, 0.06f, false);
				rim.gameObject.AddComponent<ChallengeCollisionBumped>();
				rim.gameObject.AddComponent<ColliderSound>().soundType = SoundType.ST_Bump;
			}
			// The goal trigger lies on col_etc, so the guide line's ball (col_ball_trajectory) passes through it.
			var goal = B.New<BasketGoalTrgger2>("goal", body);
			goal.basket = basket;
			goal.gameObject.layer = LayerMask.NameToLayer("col_etc");
			var box = goal.gameObject.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.6f, 0.3f);
			box.isTrigger = true;
			return basket.gameObject;
		});

		ScoreIconPrefab = Engine.RegisterPrefab("Prefab/ScoreIcon", () =>
		{
			var icon = B.UI<ScoreIcon>("ScoreIcon", null);
			icon.text = B.Text(icon.transform, "Text");
			icon.tTrans = icon.transform;
			return icon.gameObject;
		});

		foreach (var name in new[] { "Ice1", "Ice2", "Ice4", "Ice6" }) B.Prefab("Prefab/Ice/" + name, () => Pickup<Ice>(name));
		B.Prefab("Prefab/Challenge/Fish", () => Pickup<Fish>("Fish"));
		IceIcon = B.Prefab("Prefab/IceIcon", () => B.Image(null, "IceIcon", "item_ice1").gameObject);
		FishIcon = B.Prefab("Prefab/FishIcon", () => B.Image(null, "FishIcon", "fish").gameObject);
	}
}
