/*
 * Runs a prize wheel. Start fills the wheel's slots from the roulette table, then OnFree or OnPay
 * start the Spin coroutine. Spin pushes the physics wheel, waits for it to settle and pays out
 * whichever slot lies nearest the target marker. The spining flag is set for the whole spin and
 * blocks closing the screen or starting another spin. The first spin is free while
 * GameData.bonusInfo.initRoulette is true, and later spins cost 50 ice. A ball prize when no
 * roulette ball is left to give refills the wheel with group-3 entries and offers another spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RouletteUI : HSNotification
{
	public GameObject free, pay;
	public Transform target;
	public Text payText;
	public Rigidbody2D roulette;
	public GameObject bgEffect;
	public GameObject fishEffect;
	public GameObject resultEffect;
	public List<RouletteList> list = new List<RouletteList>();
	public Animator pinAnimator;

	IEnumerator spinCoroutine;
	bool spining;

	void Start()
	{
		// Collects the slots, including inactive ones, into list. ShuffleList then writes rewards
		// into these slots by index.
		GetComponentsInChildren<RouletteList>(true, list);
		ShuffleList(false);
		SetButton();
	}

	void SetButton()
	{
		if (GameData.bonusInfo.initRoulette)
		{
			free.SetActive(true);
			pay.SetActive(false);
		}
		else
		{
			free.SetActive(false);
			pay.SetActive(true);
			payText.text = GameConst.roulettePay + " SPIN";
		}
	}

	void ShuffleList(bool _ForcedAllFish)
	{
		List<cRoulette> roulettList = new List<cRoulette>();
		
		if (_ForcedAllFish)
		{
			roulettList = DataTableManager.instance.Roulette.FindAll(o => o.RouletteType == RouletteType.RT_3);
		}
		else
		{
			// Picks a reward group at random. Random.Range with ints leaves out the upper bound,
			// so with 24 table rows count is 4 and the group is 1, 2 or 3.
			int count = DataTableManager.instance.Roulette.Count / 8 + 1;
			int index = Random.Range(1, count);
			roulettList = DataTableManager.instance.Roulette.FindAll(o => o.RouletteType == (RouletteType)index);
		}

		GameUtils_Common.Shuffle<cRoulette>(roulettList);

		// Each row fills one slot in order, so list needs at least as many slots as there are rows
		// in the chosen group.
		for (int i = 0; i < roulettList.Count; ++i)
		{
			list[i].SetInfo(roulettList[i].RouletteRewardType, roulettList[i].Num);
		}
	}

	public void OnCloseUI()
	{
		if (spining)
		{
			return;
		}

		MonoSingleton<UIManager>.instance.Remove<RouletteUI>();
	}

	public void OnPay()
	{
		if (spining)
		{
			return;
		}

		// Spins only when the wallet reports that the 50 ice were taken.
		Routine_Wallet.UseResource(ResourceType.RT_Ice, GameConst.roulettePay, (_Success) =>
		{
			if (_Success)
			{
				GameUtils_Common.StartCoroutine(true, this, Spin(), ref spinCoroutine);
			}
		});
	}

	public void OnFree()
	{
		if (spining)
		{
			return;
		}

		// Cleared before spinning so that the button refresh at the end of Spin shows the paid
		// button.
		GameData.bonusInfo.initRoulette = false;
		GameUtils_Common.StartCoroutine(true, this, Spin(), ref spinCoroutine);
	}

	IEnumerator Spin()
	{
		fishEffect.SetActive(false);
		resultEffect.SetActive(false);

		pinAnimator.enabled = true;
		Debug.Log(GameUtils_Common.GetLog(111, pinAnimator.GetBool("start")));
		pinAnimator.SetBool("start", false);
		Debug.Log(GameUtils_Common.GetLog(222, pinAnimator.GetBool("start")));
		spining = true;

		float spinForce = Random.Range(70000, 100000);
		roulette.AddForceAtPosition(new Vector2(spinForce, 0f), Vector2.zero);

		Transform rouletteTrans = roulette.transform;
		float z = rouletteTrans.localEulerAngles.z;

		// Gives the wheel time to gain speed. Checked at once, angularVelocity could still be
		// under the threshold and end the spin straight away.
		yield return new WaitForSeconds(0.5f);

		while (true)
		{
			// Angular velocity is in degrees per second, so at 2 or below the wheel counts as
			// stopped.
			if (roulette.angularVelocity <= 2f)
			{
				break;
			}
			yield return new WaitForSeconds(GameConst.waitForSecond);
		}

		float distance = float.MaxValue;
		RouletteRewardType rewardType = RouletteRewardType.RRT_None;
		long value = 0;
		// The slot whose position is closest to the target marker wins.
		for (int i = 0; i < list.Count; ++i)
		{
			float dis = Vector2.Distance(list[i].transform.position, target.position);
			if (distance > dis)
			{
				distance = dis;
				rewardType = list[i].type;
				value = list[i].value;
			}
		}

		if (rewardType == RouletteRewardType.RRT_Ball)
		{
			List<cCustomize_Ball> ballList = DataTableManager.instance.Customize_Ball.FindAll(o => o.CumstomizeConditionType == CumstomizeConditionType.CCT_Roulette);
			bool shuffle = true;
			for (int i = 0; i < ballList.Count; ++i)
			{
				if (ballList[i].CumstomizeConditionType != CumstomizeConditionType.CCT_Roulette)
				{
					continue;
				}

				GameData.CustomizeBallInfo find = GameData.customizeInfo.customizeBallInfoList.Find(o => o.customizeBallType == ballList[i].CustomizeBallType && o.have == false);

				if (find != null)
				{
					shuffle = false;
					break;
				}
			}
			

			// True when every roulette ball is already owned. The wheel is refilled with group-3
			// entries and, once the player confirms, spins again without a charge.
			if (shuffle)
			{
				ShuffleList(true);
				
				string desc = MamaString.Get(MamaStringType.ALL_FISH);
				MonoSingleton<UIManager>.instance.Add<OkUI>().Set(desc,
				() =>
				{
					GameUtils_Common.StartCoroutine(true, this, Spin(), ref spinCoroutine);
				});
			}
			else
			{
				// Takes the first unowned ball whose table row has the roulette condition. One
				// exists because shuffle stayed false.
				GameData.CustomizeBallInfo info = GameData.customizeInfo.customizeBallInfoList.Find
				(
					x => DataTableManager.instance.Customize_Ball.Find(o => o.CustomizeBallType == x.customizeBallType).CumstomizeConditionType == CumstomizeConditionType.CCT_Roulette && x.have == false
				);

				cCustomize_Ball newBall = DataTableManager.instance.Customize_Ball.Find(o => o.CustomizeBallType == info.customizeBallType);

				MonoSingleton<CustomizeManager>.instance.SetCondition(newBall.CustomizeBallType, newBall.ConditionNum);
				MonoSingleton<UIManager>.instance.Add<UnLockedBallUI>().SetInfo(newBall);
			}
		}
		else
		{
			fishEffect.SetActive(true);
			Routine_Wallet.AddFish(true, value);
		}

		bgEffect.SetActive(true);

		pinAnimator.SetBool("start", true);
		Debug.Log(GameUtils_Common.GetLog(333, pinAnimator.GetBool("start")));

		resultEffect.SetActive(true);

		yield return new WaitForSeconds(0.3f);
		
		bgEffect.SetActive(false);
		spining = false;
		// Refreshes the buttons, since OnFree may have cleared initRoulette.
		SetButton();
	}
}
