/*
 * Its Start and Update hooks are empty, so this component does nothing at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeBaseContentList : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
