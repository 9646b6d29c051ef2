// The prefabs the scripts load by Resources path or hold in their fields, built in code (see Build.cs).
public static partial class Prefabs
{
	public static void Register()
	{
		RegisterGameplay();
		RegisterScreens();
		RegisterChallengeAndCustomize();
	}

	static partial void RegisterGameplay();
	static partial void RegisterScreens();
	static partial void RegisterChallengeAndCustomize();
}
