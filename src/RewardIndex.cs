/*
 * Holds the labels, icon and numeric ids for one reward entry as inspector-set fields, with no
 * behaviour of its own.
 */
using UnityEngine;

public class RewardIndex : MonoBehaviour {

    public UILabel getCountLabel;
    public UILabel getRankLabel;

    public UILabel itemNameLabel;

    public UISprite icon;

    public int id;

    public int presentType;
    public int presentId;

    public int elementVolume;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
