/*
 * A MonoBehaviour with empty Start and Update hooks that adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeBallContentList : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
