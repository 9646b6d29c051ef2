/*
 * Holds the game's shared mutable state as one static instance of each nested info class, which
 * gameplay, UI and utility code read and write directly. Nothing here copies or guards the values,
 * so every change is seen at once everywhere. EndCollider and Fish, for example, change challenge
 * life, firstKilled and getFishCount in place.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameData {
	//인 게임 관련
	public class InGameInfo {
		public GuideLineType guideLineType = GuideLineType.GLT_Normal;
		public ResourceType resourceType;
		public long score;
		public long bumpedScore;
		public long perfectCount;
		public long pauseStartTick;
		public long pauseEndTick;
		public long bestScore;
		public int remainSuperGuideLineCount;
		public int stage;
		public bool pause;
		public bool viewBestScoreEffect;
		public bool started;
		/// <summary>
		/// Read and cleared by EndCollider: while true, the next loss outside challenges opens the
		/// one-more prompt instead of the game-over popup.
		/// </summary>
		public bool firstKilled;
		public bool basketBumped;
	}

	// 커스터마이징
	public class CustomizeInfo {
		public CustomizeBGType bgCustomizeType = CustomizeBGType.CBGT_Classic;
		public CustomizeBallType ballCustomizeType = CustomizeBallType.CBT_Normal_1;
		public List<CustomizeBallInfo> customizeBallInfoList = new List<CustomizeBallInfo>();
		public List<CustomizeBGInfo> customizeBGInfoList = new List<CustomizeBGInfo>();
	}
	
	//커스터마이징 공
	public class CustomizeBallInfo {
		public CustomizeBallType customizeBallType;
		public int progress;
		public bool have;
		public bool newBall;
	}

	//커스터마이징 배경
	public class CustomizeBGInfo {
		public CustomizeBGType customizeBGType;
		public int progress;
		public bool have;
	}
	
	// 옵션관련
	public class OptionInfo {
		public float volume = 1f;
		public bool bgm = true;
		public bool vibrate = true;
		public bool removeAds = false;
		public string deviceID = null;
		public string googleID = null;
		public long lastViewFullAdsTick = 0;
	}
	
	// 재화관련
	public class WalletInfo {
		/// <summary>
		/// Each resource is kept as a free balance and a cash balance, and GameUtils_Wallet adds
		/// the two for the total it reports.
		/// </summary>
		public long freeIce;
		public long cashIce;
		public long freeFish;
		public long cashFish;
	}
	
	// 보너스
	public class BonusInfo {
		public BonusType nextBonusType;
		public long nextTick;
		public long startViewADTick;
		public bool initRoulette = true;
		public bool viewAD = false;
	}
	
	// 미션
	public class MissionInfo {
		public List<MissionDetailInfo> infoList = new List<MissionDetailInfo>();
		public int lastAttendDay = -1;
	}

	public class MissionDetailInfo {
		public MissionType missionType;
		public long value;
	}

	// 챌린지
	public class ChallengeInfo {
		public ChallengeGameType currentType;
		public List<ChallengeDetailInfo> infoList = new List<ChallengeDetailInfo>();
		public int hoop;
		public int stage;
		/// <summary>
		/// EndCollider treats 1 as the last life: in a normal challenge a fall at 3 leaves 2, and a
		/// fall at 1 ends the challenge.
		/// </summary>
		public int life;
		public int bounceCount;
		public int totalBounceCount;
		/// <summary>
		/// Incremented by one each time a Fish finishes its collect animation.
		/// </summary>
		public int getFishCount;

		public long remainTick;
		public int totalScore;
		public int scoreBounce;
		public int perfectScore;

		/// <summary>
		/// True selects the challenge branch when the ball falls off the field.
		/// </summary>
		public bool challengeState;
		public bool start;
	}

	public class ChallengeDetailInfo {
		public ChallengeGameType type;
		public int stage;
		public bool clear;
		public bool canStart;
	}

	public static InGameInfo inGameInfo = new InGameInfo();
	public static CustomizeInfo customizeInfo = new CustomizeInfo();
	public static OptionInfo optionInfo = new OptionInfo();
	public static WalletInfo walletInfo = new WalletInfo();
	public static BonusInfo bonusInfo = new BonusInfo();
	public static MissionInfo missionInfo = new MissionInfo();
	
	public static ChallengeInfo challengeInfo = new ChallengeInfo();
}
