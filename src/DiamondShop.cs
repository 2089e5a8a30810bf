/*
 * Sets the six price labels: yen amounts when Global.country is "JP", and dollar amounts for every
 * other country.
 */
using UnityEngine;

public class DiamondShop : MonoBehaviour {
	public UILabel velue1;
	public UILabel velue2;
	public UILabel velue3;
	public UILabel velue4;
	public UILabel velue5;
	public UILabel velue6;
	// Use this for initialization
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		if (Global.country == "JP") {
			velue1.text = "￥100";
			velue2.text = "￥200";
			velue3.text = "￥380";
			velue4.text = "￥1800";
			velue5.text = "￥5900";
			velue6.text = "￥9800";
		} else {
			velue1.text = "＄1.00";
			velue2.text = "＄2.00";
			velue3.text = "＄3.80";
			velue4.text = "＄18.00";
			velue5.text = "＄59.00";
			velue6.text = "＄98.00";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
