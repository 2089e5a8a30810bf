/*
 * Runs a daily login bonus panel. At start it hides the panel and resets the logo fade. The normal
 * variant then asks a web endpoint whether a bonus is due, while the cat-bonus variant goes
 * straight to the reply handler. When a bonus applies, the item list is shuffled, the items are
 * handed to the tiles, and the panel opens. Update then fades the logo in and opens the window
 * once the logo is fully opaque. A tile later calls presentBonus, which credits the reward to
 * diamondPoint, posts a history record, reveals every tile and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ObveZa.MonoBehaviour.WWW.Json;

public class LoginBonus : MonoBehaviour {

    private const string totalText1Jp = "通算ログイン";
    private const string totalText2Jp = "日目";

    private const string totalText1En = "Day ";
    private const string totalText2En = " total login.";

    private const string continueText1Jp = "連続ログイン";
    private const string continueText2Jp = "日目";

    private const string continueText1En = "Day ";
    private const string continueText2En = " consecutive login.";

    public GameObject loginBonusPanel;
    public GameObject CloseButton;

    public UISprite loginBonusLogo;
    public bool loginBonusLogoFade;

    public Window window;

    public GameObject dispFilter;
    public GameObject bonusParticle;

    public bool catBonusFlag = false;

    public UILabel itemLabel;
    private LoginBonusFlag loginBonusFlag;
    /// <summary>
    /// Static, so the last is_renzoku value from the server survives beyond this instance.
    /// </summary>
    private static int continueFlag;

    /// <summary>
    /// Set when the server grants a bonus. A later instance with catBonusFlag consumes and clears
    /// it, so the cat bonus opens at most once per granted bonus.
    /// </summary>
    public static bool isBonus = false;

    public LoginBonusBase bonusBase;

    public Vector3 offsetPos = new Vector3();

    public int bonusTotalY;

    public int continueDay = 0;
    public int totalDay = 0;

    private Vector3 englishScale = new Vector3(22f, 26f, 1f);
    private Vector3 pos;

    private bool particleFlag;

    private List<LoginBonusBase> bonusList = new List<LoginBonusBase>();

    /// <summary>
    /// Shape of the JSON reply from the checkUtil request; only bonus_flg and is_renzoku are read
    /// here.
    /// </summary>
    [System.Serializable]
    public class LoginBonusFlag
    {
        public int bonus_flg;
        public int is_renzoku;
        public bool eof;
    }

    /// <summary>
    /// Shuffled in place before each opening. Entry i goes to loginbase[i], so this list needs at
    /// least as many entries as loginbase.
    /// </summary>
    public List<Items> items;
    public List<LoginBonusBase> loginbase;

    /// <summary>
    /// Each value's number indexes spriteItemNames, so the two orders must stay aligned; for
    /// example Diamond2 (4) maps to "diamond_3".
    /// </summary>
    public enum Items
    {
        None,
        Heart,
        Continue,
        Diamond1,
        Diamond2,
        Diamond3,
        Diamond0,
    }

    public List<Vector2> spriteScls;

    private List<string> spriteItemNames = new List<string>()
    {string.Empty, "life", "continue", "diamond_1", "diamond_3", "diamond_4", "diamond_0"};


    void Start() {
        InitOpenAnimation();
    }

    void Update() {

        UpdateOpenAnimation();

    }

    /// <summary>
    /// 開く時の初期化
    /// </summary>
    public void InitOpenAnimation() {

        // Hiding first means the fade always starts from a closed panel.
        if (loginBonusPanel.activeSelf) {
            loginBonusPanel.SetActive(false);
            dispFilter.gameObject.SetActive(false);
        }

        if (catBonusFlag) {
            loginBonusLogo.spriteName = "cat_bonus_tx";
        }

        loginBonusLogo.alpha = 0f;
        loginBonusLogoFade = false;

        window.Init();

        // The cat variant passes null, which leaves flag at 0, so only the isBonus branch can open
        // the panel.
        if (!catBonusFlag) {
            JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/user/checkUtil", LoginBonusFlagSuccess, LoginBonusFlaggFailure, null, "device_id", Global.deviceId, "country_code", Global.country.ToLower()).Start();
        } else {
            LoginBonusFlagSuccess(null);
        }
    }

    /// <summary>
    /// アニメーション更新
    /// </summary>
    private void UpdateOpenAnimation() {

        if (loginBonusLogoFade) {
            // Alpha rises by deltaTime from 0, so the fade takes about one second.
            loginBonusLogo.alpha += Time.deltaTime;
            // Clearing the fade flag before ResultFadeFinish makes the finish step run only once
            // per opening.
            if (loginBonusLogo.color.a >= 1f) {
                loginBonusLogoFade = false;
                ResultFadeFinish();
            }
        }
    }

    private void LoginBonusFlagSuccess(JsonOperation jo) {

        int flag = 0;

        // jo is null only on the cat path, where no server reply exists.
        if (jo != null) {
            loginBonusFlag = jo.GetJson<LoginBonusFlag>();
            flag = loginBonusFlag.bonus_flg;
            continueFlag = loginBonusFlag.is_renzoku;
        }

        if (flag == 1) {
            isBonus = true;
            InitLoginBonus ();
            Open();
        } else if (catBonusFlag && isBonus) {
            isBonus = false;
            InitLoginBonus ();
            Open();
        }
    }

    /// <summary>
    /// A failed request leaves the panel closed.
    /// </summary>
    private void LoginBonusFlaggFailure(JsonOperation jo) {
    }

    public void Open() {

        // Ignores repeat calls while the logo is still fading in.
        if (loginBonusLogoFade)
            return;
        
        loginBonusLogoFade = true;
        loginBonusPanel.SetActive(true);
        dispFilter.gameObject.SetActive(true);
    }

    private void ResultFadeFinish() {

        window.Open();

        // InitLoginBonus resets particleFlag to false, so the particle stays hidden unless the
        // flag is set between initialisation and the end of the fade.
        if (!bonusParticle.activeSelf && particleFlag) {
            bonusParticle.SetActive(true);
        }
    }

    public void InitLoginBonus() {

        int count = 0;
        int endPoint = items.Count / bonusTotalY;

        particleFlag = false;

        // The shuffle must precede the loop so the tiles receive the new order.
        Shuhhle();

        for (int i = 0; i < loginbase.Count; i++) {
            loginbase[i].item = items[i];
            loginbase[i].icon.spriteName = spriteItemNames[(int) items[i]];
        }
    }

    private void close() {

        loginBonusPanel.SetActive(false);
        dispFilter.gameObject.SetActive(false);

    }
    /// <summary>
    /// ボーナスを与える
    /// </summary>
    public void presentBonus(Items item) {
        string text = string.Empty;
        int diamond = 0;

        // Diamond1, Diamond2 and Diamond3 give 1, 3 and 5, and Diamond0 gives 0. Heart, Continue
        // and None match no case and leave 0 with empty text.
        switch (item) {

            //1
            case Items.Diamond1:
            diamond = 1;
            text = GetDiamondText(diamond);
            break;

            //3
            case Items.Diamond2:
            diamond = 3;
            text = GetDiamondText(diamond);
            break;

            //5
            case Items.Diamond3:
            diamond = 5;
            text = GetDiamondText(diamond);
            break;

            //0
            case Items.Diamond0:
            diamond = 0;
            text = MainManager.instance.GetLanguageIsJapanese(false) ? "残念、また明日チャレンジしてね！！": "You got Egg x" + diamond + "!";
            break;
        }

        // The credit comes before the request, so user_state02 carries the new total and
        // user_state03 the old one; for example 10 plus 3 sends 13 and 10.
        SaveData.instance.data.diamondPoint += diamond;

        JsonOperation jo = JsonManager.Create("http://203.0.113.10:8080/magicclashweb/rest/history/insertUserItems", "device_id", Global.deviceId, "item_category", "21", "item_id", "3", "user_state01", (diamond).ToString(), "user_state02", SaveData.instance.data.diamondPoint.ToString(), "user_state03", (SaveData.instance.data.diamondPoint - diamond).ToString(), "app_ver", Post.AppVer);
        jo.Start();

        // AllOpen dims every tile still unopened and disables its collider, so no second tile can
        // be picked.
        for (int i = 0; i < loginbase.Count; i++) {
            loginbase[i].AllOpen();
        }

        CloseButton.SetActive(true);

        itemLabel.text = text;
        // Saving after the label update persists the credited diamondPoint.
        SaveData.instance.Save();

    }

    /// <summary>
    /// ダイヤゲットした時の文字を取る
    /// </summary>
    private string GetDiamondText(int itemNum) {

        return MainManager.instance.GetLanguageIsJapanese(false) ? "たまごを" + itemNum + "個ゲットしました！" : "You got Egg x" + itemNum + "!";

    }

    /// <summary>
    /// Fisher–Yates shuffle with a fresh System.Random on each call. Walking n down from the last
    /// index, it swaps items[n] with a random index in [0, n], so every order is equally likely;
    /// lists of 0 or 1 entries are left unchanged.
    /// </summary>
    private void Shuhhle() {
        System.Random rnd = new System.Random();
        int n = items.Count;
        while (n > 1) {
            n--;
            int k = rnd.Next(n + 1);
            Items value = items[k];
            items[k] = items[n];
            items[n] = value;
        }
    }
}
