using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's manager on the persistent Main object: the text and button languages, the sprite
/// translation, sound effects and BGM, information dialogs.
/// </summary>
public class MainManager : MonoBehaviour
{
	public const string settingLanguageKey = "SettingLanguageKey";
	public const string settingButtonLanguageKey = "SettingButtonLanguageKey";
	public const int languageJapanese = 0;
	public const int languageEnglish = 1;
	const string japaneseSuffix = "_jp";

	public static MainManager instance;

	public bool debugFlag;
	public bool clearFlag;
	public AudioSource bgm;

	/// <summary>
	/// Sprite names that have a Japanese variant, named with "_jp" after them.
	/// </summary>
	[SerializeField]
	List<string> japaneseSpriteNames = new List<string>();
	[SerializeField]
	MessageWindow informationWindow;

	AudioSource[] sounds;

	public enum SoundType
	{
		BuyItem,
		FallFinish,
		GameOver,
		GetDiamond,
		GetExp,
		RainbowBlockCreate,
		SpecialBlockCreate,
		SpecialMixBomb,
		SpecialMixLine,
		StageClear,
		Star,
		UseHammer,
	}

	public enum BgmType
	{
		BgmGame,
		BgmMap,
	}

	/// <summary>
	/// The first Main object lives on through scene loads; the copy each later scene holds removes
	/// itself.
	/// </summary>
	void Awake()
	{
		if(instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		sounds = new AudioSource[Enum.GetValues(typeof(SoundType)).Length];
		for(int i = 0; i < sounds.Length; i++)
		{
			GameObject sound = new GameObject(((SoundType)i).ToString());
			sound.transform.parent = transform;
			sounds[i] = sound.AddComponent<AudioSource>();
		}
	}

	#region 言語
	public bool GetLanguageIsJapanese()
	{
		return GetLanguageIsJapanese(false);
	}

	/// <summary>
	/// The button language when button is true, else the text language: as set in the settings,
	/// else Japanese in Japan.
	/// </summary>
	public bool GetLanguageIsJapanese(bool button)
	{
		string key = button ? settingButtonLanguageKey : settingLanguageKey;
		if(PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetInt(key) == languageJapanese;
		}
		return Global.country == "JP";
	}

	/// <summary>
	/// With all, every sprite of the screen follows its own language setting (text or button), as a
	/// scene starts; otherwise the button sprites (button) or the text sprites turn Japanese.
	/// </summary>
	public void AllSpriteTranslationJapanese(bool all, bool button)
	{
		Translate(all, button, true);
	}

	/// <summary>
	/// As AllSpriteTranslationJapanese, turning the chosen sprites English.
	/// </summary>
	public void AllSpriteTranslationEnglish(bool all, bool button)
	{
		Translate(all, button, false);
	}

	/// <summary>
	/// A sprite counts as a button sprite when it or one of its parents takes taps (has a
	/// BoxCollider).
	/// </summary>
	void Translate(bool all, bool button, bool japanese)
	{
		foreach(UISprite sprite in Resources.FindObjectsOfTypeAll(typeof(UISprite)))
		{
			bool isButton = IsButton(sprite.transform);
			if(!all && isButton != button)
			{
				continue;
			}
			bool toJapanese = all ? GetLanguageIsJapanese(isButton) : japanese;
			string name = sprite.spriteName.EndsWith(japaneseSuffix) ? sprite.spriteName.Substring(0, sprite.spriteName.Length - japaneseSuffix.Length) : sprite.spriteName;
			if(japaneseSpriteNames.Contains(name))
			{
				sprite.spriteName = toJapanese ? name + japaneseSuffix : name;
			}
		}
	}
	static bool IsButton(Transform transform)
	{
		return transform != null && (transform.GetComponent<BoxCollider>() != null || IsButton(transform.parent));
	}
	#endregion

	#region サウンド
	public void PlaySound(SoundType type)
	{
		PlaySound(type, false);
	}

	/// <summary>
	/// oneShot marks sounds that many blocks may start at once; each plays on its own source
	/// either way. Nothing plays while muted.
	/// </summary>
	public void PlaySound(SoundType type, bool oneShot)
	{
		if(SaveData.instance.data.muteFlag)
		{
			return;
		}
		sounds[(int)type].Play();
	}

	/// <summary>
	/// Starts the scene's BGM over, unless muted. Both types play on bgm.
	/// </summary>
	public void SetBGM(BgmType type)
	{
		bgm.Stop();
		if(!SaveData.instance.data.muteFlag)
		{
			bgm.Play();
		}
	}
	#endregion

	/// <summary>
	/// Opens the information window the first time a dialog is asked for; SaveData keeps which
	/// dialogs were seen.
	/// </summary>
	public void OpenInformationDialog(int index)
	{
		if(informationWindow == null || SaveData.instance.GetDialogOkIdList(index))
		{
			return;
		}
		SaveData.instance.SaveDialogOkIdList(index, true);
		informationWindow.Open();
	}

	/// <summary>
	/// Login while no Facebook user is signed in, share once one is.
	/// </summary>
	public string GetFacebookButtonLabel()
	{
		bool japanese = GetLanguageIsJapanese(true);
		if(string.IsNullOrEmpty(FB.UserId))
		{
			return japanese ? "Facebookにログイン" : "Log in to Facebook";
		}
		return japanese ? "Facebookでシェア" : "Share on Facebook";
	}
}
