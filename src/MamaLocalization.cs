/*
 * At start, fills the attached Text with the table string for index, and does nothing if there is
 * no Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MamaLocalization : MonoBehaviour
{
    public Text text;

    public int index;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();

        if (text == null)
            return;

        text.text = MamaString.Get(index);
    }
}
