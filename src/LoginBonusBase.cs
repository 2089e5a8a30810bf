/*
 * Drives one login bonus tile through openFlag states: 0 idle, 1 filter fading out, 2 a
 * half-second wait, 3 done. On reaching state 3 the tile hands its item to the owning LoginBonus
 * through presentBonus. AllOpen dims tiles still idle and disables their colliders.
 */
using UnityEngine;

public class LoginBonusBase : MonoBehaviour {
    
    public UISprite icon;
    public UISprite frame;
	public UISprite check;
	public UISprite filter;

    private int openFlag;

    private float time;

    public LoginBonus.Items item;


    public LoginBonus loginBonus;

    void Update() {

        if (openFlag == 1) {
            filter.alpha -= Time.deltaTime;
            if (filter.alpha < 0f) {
                openFlag = 2;
            }
        } else if (openFlag == 2) {
            time += Time.deltaTime;
            if (time >= 0.5f) {
                openFlag = 3;
                loginBonus.presentBonus(item);
            }
        }


    }

    public void AllOpen() {
        if (openFlag == 0) {
            filter.color = Color.black;
            filter.alpha = 0.5f;
                
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void Open() {

            // One tile a day: none opens once another has.
            for (int i = 0; i < loginBonus.loginbase.Count; i++) {
                if (loginBonus.loginbase[i].openFlag != 0) return;
            }
            openFlag = 1;
    }

}
