/*
 * A MonoBehaviour whose Start and Update hooks are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class CustomizeBGContentList : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
