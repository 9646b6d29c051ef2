/*
 * Displays one roulette slot's reward amount and shows the fish or ball icon matching its type.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteList : MonoBehaviour
{
    public RouletteRewardType type;
    public int value;

    public Text valueText;
    public GameObject fish;
    public GameObject ball;

    public void SetInfo(RouletteRewardType _Type, int _Value)
    {
        type = _Type;
        value = _Value;

        valueText.text = "X" + value;
        fish.SetActive(type == RouletteRewardType.RRT_Fish);
        ball.SetActive(type == RouletteRewardType.RRT_Ball);
    }

    /// <summary>
    /// Editor context menu helper that wires the fields from the children named Text, fish and
    /// ball.
    /// </summary>
    [ContextMenu("세팅")]
    public void Set()
    {
        valueText = transform.Find("Text").GetComponent<Text>();
        fish = transform.Find("fish").gameObject;
        ball = transform.Find("ball").gameObject;
    }
}
