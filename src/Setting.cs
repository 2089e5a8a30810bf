/*
 * Runs a settings screen: it picks Japanese or English label sprites and texts, shows check
 * sprites for sound, notification, name display and two separate language choices, and writes
 * changes to SaveData or PlayerPrefs. Start sets the labels and the data-transfer text, then the
 * two language check sprites; Update refreshes the sound, notification and name-display checks
 * every frame. The language setters store the choice, retranslate all sprites through MainManager
 * and refresh the checks. Every check-sprite refresh is skipped while settingLogoFade is true.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key for the name-display flag, read and written only through
	/// SettingNameDispFlag.
	/// </summary>
	private const string SettingNameDispKey = "SettingNameDispKey";
	
#region inspecterUIComponents
	public UISprite settingLogo;
	public bool settingLogoFade;
	public MessageWindow window;
	public GameObject Filter;
	public UISprite notificationLabel;
	public UISprite soundLabel;
	public UISprite languageLabel;
	public UISprite buttonLanguageLabel;
	public UISprite nameInputLabel;
	public UILabel nameInputButtonLabel;
	public UISprite helpLabel;

	public UISprite catNameLabel;		//ねこの名前入力

	public NameInputWindow nameInputWindow;
	
	public UILabel deviceChangeCodeTitleLabel;
	public UILabel deviceChangeCodeDesLabel;
	/// <summary>
	/// Scale and position taken from the scene on the first InitChangeDeviceCodeText call and
	/// restored each time Japanese is selected.
	/// </summary>
	private Vector3 defaultTitleScl;
	private Vector3 defaultDesScl;
	private Vector3 defaultDesPos;
#endregion
	
	public UISprite SoundCheckSprite;
	public UISprite NotificationCheckSprite;
	public UISprite nameDispCheckSprite;
	public UISprite LanguageJpCheckSprite;
	public UISprite LanguageEnCheckSprite;
	public UISprite ButtonLanguageJpCheckSprite;
	public UISprite ButtonLanguageEnCheckSprite;
	
	/// <summary>
	/// Stays true until those defaults are captured, so they are captured once.
	/// </summary>
	private bool init = true;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start()
	{
		InitSetting();
		InitLanguage();
		InitButtonLanguage();
	}
	
	private void InitSetting()
	{
		// Text language uses GetLanguageIsJapanese(false); button language is the separate setting
		// queried with true.
		if(MainManager.instance.GetLanguageIsJapanese(false))
		{
			notificationLabel.spriteName = "tx_setting_5";	
			soundLabel.spriteName = "tx_setting_4";
			languageLabel.spriteName = "tx_setting_11";
			buttonLanguageLabel.spriteName = "tx_setting_9";
			nameInputLabel.spriteName = "tx_setting_13";
			catNameLabel.spriteName = "tx_setting_15";
			nameInputButtonLabel.text = "確認・変更";
			helpLabel.spriteName = "tx_setting_17";
		}
		else
		{
			notificationLabel.spriteName = "tx_setting_3";	
			soundLabel.spriteName = "tx_setting_2";
			languageLabel.spriteName = "tx_setting_10";
			buttonLanguageLabel.spriteName = "tx_setting_8";
			nameInputLabel.spriteName = "tx_setting_12";
			catNameLabel.spriteName = "tx_setting_14";			
			nameInputButtonLabel.text = "Change";
			helpLabel.spriteName = "tx_setting_16";
		}
	
		// Runs on every text-language change as well as at Start.
		InitChangeDeviceCodeText();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Polled each frame so the checks follow SaveData and PlayerPrefs even when they change
		// elsewhere.
		MuteButtonSpriteUpdate();
		NotificationSpriteUpdate();
		NameDispSpriteUpdate();
	}

	private void ToggleMute()
	{
		// Flips the flag, then starts or stops the background music to match; the sound check is
		// visible while sound is not muted.
		SaveData.instance.data.muteFlag = (SaveData.instance.data.muteFlag ? false : true);
		
		MuteButtonSpriteUpdate();

		if(SaveData.instance.data.muteFlag == false)
		{
			MainManager.instance.bgm.Play();
		}
		else
		{
			MainManager.instance.bgm.Stop();
		}
	}
	
	private void MuteButtonSpriteUpdate()
	{
		// While settingLogoFade is set, the check sprites keep their current state.
		if(settingLogoFade == true) return;

		if(SaveData.instance.data.muteFlag == false)
		{
			// The activeSelf test skips SetActive when the state already matches.
			if(SoundCheckSprite.gameObject.activeSelf == false) SoundCheckSprite.gameObject.SetActive(true);
		}
		else if(SoundCheckSprite.gameObject.activeSelf == true)
		{
			SoundCheckSprite.gameObject.SetActive(false);
		}
	}

	private void ToggleNotification()
	{
		SaveData.instance.data.notificationFlag = (SaveData.instance.data.notificationFlag ? false : true);

		NotificationSpriteUpdate();
	}
	
	private void NotificationSpriteUpdate()
	{
		if(settingLogoFade == true) return;
		
		if(SaveData.instance.data.notificationFlag == false)
		{
			if(NotificationCheckSprite.gameObject.activeSelf == false) NotificationCheckSprite.gameObject.SetActive(true);
		}
		else if(NotificationCheckSprite.gameObject.activeSelf == true)
		{
			NotificationCheckSprite.gameObject.SetActive(false);
		}
	}

	public static bool SettingNameDispFlag
	{
		// Defaults to 1, so names are shown when the key has never been written.
		get { return PlayerPrefs.GetInt(SettingNameDispKey, 1) == 1; }
		set { PlayerPrefs.SetInt(SettingNameDispKey, value ? 1 : 0); }
	}

	private void ToggleNameDisp()
	{
		SettingNameDispFlag = !SettingNameDispFlag;
		NameDispSpriteUpdate();
	}

	private void NameDispSpriteUpdate()
	{
		if(settingLogoFade == true) return;

		nameDispCheckSprite.gameObject.SetActive(SettingNameDispFlag);
	}

	private void InitLanguage()
	{
		LanguageSpriteUpdate();
	}
	
	private void SetJpLanguage()
	{
		// Does nothing when Japanese is already selected, so repeated taps skip the retranslation.
		if(MainManager.instance.GetLanguageIsJapanese(false)) return;
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageJapanese);
		// After storing the choice, all sprites are retranslated, then InitSetting redoes this
		// screen's labels and device-code text before the checks move.
		MainManager.instance.AllSpriteTranslationJapanese(false, false);
		
		InitSetting();
		LanguageSpriteUpdate();
	}
	
	private void SetEnLanguage()
	{
		if(MainManager.instance.GetLanguageIsJapanese(false) == false) return;
		PlayerPrefs.SetInt(MainManager.settingLanguageKey, MainManager.languageEnglish);
		MainManager.instance.AllSpriteTranslationEnglish(false, false);
		
		InitSetting();
		LanguageSpriteUpdate();
	}

	private void LanguageSpriteUpdate()
	{
		if(settingLogoFade == true)
		{
			return;
		}

		if(MainManager.instance.GetLanguageIsJapanese(false) == true)
		{
			if(LanguageJpCheckSprite.gameObject.activeSelf == false)
			{
				LanguageJpCheckSprite.gameObject.SetActive(true);
			}
			if(LanguageEnCheckSprite.gameObject.activeSelf == true)
			{
				LanguageEnCheckSprite.gameObject.SetActive(false);
			}
		}
		else
		{
			if(LanguageJpCheckSprite.gameObject.activeSelf == true)
			{
				LanguageJpCheckSprite.gameObject.SetActive(false);
			}
			if(LanguageEnCheckSprite.gameObject.activeSelf == false)
			{
				LanguageEnCheckSprite.gameObject.SetActive(true);
			}
		}
	}

	private void InitButtonLanguage()
	{	
		ButtonLanguageSpriteUpdate();
	}
	
	private void SetJpButtonLanguage()
	{
		// Button language is stored under its own key and passed true to MainManager, so it
		// changes apart from the text language; InitSetting is not rerun here.
		if(MainManager.instance.GetLanguageIsJapanese(true)) return;
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageJapanese);
		MainManager.instance.AllSpriteTranslationJapanese(false, true);
		
		ButtonLanguageSpriteUpdate();
	}
	
	private void SetEnButtonLanguage()
	{
		if(MainManager.instance.GetLanguageIsJapanese(true) == false) return;
		PlayerPrefs.SetInt(MainManager.settingButtonLanguageKey, MainManager.languageEnglish);
		MainManager.instance.AllSpriteTranslationEnglish(false, true);
		
		ButtonLanguageSpriteUpdate();
	}

	private void ButtonLanguageSpriteUpdate()
	{
		if(settingLogoFade == true)
		{
			return;
		}

		if(MainManager.instance.GetLanguageIsJapanese(true) == true)
		{
			if(ButtonLanguageJpCheckSprite.gameObject.activeSelf == false)
			{
				ButtonLanguageJpCheckSprite.gameObject.SetActive(true);
			}
			if(ButtonLanguageEnCheckSprite.gameObject.activeSelf == true)
			{
				ButtonLanguageEnCheckSprite.gameObject.SetActive(false);
			}
		}
		else
		{
			if(ButtonLanguageJpCheckSprite.gameObject.activeSelf == true)
			{
				ButtonLanguageJpCheckSprite.gameObject.SetActive(false);
			}
			if(ButtonLanguageEnCheckSprite.gameObject.activeSelf == false)
			{
				ButtonLanguageEnCheckSprite.gameObject.SetActive(true);
			}
		}
	}

	private void Open()
	{
		// Visibility of the window is driven only through openFlag.
		window.openFlag = true;
	}
	
	private void Close()
	{
		window.openFlag = false;
	}
	
	private void OpenPlivacyPolicy()
	{
		// Opens the privacy policy page outside the game.
		Application.OpenURL("http://studio.example/policy.html");
	}
	
	private void InitChangeDeviceCodeText()
	{
		// Defaults are read before any English override below, so they keep the scene values even
		// when the first call is in English.
		if(init)
		{
			defaultTitleScl = deviceChangeCodeTitleLabel.transform.localScale;
			defaultDesScl = deviceChangeCodeDesLabel.transform.localScale;
			defaultDesPos = deviceChangeCodeDesLabel.transform.localPosition;
			
			init = false;
		}
		
		if(MainManager.instance.GetLanguageIsJapanese(false))
		{
			deviceChangeCodeTitleLabel.text = "データ引き継ぎ";
			deviceChangeCodeDesLabel.text = "機種変更を行う際に、ゲームデータを引き継いでプレイすることができます。";

			deviceChangeCodeTitleLabel.transform.localScale = defaultTitleScl;
			deviceChangeCodeDesLabel.transform.localScale = defaultDesScl;
			deviceChangeCodeDesLabel.transform.localPosition = defaultDesPos;
		}
		else
		{
			deviceChangeCodeTitleLabel.text = "Game data at device change";
			deviceChangeCodeDesLabel.text = "Game data is preserved. User can continue playing after changing device model!";

			var changeTitleScl = deviceChangeCodeTitleLabel.transform.localScale;
			// English text uses fixed sizes: title x scale 26, description scale 20 by 21 and
			// description y 3.5, keeping each vector's other components.
			changeTitleScl.x = 26f;
			deviceChangeCodeTitleLabel.transform.localScale = changeTitleScl;

			var changeDesScl = deviceChangeCodeDesLabel.transform.localScale;
			changeDesScl.x = 20f;
			changeDesScl.y = 21f;
			deviceChangeCodeDesLabel.transform.localScale = changeDesScl;

			var changeDesPos = deviceChangeCodeDesLabel.transform.localPosition;
			changeDesPos.y = 3.5f;
			deviceChangeCodeDesLabel.transform.localPosition = changeDesPos;
		}
	}
	
	private void OpenNameInputWindow()
	{
		// Hands off to the name input window; nothing is saved here.
		nameInputWindow.Open();
	}
}
