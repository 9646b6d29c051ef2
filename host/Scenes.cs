// The scenes, built in code as their scene files would hold them: the objects and the inspector values the scripts read.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>The mass that lets a full drag (force 150, times deltaTime * 60) throw the ball 4.5 units up and across.</summary>
	public const float BallMass = 0.2f;
	public const float DeltaTime = 0.02f;

	public static void Register()
	{
		Engine.RegisterScene("Logo", Logo);
		Engine.RegisterScene("Scenes/Basketball", Basketball);
		Engine.RegisterScene("Main", MainScreen);
		Engine.RegisterScene("GoogleSDKSample", SampleScreen);
		// The project's layer collision matrix: the guide line's ball passes through what the super guide line moves off col_etc.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("col_ball_trajectory"), LayerMask.NameToLayer("col_etc"));
	}

	static void Logo()
	{
		Ads();
		var canvas = B.Go("Canvas", null, typeof(RectTransform)).transform;
		var blind = B.UI<LogoBlindUI>("LogoBlindUI", canvas);
		blind.obj = B.Image(blind.transform, "Blind").gameObject;
		blind.obj.SetActive(false);
		blind.loading = B.Image(blind.obj.transform, "Loading").transform;
		blind.speed = 5;
		var logo = B.UI<Logo>("Logo", canvas);
		B.Image(logo.transform, "LogoImage", "logo");
		logo.waitSec = 1f;
		logo.logoBlindUI = blind;
	}

	/// <summary>AdsManager with one ad unit per ad type.</summary>
	static void Ads()
	{
		var ads = B.New<AdsManager>("AdsManager");
		foreach (AdsManager.AdsType type in System.Enum.GetValues(typeof(AdsManager.AdsType)))
			ads.adsInfoList.Add(new AdsManager.AdsInfo { type = type, andID = "ca-app-pub-test/" + type, iosID = "ca-app-pub-test/" + type });
	}

	static void Services()
	{
		B.New<GPGSManager>("GPGSManager");
		var billing = B.New<BillingManager>("BillingManager");
		billing.productInfoList.Add(new BillingManager.ProductInfo { type = BillingManager.ProductNameType.RemoveAds, key = "remove_ads" });
		billing.productInfoList.Add(new BillingManager.ProductInfo { type = BillingManager.ProductNameType.Ice1000, key = "ice_1000" });
	}

	static void Basketball()
	{
		B.New<DataManager>("DataManager");
		B.New<BonusManager>("BonusManager");
		B.New<SoundManager>("SoundManager").listener = B.New<AudioListener>("AudioListener");
		Services();
		var game = B.New<GameManager>("GameManager");
		game.deltaTime = DeltaTime;
		game.iceObj = Prefabs.IceIcon;
		game.fishObj = Prefabs.FishIcon;

		// The camera follows the ball; the walls and the trigger below the view move with it.
		var camera = B.New<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.orthographic = true;
		camera.orthographicSize = 5;
		camera.transform.position = new Vector3(0, 0, -10);
		camera.gameObject.AddComponent<CameraManager>();
		var end = B.New<EndCollider>("EndCollider", camera.transform);
		end.transform.localPosition = new Vector3(0, -6.5f, 10);
		end.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
		end.GetComponent<BoxCollider2D>().isTrigger = true;
		game.endCollider = end.transform;
		foreach (var right in new[] { false, true })
		{
			var wall = B.New<CollisionBumped>(right ? "WallRight" : "WallLeft", camera.transform);
			wall.transform.localPosition = new Vector3(right ? 3.3f : -3.3f, 0, 10);
			wall.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 30);
			wall.isRight = right;
			wall.showEffect = true;
		}

		var baskets = B.New<BasketManager>("BasketManager");
		baskets.basket0 = Object.Instantiate(Prefabs.BasketPrefab, baskets.transform).GetComponent<Basket>();
		baskets.basket1 = Object.Instantiate(Prefabs.BasketPrefab, baskets.transform).GetComponent<Basket>();
		baskets.basket0.name = "basket0";
		baskets.basket1.name = "basket1";
		baskets.challengeRoot = B.Go("ChallengeRoot", baskets.transform);

		var barriers = B.New<BarrierManager>("BarrierManager");
		barriers.horizontal = Prefabs.NewBarrier(BarrierType.BT_HorizontalLine, "Horizontal", barriers.transform);
		barriers.vertical = Prefabs.NewBarrier(BarrierType.BT_VerticalLine, "Vertical", barriers.transform);
		barriers.lineRotation = Prefabs.NewBarrier(BarrierType.BT_LineRotation, "LineRotation", barriers.transform);
		barriers.circleRotation = Prefabs.NewBarrier(BarrierType.BT_Circle, "Circle", barriers.transform);
		barriers.circle2Rotation = Prefabs.NewBarrier(BarrierType.BT_Circle2, "Circle2", barriers.transform);
		barriers.challengeRoot = B.Go("ChallengeRoot", barriers.transform);

		var bg = B.New<BGManager>("BGManager");
		bg.bg = B.New<SpriteRenderer>("BG", camera.transform);
		bg.bgObjectRoot = B.Go("BGObjectRoot", bg.transform);
		game.bgSprite = bg.bg;

		var ball = B.New<Ball>("Ball");
		ball.tag = "Ball";
		ball.rotate = new Vector3(0, 0, -5);
		var body = ball.gameObject.AddComponent<Rigidbody2D>();
		body.mass = BallMass;
		ball.gameObject.AddComponent<CircleCollider2D>().radius = 0.25f;
		ball.sprite = ball.gameObject.AddComponent<SpriteRenderer>();
		ball.basicEffect = B.New<ParticleSystem>("BasicEffect", ball.transform).gameObject;
		GameObject Perfect(string name)
		{
			var effect = B.Go(name, ball.transform);
			B.New<ParticleSystem>("Particle1", effect.transform);
			B.New<ParticleSystem>("Particle2", effect.transform);
			return effect;
		}
		ball.perfectEffect = Perfect("PerfectEffect");
		ball.perfectEffect2 = Perfect("PerfectEffect2");
		game.ball = ball;

		// The guide predicts with the ball's own body, which CalculatePath puts on the layer col_ball_trajectory meanwhile.
		var trajectory = B.New<Trajectory>("Trajectory");
		trajectory.rigidbody2D = body;
		for (int i = 0; i < 7; i++) B.New<SpriteRenderer>("Dot" + i, trajectory.transform);
		game.m_trajectory = trajectory.gameObject;

		B.New<EventSystem>("EventSystem").gameObject.AddComponent<UIEventSystem>();
		B.New<UIManager>("UIManager");
	}

	/// <summary>A test screen: its texts and a button for each of the script's public handlers.</summary>
	static T TestScreen<T>() where T : MonoBehaviour
	{
		// The sign-in reaches DataManager, which clears GameManager: one is kept here, disabled, as the game's play needs its scene.
		B.New<GameManager>("GameManager").enabled = false;
		var canvas = B.Go("Canvas", null, typeof(RectTransform), typeof(Canvas));
		var screen = canvas.AddComponent<T>();
		foreach (var m in typeof(T).GetMethods().Where(m => m.DeclaringType == typeof(T) && m.Name.StartsWith("On") && m.GetParameters().Length == 0))
			B.Button(canvas.transform, m.Name.Substring(2) + "Button", screen, m.Name);
		return screen;
	}

	static void MainScreen()
	{
		Ads();
		Services();
		var main = TestScreen<Main>();
		B.Text(main.transform, "Log");
	}

	static void SampleScreen()
	{
		Services();
		var sample = TestScreen<GoogleSDKSample>();
		sample.text0 = B.Text(sample.transform, "Text0");
		sample.text1 = B.Text(sample.transform, "Text1");
		sample.text2 = B.Text(sample.transform, "Text2");
		sample.inappProductID = "remove_ads";
	}
}
