/*
 * Controls the mode select screen. The message window starts hidden, and Update counts down 0.2
 * seconds before setting its openFlag once. FacebookLoginFinish loads the StageSelect000 scene,
 * and SetRankingToTitle clears RankingManager's stage-select flag.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ModeSelectManager : MonoBehaviour {
    public TouchMessage stageButton;

    public GameObject defaultButtons;
    public GameObject loginButtons;

    public MessageWindow window;

    private float openTimer = 0.2f;

    void Start() {

        InitStageButton();
        window.gameObject.SetActive(false);

    }
    
    void Update() {

        if (!window.openFlag) {
            openTimer -= Time.deltaTime;
            if (openTimer <= 0f) {
                window.openFlag = true;
            }
        }

    }

    private void InitStageButton() {
    }

    private void FacebookLoginFinish() {
        SceneManager2.instance.Load("StageSelect000");
    }

	private void SetRankingToTitle() {
        RankingManager.stageSelectToRankingFlag = false;
	}

}
