using UnityEngine;

/// <summary>
/// Shows how many of its item the player holds.
/// </summary>
public class PossessionItem : MonoBehaviour
{
	public BuyDiamondButton.ItemType itemType;

	[SerializeField]
	UILabel numberLabel;

	void Update()
	{
		numberLabel.text = "x" + BuyDiamondButton.GetItemPossession(itemType);
	}
}
