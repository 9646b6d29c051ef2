/*
 * Gives this object's EventSystem to GameManager when the object wakes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIEventSystem : MonoBehaviour
{
    void Awake()
    {
        MonoSingleton<GameManager>.instance.eventSystem = GetComponent<EventSystem>();
    }
}
