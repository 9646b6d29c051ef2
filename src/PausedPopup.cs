/*
 * Resumes the game whenever the pause popup is disabled, however it was closed.
 */
using UnityEngine;

public class PausedPopup : MonoBehaviour
{
    public void OnDisable()
    {
        MonoSingleton<GameManager>.instance.SetStopGame(false);
    }
}
