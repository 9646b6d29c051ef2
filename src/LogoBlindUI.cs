/*
 * Spins the loading transform by speed degrees around Z on each physics step, and shows or hides
 * obj on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoBlindUI : MonoBehaviour
{
    public Transform loading;
    public GameObject obj;

    public float speed;

    private void FixedUpdate()
    {
        loading.localEulerAngles += new Vector3(0, 0, speed);
    }

    public void SetActive(bool _Active)
    {
        obj.SetActive(_Active);
    }
}
