/*
 * Waits one frame and plays every child particle system, including inactive ones. It then marks
 * the best-score effect as shown and removes its own canvas through UIManager two seconds later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BestScoreUI : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return null;

        ParticleSystem[] effects = GetComponentsInChildren<ParticleSystem>(true);

        for(int i = 0; i < effects.Length; i++)
        {
            effects[i].Play();
        }

        GameData.inGameInfo.viewBestScoreEffect = true;

        yield return new WaitForSeconds(2);

        OnCloseUI();
    }

    private void OnCloseUI()
    {
        MonoSingleton<UIManager>.instance.Remove<BestScoreUI>();
    }
}
