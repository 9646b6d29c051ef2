using System;
using System.Collections.Generic;
using GoogleMobileAds.Api.Mediation.AppLovin;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdsManager : MonoSingleton<AdsManager>
{
    public enum AdsType
    {
        AT_Full_GameStart,         //게임시작시 노출되는 광고
        AT_Full_NormalGameOver,         //100점 이하의 게임오버 지점에서 노출되는 광고

        AT_Banner,          //배너 광고

        //보상형 광고
        AT_Reward_NormalGameContinue,           // 일반 게임 진행 계속하기
        AT_Reward_BonusOnemore,            // 보너스 볼 한번더 받기 
        AT_Reward_Ice25,                  //얼음 25개 받기
        AT_Reward_DecreaseChallengeWaitTime,            //도전 모드 대기시간 감소
        AT_Reward_BonusIceMode,
        AT_Reward_CustomVideoBall,
        AT_Reward_SuperGuideLine,


    }

    public enum AdsViewType
    {
        Reward,
        Full,
        Banner,
    }

    [Serializable]
    public class AdsInfo
    {
        public AdsType type;

        public string andID;
        public string iosID;

        public BannerView bannerView;
        public InterstitialAd interstitialAd;
        public RewardBasedVideoAd rewardBasedVideoAd;
    }

    public bool initFull;
    public bool initBanner;

    public bool isPlayingRewardAds;
    public bool isPlayingFullAds;


    public List<AdsInfo> adsInfoList = new List<AdsInfo>();    //원하는 광고 타입을 저장
    public List<AdsType> loadedAdsList = new List<AdsType>();  //로드되어 있는 광고 타입을 저장

    Dictionary<AdsType, AdsViewType> adsViewTypeDic = new Dictionary<AdsType, AdsViewType>()
    {
        {AdsType.AT_Full_GameStart, AdsViewType.Full},
        {AdsType.AT_Full_NormalGameOver, AdsViewType.Full},
            
            
        {AdsType.AT_Banner, AdsViewType.Banner},

        { AdsType.AT_Reward_NormalGameContinue, AdsViewType.Reward},
        { AdsType.AT_Reward_BonusOnemore, AdsViewType.Reward},
        { AdsType.AT_Reward_Ice25, AdsViewType.Reward},
        { AdsType.AT_Reward_DecreaseChallengeWaitTime, AdsViewType.Reward},
            
        { AdsType.AT_Reward_BonusIceMode, AdsViewType.Reward},
        { AdsType.AT_Reward_CustomVideoBall, AdsViewType.Reward},
        { AdsType.AT_Reward_SuperGuideLine, AdsViewType.Reward},

    };

    public void InitAds()
    {
        InitApplovinMediation();

        InitFull(!GameData.optionInfo.removeAds);
        InitReward(AdsType.AT_Reward_SuperGuideLine);
    }

    public void InitApplovinMediation()
    {
        AppLovin.SetHasUserConsent(true);
        AppLovin.SetIsAgeRestrictedUser(true);
    }

    public void InitBanner(bool _Active)
    {
        if (!_Active)
        {
            initBanner = false;
            return;
        }

        // 광고 타입의 배열 얻기
        AdsType[] typeList = System.Enum.GetValues(typeof(AdsType)) as AdsType[];

        for (int i = 0; i < typeList.Length; ++i)
        {
            bool active = (adsViewTypeDic[typeList[i]] == AdsViewType.Banner);
            if (active)
            {
                AdsInfo current = adsInfoList.Find(o => o.type == typeList[i]);

                //현재 광고 타입에 맞는 runtime id를 읽어온다.
                string curAdID = current.andID;

                if (current.bannerView != null)
                    current.bannerView.Destroy();
                current.bannerView = new BannerView(curAdID, AdSize.SmartBanner, AdPosition.Top);

                // 이벤트 리스너를 통해 배너 광고 대응 
                current.bannerView.OnAdLoaded += HandleAdLoaded;
                current.bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
                current.bannerView.OnAdOpening += HandleAdOpened;
                current.bannerView.OnAdClosed += HandleAdClosed;
                current.bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

                current.bannerView.LoadAd(CreateAdRequest());

            }
        }

    }


    public void InitFull(bool _Active)
    {
        if (!_Active)
        {
            initFull = false;
            return;
        }

        // 광고 타입의 배열 얻기
        AdsType[] typeList = System.Enum.GetValues(typeof(AdsType)) as AdsType[];

        for (int i = 0; i < typeList.Length; ++i)
        {
            bool active = (adsViewTypeDic[typeList[i]] == AdsViewType.Full);
            if (active)
            {
                AdsType targetType = typeList[i];

                AdsInfo current = adsInfoList.Find(o => o.type == targetType);

                if (current.interstitialAd != null)
                    current.interstitialAd.Destroy();
                current.interstitialAd = new InterstitialAd(current.andID);

                current.interstitialAd.OnAdLoaded += (object _Sender, EventArgs _EventArgs) => { HandleInterstitialLoaded(_Sender, _EventArgs, targetType); };
                current.interstitialAd.OnAdFailedToLoad += (object _Sender, AdFailedToLoadEventArgs _AdFailedToLoadEventArgs) => { HandleInterstitialFailedToLoad(_Sender, _AdFailedToLoadEventArgs, targetType); };

                current.interstitialAd.OnAdOpening += (object _Sender, EventArgs _EventArgs) => { HandleInterstitialOpened(_Sender, _EventArgs, targetType); };
                current.interstitialAd.OnAdClosed += (object _Sender, EventArgs _EventArgs) => { HandleInterstitialClosed(_Sender, _EventArgs, targetType); };
                current.interstitialAd.OnAdLeavingApplication += HandleInterstitialLeftApplication;



                current.interstitialAd.LoadAd(CreateAdRequest());

            }
        }
    }

    public void InitReward(AdsType _AdsType)
    {
        //타입에 맞는 광고 정보를 찾는다.
        AdsInfo current = adsInfoList.Find(o => o.type == _AdsType);

        RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

        //현재 광고 타입에 맞는 runtime id를 읽어온다.
        string curAdID = string.Empty;
#if UNITY_ANDROID
        curAdID = current.andID;
#elif UNITY_IPHONE
        curAdID = current.iosID;
#else
        curAdID = current.andID;
#endif

        // Rewarded video ad 로딩 리스너 추가 (the handlers added before are dropped first, so each load reports once)
        rewardBasedVideo.Clear();
        rewardBasedVideo.OnAdLoaded += (object _Sender, EventArgs _EventArgs) => { HandleRewardBasedVideoLoaded(_Sender, _EventArgs, current.type); };
        rewardBasedVideo.LoadAd(CreateAdRequest(), curAdID);
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddExtra("npa", "1")
            .Build();

    }

    public void View(AdsType _Type)
    {
        MonoSingleton<FirebaseManager>.instance.Log(_Type + " : ads view");

        AdsInfo current = adsInfoList.Find(o => o.type == _Type);

        switch (adsViewTypeDic[_Type])
        {
            case AdsViewType.Reward:

                RewardBasedVideoAd adsRewardBasedVideo = RewardBasedVideoAd.Instance;

                adsRewardBasedVideo.Clear();
                //이벤트 리스너 추가 후 광고 출력 실행 
                adsRewardBasedVideo.OnAdLoaded += (object _Sender, EventArgs _EventArgs) => { HandleRewardBasedVideoLoaded(_Sender, _EventArgs, _Type); };
                adsRewardBasedVideo.OnAdFailedToLoad += (object _Sender, AdFailedToLoadEventArgs _AdFailedToLoadEventArgs) => { HandleRewardBasedVideoFailedToLoad(_Sender, _AdFailedToLoadEventArgs, _Type); };
                adsRewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
                adsRewardBasedVideo.OnAdStarted += (object _Sender, EventArgs _EventArgs) => { HandleRewardBasedVideoStarted(_Sender, _EventArgs, _Type); };
                adsRewardBasedVideo.OnAdRewarded += (object _Sender, Reward _Reward) => { HandleRewardBasedVideoRewarded(_Sender, _Reward, _Type); };
                adsRewardBasedVideo.OnAdClosed += (object _Sender, EventArgs _EventArgs) => { HandleRewardBasedVideoClosed(_Sender, _EventArgs, _Type); };
                adsRewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

                RewardBasedVideoAd.Instance.Show();

                break;

            case AdsViewType.Full:

                current.interstitialAd.Show();

                break;

            case AdsViewType.Banner:

                InitBanner(true);

                break;

        }

    }

    void ClearEventHandler(EventHandler<EventArgs> _EventList)
    {
        Delegate[] delegates = _EventList.GetInvocationList();

        foreach (EventHandler<EventArgs> a in delegates)
        {
            _EventList -= a;
        }
    }




    public void CloseBanner(AdsType _AdsType)
    {
        AdsInfo current = adsInfoList.Find(o => o.type == _AdsType);

        AdsViewType curType = adsViewTypeDic[current.type];

        //뷰에 뿌려주지 않아야 하는 광고라면 진행하지 않는다.
        if (curType != AdsViewType.Banner)
        {
            return;
        }

        current.bannerView.Hide();
    }



    #region Reward

    //Used to Load
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args, AdsType _AdsType)
    {
        Debug.Log(GameUtils_Common.GetLog("보상형 광고 로드됨", _AdsType));
        loadedAdsList.Add(_AdsType);
        MonoSingleton<HSNotiManager>.instance.Notify<AdsType>(NotifyType.NT_RewardLoadEnd, _AdsType);
    }

    //해당 이벤트처리는 오류가 나거나 광고 로드가 시간초과일때 수행된다.
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args, AdsType _AdsType)
    {
        print("보상형 광고 실패: " + args.Message + " , " + _AdsType.ToString());
        MonoSingleton<HSNotiManager>.instance.Notify<AdsType>(NotifyType.NT_RewardEmpty, _AdsType);
    }

    //광고동영상이 재생되기 직전에 재생된다.
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("보상형 광고 열림");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args, AdsType _AdsType)
    {
        print("보상형 광고 시작 , " + _AdsType.ToString());
    }


    public void HandleRewardBasedVideoClosed(object sender, EventArgs args, AdsType _AdsType)
    {
        print("보상형 광고 닫힘 , " + _AdsType.ToString());
        MonoSingleton<HSNotiManager>.instance.Notify<AdsType>(NotifyType.NT_RewardClosed, _AdsType);

        Debug.Log(GameUtils_Common.GetLog("보상형 광고 재로드", _AdsType));
        InitReward(_AdsType);
    }

    //광고 보상 처리
    public void HandleRewardBasedVideoRewarded(object sender, Reward args, AdsType _AdsType)
    {
        if (sender != null)
        {
            string type = args.Type;
            double amount = args.Amount;
            print("보상형 광고 성공 첫번째(args 가 널이 아닐 때) " + amount.ToString() + " " + type + " , " 
                );

            MonoSingleton<FirebaseManager>.instance.Log(_AdsType + " : view ads and rewarded");
        }

        Debug.Log(GameUtils_Common.GetLog("보상형 광고 성공 두번째!" , _AdsType));
        MonoSingleton<HSNotiManager>.instance.Notify<AdsType>(NotifyType.NT_RewardSuccess, _AdsType);

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion


    #region Banner
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        initBanner = true;
        print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        initBanner = false;

        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }


    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion


    #region Interstitial

    //Used to Load
    public void HandleInterstitialLoaded(object sender, EventArgs args, AdsType _AdsType)
    {
        initFull = true;
        loadedAdsList.Add(_AdsType);

        Debug.Log(GameUtils_Common.GetLog("풀 광고 로드 됨" , _AdsType));
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args, AdsType _AdsType)
    {
        initFull = false;
        Debug.Log(GameUtils_Common.GetLog("풀 광고 로드 실패" + args.Message));
        if (_AdsType == AdsType.AT_Full_GameStart)
        {
            SceneManager.LoadScene("Scenes/Basketball");
        }


        MonoSingleton<HSNotiManager>.instance.Notify<AdsType>(NotifyType.NT_FullSuccess, _AdsType);

    }

    public void HandleInterstitialOpened(object sender, EventArgs args, AdsType _AdsType)
    {
        Debug.Log(GameUtils_Common.GetLog("풀 광고 열림", _AdsType));

        if (_AdsType == AdsType.AT_Full_GameStart)
        {
            SceneManager.LoadSceneAsync("Scenes/Basketball");
        }
    }

    // Interstitial ad가 완료 혹은 유저의 의해 닫혔을때 발생합니다.
    // 완료 후 ad를 삭제하고 미리 다음 페이지의 광고를 로딩합니다.
    public void HandleInterstitialClosed(object sender, EventArgs args, AdsType _AdsType)
    {
        Debug.Log(GameUtils_Common.GetLog("풀  광고 닫힘", args,args == null));
        print("HandleInterstitialClosed event received " + args);

        //다다음 뷰 광고를 로드함 
        MonoSingleton<HSNotiManager>.instance.Notify<AdsType>(NotifyType.NT_FullSuccess, _AdsType);

        Debug.Log(GameUtils_Common.GetLog("풀 광고 로드 시작 "));
        InitFull(!GameData.optionInfo.removeAds);

    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("풀광고 중 어플 나감");
    }
    #endregion

    [ContextMenu("광고 타입 세팅")]
    public void Set()
    {
        adsInfoList.Clear();

        int len = System.Enum.GetValues(typeof(AdsType)).Length;
        for (int i = 0; i < len; ++i)
        {
            adsInfoList.Add(new AdsInfo() { type = (AdsType)i });
        }
    }
}
