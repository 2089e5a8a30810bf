/*
 * Sets up one shop entry from the shared item table, indexed by its item type. The icon, count and
 * object name are set once at Start, while price and description text are refreshed every frame
 * through static BuyDiamondButton helpers.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
	public BuyDiamondButton buyDiamondButton;
	public BuyDiamondButton.ItemType itemType;
	public UISprite itemSprite;
	public UILabel priceLabel;
	public UILabel descriptionLabel;
	public UILabel addNumLabel;

	public ParticleSystem bonusParticle;

	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		// The enum value indexes itemList directly, so enum order must match table order.
		int itemIndex = (int)itemType;
		buyDiamondButton.itemType = itemType;
		itemSprite.spriteName = BuyDiamondButton.itemList[itemIndex].itemSpriteName;
		addNumLabel.text = "x" + BuyDiamondButton.itemList[itemIndex].addNum;
		gameObject.name = BuyDiamondButton.itemList[itemIndex].titleEN;
	}
	
	// Update is called once per frame
	void Update () {
		priceLabel.text = BuyDiamondButton.GetPriceButtonText (itemType);
		descriptionLabel.text = BuyDiamondButton.GetDescriptionText (itemType);
	}
} // end class
