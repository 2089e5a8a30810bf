/*
 * Builds the shop at Start by cloning two template objects once per entry in itemTypeList: a
 * ShopItem stacked downward and a PossessionItem laid out rightward. The templates are hidden
 * afterward so only the copies show. The class also sets localized text on the success window
 * before opening it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopWindow : MonoBehaviour {
	public List<BuyDiamondButton.ItemType> itemTypeList;
	public ShopItem shopItemBase;
	public PossessionItem possessionItemBase;

	public MessageWindow buySuccessWindow;

	Vector3 pos;

	float distanceY = 94f;
	float distanceX = 120f;

	void Awake () {
		
	}

	// Use this for initialization
	void Start () {
		CreateShopitemList ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void CreateShopitemList () {
		ShopItem shopItem = null;
		PossessionItem possessionItem = null;

		shopItemBase.gameObject.SetActive (true);
		possessionItemBase.gameObject.SetActive (true);

		for (int i = 0, total = itemTypeList.Count; i < total; i++) {
			shopItem = Instantiate(shopItemBase) as ShopItem;
			// Each clone shares the template's parent and copies its local scale and rotation, so
			// it lines up in the same container.
			shopItem.transform.parent = shopItemBase.transform.parent;
			shopItem.transform.localScale = shopItemBase.transform.localScale;
			shopItem.transform.localEulerAngles = shopItemBase.transform.localEulerAngles;
			// The item type is assigned before activation, so the clone's Start sees it.
			shopItem.itemType = itemTypeList[i];
			pos = shopItemBase.transform.localPosition;
			// Each row is offset from the template by 94 units per index, so i = 2 sits 188 units
			// lower.
			pos.y -= (i * distanceY);
			shopItem.transform.localPosition = pos;
			shopItem.gameObject.SetActive (true);

			possessionItem = Instantiate(possessionItemBase) as PossessionItem;
			possessionItem.transform.parent = possessionItemBase.transform.parent;
			possessionItem.transform.localScale = possessionItemBase.transform.localScale;
			possessionItem.transform.localEulerAngles = possessionItemBase.transform.localEulerAngles;
			possessionItem.itemType = itemTypeList[i];
			pos = possessionItemBase.transform.localPosition;
			// Each item is offset by 120 units per index, so i = 2 sits 240 units right of the
			// template.
			pos.x += (i * distanceX);
			possessionItem.transform.localPosition = pos;
			possessionItem.gameObject.SetActive (true);
		}	// end for

		// Only the templates are hidden here, and the clones stay active.
		shopItemBase.gameObject.SetActive (false);
		possessionItemBase.gameObject.SetActive (false);
	}	// end CreateShopitemList

	void OpenBuySuccessWindow () {
		buySuccessWindow.text = MainManager.instance.GetLanguageIsJapanese (false) ? "たまごと交換しました！" : "Success!";
		buySuccessWindow.Open ();
	}
} // end class
