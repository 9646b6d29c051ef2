/*
 * Loads game data tables from CSV text assets under DataTable/ and caches each one as a typed list
 * on first access. Each public property checks its backing field and calls its Load method when
 * the field is null. That method passes the table name to TableLoader, which builds one row object
 * per data line by reflection through the row type's List<string> constructor. Exceptions raised
 * while loading are logged by the property, which then returns null. Rows whose constructor fails
 * are logged and skipped inside TableLoader instead, so a table can load with fewer rows than its
 * file has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class DataTableManager : MonoSingleton<DataTableManager>
{
	/// <summary>
	/// Each backing field stays null until its property is first read; once a load completes it
	/// holds the list, even an empty one, and the table is not loaded again.
	/// </summary>
	protected List<cEffect> _Effect;

	protected List<cScoreChallenge> _ScoreChallenge;

	protected List<cBounceChallenge> _BounceChallenge;

	protected List<cNoGuideLineChallenge> _NoGuideLineChallenge;

	protected List<cBonusSound> _BonusSound;

	protected List<cPerfectSound> _PerfectSound;

	protected List<cMamaString> _MamaString;

	protected List<cNormalChallenge> _NormalChallenge;

	protected List<cMissionDisplay> _MissionDisplay;

	protected List<cTimeOutChallenge> _TimeOutChallenge;

	protected List<cChallengeUI> _ChallengeUI;

	protected List<cRoulette> _Roulette;

	protected List<cBonusGame> _BonusGame;

	protected List<cAds> _Ads;

	protected List<cBilling> _Billing;

	protected List<cCustomize_BG> _Customize_BG;

	protected List<cCustomize> _Customize;

	protected List<cCustomize_Ball> _Customize_Ball;

	protected List<cGuideLine> _GuideLine;

	protected List<cSound> _Sound;

	protected List<cChallengeGame> _ChallengeGame;


	protected List<cStage_Ice> _Stage_Ice;

	protected List<cBonus> _Bonus;

	protected List<cBasket> _Basket;

	protected List<cBarrierPos> _BarrierPos;

	protected List<cStage> _Stage;

	

	public List<cEffect> Effect
	{
		// If TableLoader throws, for example when textAsset is null, the assignment in
		// LoadEffectData never runs. The field then stays null, this getter returns null, and the
		// next access tries the load again and logs again; every property below behaves the same
		// way.
		get { try {if (_Effect == null) LoadEffectData (); return _Effect;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadEffectData()
	{
		_Effect = TableLoader <cEffect>("Effect");
	}

	public List<cScoreChallenge> ScoreChallenge
	{
		get { try {if (_ScoreChallenge == null) LoadScoreChallengeData (); return _ScoreChallenge;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadScoreChallengeData()
	{
		_ScoreChallenge = TableLoader <cScoreChallenge>("ScoreChallenge");
	}

	public List<cBounceChallenge> BounceChallenge
	{
		get { try {if (_BounceChallenge == null) LoadBounceChallengeData (); return _BounceChallenge;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadBounceChallengeData()
	{
		_BounceChallenge = TableLoader <cBounceChallenge>("BounceChallenge");
	}

	public List<cNoGuideLineChallenge> NoGuideLineChallenge
	{
		get { try {if (_NoGuideLineChallenge == null) LoadNoGuideLineChallengeData (); return _NoGuideLineChallenge;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadNoGuideLineChallengeData()
	{
		_NoGuideLineChallenge = TableLoader <cNoGuideLineChallenge>("NoGuideLineChallenge");
	}

	public List<cBonusSound> BonusSound
	{
		get { try {if (_BonusSound == null) LoadBonusSoundData (); return _BonusSound;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadBonusSoundData()
	{
		_BonusSound = TableLoader <cBonusSound>("BonusSound");
	}

	public List<cPerfectSound> PerfectSound
	{
		get { try {if (_PerfectSound == null) LoadPerfectSoundData (); return _PerfectSound;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadPerfectSoundData()
	{
		_PerfectSound = TableLoader <cPerfectSound>("PerfectSound");
	}

	public List<cMamaString> MamaString
	{
		// Rows are built by cMamaString, whose first cell must parse as an int; a row with a bad
		// index is logged and dropped by TableLoader rather than making this property return null.
		get { try {if (_MamaString == null) LoadMamaStringData (); return _MamaString;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadMamaStringData()
	{
		_MamaString = TableLoader <cMamaString>("MamaString");
	}

	public List<cNormalChallenge> NormalChallenge
	{
		get { try {if (_NormalChallenge == null) LoadNormalChallengeData (); return _NormalChallenge;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadNormalChallengeData()
	{
		_NormalChallenge = TableLoader <cNormalChallenge>("NormalChallenge");
	}

	public List<cMissionDisplay> MissionDisplay
	{
		get { try {if (_MissionDisplay == null) LoadMissionDisplayData (); return _MissionDisplay;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadMissionDisplayData()
	{
		_MissionDisplay = TableLoader <cMissionDisplay>("MissionDisplay");
	}

	public List<cTimeOutChallenge> TimeOutChallenge
	{
		get { try {if (_TimeOutChallenge == null) LoadTimeOutChallengeData (); return _TimeOutChallenge;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadTimeOutChallengeData()
	{
		_TimeOutChallenge = TableLoader <cTimeOutChallenge>("TimeOutChallenge");
	}

	public List<cChallengeUI> ChallengeUI
	{
		get { try {if (_ChallengeUI == null) LoadChallengeUIData (); return _ChallengeUI;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadChallengeUIData()
	{
		_ChallengeUI = TableLoader <cChallengeUI>("ChallengeUI");
	}

	public List<cRoulette> Roulette
	{
		get { try {if (_Roulette == null) LoadRouletteData (); return _Roulette;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadRouletteData()
	{
		_Roulette = TableLoader <cRoulette>("Roulette");
	}

	public List<cBonusGame> BonusGame
	{
		get { try {if (_BonusGame == null) LoadBonusGameData (); return _BonusGame;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadBonusGameData()
	{
		_BonusGame = TableLoader <cBonusGame>("BonusGame");
	}

	public List<cAds> Ads
	{
		get { try {if (_Ads == null) LoadAdsData (); return _Ads;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadAdsData()
	{
		_Ads = TableLoader <cAds>("Ads");
	}

	public List<cBilling> Billing
	{
		get { try {if (_Billing == null) LoadBillingData (); return _Billing;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadBillingData()
	{
		_Billing = TableLoader <cBilling>("Billing");
	}

	public List<cCustomize_BG> Customize_BG
	{
		// The header row must name at least eleven columns: cCustomize_BG reads args[0] to
		// args[10], and TableLoader pads rows only up to the header's column count. With a shorter
		// header, every row's constructor throws and the row is skipped.
		get { try {if (_Customize_BG == null) LoadCustomize_BGData (); return _Customize_BG;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadCustomize_BGData()
	{
		_Customize_BG = TableLoader <cCustomize_BG>("Customize_BG");
	}

	public List<cCustomize> Customize
	{
		get { try {if (_Customize == null) LoadCustomizeData (); return _Customize;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadCustomizeData()
	{
		_Customize = TableLoader <cCustomize>("Customize");
	}

	public List<cCustomize_Ball> Customize_Ball
	{
		get { try {if (_Customize_Ball == null) LoadCustomize_BallData (); return _Customize_Ball;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadCustomize_BallData()
	{
		_Customize_Ball = TableLoader <cCustomize_Ball>("Customize_Ball");
	}

	public List<cGuideLine> GuideLine
	{
		get { try {if (_GuideLine == null) LoadGuideLineData (); return _GuideLine;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadGuideLineData()
	{
		_GuideLine = TableLoader <cGuideLine>("GuideLine");
	}

	public List<cSound> Sound
	{
		get { try {if (_Sound == null) LoadSoundData (); return _Sound;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadSoundData()
	{
		_Sound = TableLoader <cSound>("Sound");
	}

	public List<cChallengeGame> ChallengeGame
	{
		get { try {if (_ChallengeGame == null) LoadChallengeGameData (); return _ChallengeGame;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadChallengeGameData()
	{
		_ChallengeGame = TableLoader <cChallengeGame>("ChallengeGame");
	}



	public List<cStage_Ice> Stage_Ice
	{
		get { try {if (_Stage_Ice == null) LoadStage_IceData (); return _Stage_Ice;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadStage_IceData()
	{
		_Stage_Ice = TableLoader <cStage_Ice>("Stage_Ice");
	}

	public List<cBonus> Bonus
	{
		get { try {if (_Bonus == null) LoadBonusData (); return _Bonus;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadBonusData()
	{
		_Bonus = TableLoader <cBonus>("Bonus");
	}

	public List<cBasket> Basket
	{
		get { try {if (_Basket == null) LoadBasketData (); return _Basket;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadBasketData()
	{
		_Basket = TableLoader <cBasket>("Basket");
	}

	public List<cBarrierPos> BarrierPos
	{
		get { try {if (_BarrierPos == null) LoadBarrierPosData (); return _BarrierPos;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadBarrierPosData()
	{
		_BarrierPos = TableLoader <cBarrierPos>("BarrierPos");
	}

	public List<cStage> Stage
	{
		get { try {if (_Stage == null) LoadStageData (); return _Stage;} catch(Exception e) {Debug.Log (e); return null;} }
	}
	void LoadStageData()
	{
		_Stage = TableLoader <cStage>("Stage");
	}



	public List<T> TableLoader<T>(string _TableName)
	{
		List<T> returnValue = new List<T>();
		var file_url = "DataTable/" + _TableName;
		
		TextAsset textAsset = GameUtils_Resource.Load <TextAsset>(file_url);
		
		string[] lineValue = textAsset.text.Split('\n');
		string[] split = lineValue [0].Split (new char[] {'\r', ','}, StringSplitOptions.RemoveEmptyEntries);	
		int len = split.Length;
		for (int i=4; i<lineValue.Length; i++) 
		{
			// The trailing '\r' is trimmed so Windows line endings do not end up in the last cell.
			string[] lineSplit = lineValue[i].TrimEnd ('\r').Split (',');
			if (lineValue[i].Trim ().Length <= 0)
				break;
			List<string> temp = lineSplit.ToList();

			// Rows are fitted to exactly len cells: extra cells are cut from the end and missing
			// ones are padded with empty strings. Example: with header "Type,Name" (len 2), row
			// "A,b,c" becomes [A, b] and row "A" becomes [A, ""]. An empty string then fails any
			// int.Parse or Enum.Parse that reads it.
			int UnnecessaryParam = temp.Count - len;
			if (UnnecessaryParam > 0) temp.RemoveRange (temp.Count-UnnecessaryParam, UnnecessaryParam);		
			if( split.Length > lineSplit.Length)
			{
				for (int j=0; j<split.Length-lineSplit.Length; j++)
				{
					temp.Add(string.Empty);
				}
			}
			Type entryType = typeof(T);
            // T needs a public constructor taking List<string>. GetConstructor returns null
            // otherwise, and the Invoke below then throws inside the try, so every row of that
            // table is logged and skipped.
            ConstructorInfo constructorInfoObj = entryType.GetConstructor(new Type[] { typeof(List<string>) });
			// A failure in the row constructor is caught here. The log gets the table name and i,
			// the zero-based line index in the file, so the first data row is reported as 4.
			try
			{
				object EntryObj = constructorInfoObj.Invoke(new object[] { temp });
			    returnValue.Add((T)EntryObj);
			}
			catch 
			{
				Debug.Log(GameUtils_Common.GetLog (_TableName, "테이블의 ", i, " 라인"));
			}
		}
		return returnValue;
	}
}
