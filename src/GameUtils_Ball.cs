/*
 * Loads a ball type's sprite from Resources under Image/Ball, using the sprite name in its
 * customize-ball table row.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUtils_Ball {
	public static Sprite GetBallSprite(CustomizeBallType _Type) {
		cCustomize_Ball customizeBall = MonoSingleton<DataTableManager>.instance.Customize_Ball.Find(o => o.CustomizeBallType == _Type);

		Sprite image = GameUtils_Resource.Load<Sprite>("Image/Ball/" + customizeBall.BallSpriteName);
		return image;
	}
}
