/*
 * Pushes the attached Rigidbody with the power vector set in the inspector, once on each press of
 * the primary mouse button.
 */
using UnityEngine;

public class PlayerFire : MonoBehaviour
{
    // fields
    public Vector3         power;      // Force vector representing the power act on the object.
    public float           fireStrength = 500.0f;

    public Color           nextColor    = Color.red;

    void Update ()
    {
    
        if(Input.GetMouseButtonDown(0))
        {
            GetComponent<Rigidbody>().AddForce(power);
        }

    }
}
