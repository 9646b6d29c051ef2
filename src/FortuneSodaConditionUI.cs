/*
 * A MonoBehaviour with empty Start and Update, so it adds no behavior.
 */
using UnityEngine;

public class FortuneSodaConditionUI : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
