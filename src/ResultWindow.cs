/*
 * Keeps the result window hidden until Open is called. Open shows the window and its filter,
 * starts the logo fade, opens information dialog 2 and resets Time.timeScale to 1. Update raises
 * the logo alpha each frame, and at full opacity ResultFadeFinish writes the current score into
 * the label and opens the inner window.
 */
using UnityEngine;

public class ResultWindow : MonoBehaviour {
    public Score score;
    public UILabel scoreLabel;

    public UISprite resultLogo;
    public bool resultLogoFade;

    public bool rankingSendFlag;
    public Window window;

    public GameObject Filter;

    public TouchMessage retryButton;
    public UISprite retryLogo;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        UpdateOpenAnimation();
	}

    /// <summary>
    /// Running this in Awake hides the object before its first frame, so the window only appears
    /// through Open.
    /// </summary>
    void Awake() {
        InitOpenAnimation();
    }
    /// <summary>
    /// 開く時の初期化
    /// </summary>
    public void InitOpenAnimation() {

        if (gameObject.activeSelf){
            gameObject.SetActive(false);
            Filter.gameObject.SetActive(false);
        }

        resultLogo.alpha = 0f;
        resultLogoFade = false;

        window.Init();
    }

    /// <summary>
    /// アニメーション更新
    /// </summary>
    private void UpdateOpenAnimation() {

        if (resultLogoFade) {
            resultLogo.alpha += Time.deltaTime;
            if (resultLogo.color.a >= 1f) {
                resultLogoFade = false;
                ResultFadeFinish();
            }
        }
    }

    public void Open() {

        // Repeat calls during the fade are ignored, so the dialog and time scale are set once per
        // fade.
        if (resultLogoFade)
            return;
        resultLogoFade = true;
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
        if (!Filter.gameObject.activeSelf) {
            Filter.gameObject.SetActive(true);
        }

        MainManager.instance.OpenInformationDialog(2);
        // Restores normal game speed in case play was slowed or paused before the results
        // appeared.
        Time.timeScale = 1f;
    }

    private void ResultFadeFinish() {
        if (scoreLabel != null) {
            scoreLabel.text = score.currentValue.ToString();
        }

        if (rankingSendFlag) {
        }

        window.Open();
    }
}
