/*
 * Plays sound effects from the data tables, and looping music, on pools of AudioSources attached
 * to its own GameObject. Init must run first. It applies the saved master volume and caches the
 * sizes of the perfect and bonus sound tables, which PlayPerfect and PlayBonus cycle through by
 * count. Effects and music use separate pools. A source is reused once it stops, and a new one is
 * added only when all are busy.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    public AudioListener listener;

    public List<AudioSource> sourceList = new List<AudioSource>();
    public List<AudioSource> bgmScourceList = new List<AudioSource>();

    private int perfectSoundCount = 0;
    private int bonusSoundCount = 0;

    private Thread mainThread;
    private bool isMainThread;

    public override void Init()
    {
        listener = GetComponent<AudioListener>();
        AudioListener.volume = GameData.optionInfo.volume;

        perfectSoundCount = MonoSingleton<DataTableManager>.instance.PerfectSound.Count;
        bonusSoundCount = MonoSingleton<DataTableManager>.instance.BonusSound.Count;

        // Recorded so that Play can drop requests from other threads, since Unity audio must be
        // driven from the main thread.
        mainThread = Thread.CurrentThread;
    }

    // 테이블에 등록된 사운드로 플레이
    public void Play(SoundType _SoundType)
    {
        Play(_SoundType, false);
    }

    public void Play(SoundType _SoundType, bool _Loop)
    {
        Debug.Log(GameUtils_Common.GetLog("사운드 플레이", _SoundType));

        if (mainThread != Thread.CurrentThread)
        {
            Debug.Log(GameUtils_Common.GetLog("메인 쓰레드가 아닌 상태에서 사운드 플레이 요청"));
            return;
        }

        AudioSource source = sourceList.Find(o => o.isPlaying == false);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            sourceList.Add(source);
        }

        cSound soundInfo = MonoSingleton<DataTableManager>.instance.Sound.Find(o => o.SoundType == _SoundType);
        string sourceName = soundInfo.SourceName;

        string sourcePath = "Sound/" + sourceName;
        AudioClip clip = GameUtils_Resource.Load<AudioClip>(sourcePath);
        source.clip = clip;
        source.loop = _Loop;
        source.Play();
    }

    public void PlayPerfect(int _Count)
    {
        if (GameData.challengeInfo.challengeState)
        {
            // Perfect sounds stay silent during challenges.
            return;
        }

        // The modulo wraps the count through the table: with 4 entries, a count of 5 plays entry
        // 1. A count of 0, from an empty table or before Init runs, makes this throw.
        int index = _Count % perfectSoundCount;
        cPerfectSound data = MonoSingleton<DataTableManager>.instance.PerfectSound[index];
        Play(data.SoundType);
    }

    public void PlayBonus(int _Count)
    {
        int index = _Count % bonusSoundCount;
        cBonusSound data = MonoSingleton<DataTableManager>.instance.BonusSound[index];
        Play(data.SoundType);
    }

    // 배경음악
    public void PlayBGM(SoundType _SoundType)
    {
        AudioSource source = bgmScourceList.Find(o => o.isPlaying == false);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            bgmScourceList.Add(source);
            // Only new music sources are set to loop here; reused ones keep the setting they got
            // when created.
            source.loop = true;
        }

        // The BGM option is applied to all music sources on each call, so a source created after
        // SetBGM still follows it.
        bgmScourceList.ForEach(o => o.volume = GameData.optionInfo.bgm ? 1 : 0);

        cSound soundInfo = MonoSingleton<DataTableManager>.instance.Sound.Find(o => o.SoundType == _SoundType);
        string sourceName = soundInfo.SourceName;

        string sourcePath = "Sound/" + sourceName;
        AudioClip clip = GameUtils_Resource.Load<AudioClip>(sourcePath);
        source.clip = clip;
        source.Play();
    }

    public void SetVolume(float _Volume)
    {
        GameData.optionInfo.volume = _Volume;
        // AudioListener.volume scales all audio, effects and music alike, while SetBGM only mutes
        // the music sources.
        AudioListener.volume = _Volume;
    }

    public void SetBGM(bool _Active)
    {
        GameData.optionInfo.bgm = _Active;

        bgmScourceList.ForEach(o => o.volume = _Active ? 1 : 0);
    }
}
