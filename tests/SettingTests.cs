/*
 * Checks the settings window and the stage controls: a typed name kept over a restart, switching
 * to Japanese and keeping it, mute, the ad requests the map and a stage make, the speed-up button
 * and a unit effect that plays once. Text is typed through an Example.Host script line, and
 * sprites and labels are found by name.
 */
using System.Collections.Generic;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

public class SettingTests : GameTest
{
	[Fact]
	public void ATypedNameIsKeptAcrossARestart()
	{
		Map();
		Tap("Settings");
		Tap("SettingWindow/Name");
		new Example.Host(System.IO.TextWriter.Null).Run("type NameInputWindow/Input Mika");
		Tap("NameInputWindow/OK");
		// OK closes the name window and saves the name, since the Restart loads Mika.
		Assert.Null(Example.Host.Find("NameInputWindow"));

		Restart();
		Assert.Equal("Mika", SaveData.instance.data.userName);
	}

	[Fact]
	public void ALanguageSwitchRetranslatesTheWindowAndTheScreenAndLasts()
	{
		Map();
		Tap("Settings");
		Assert.Equal("Change", Named<UILabel>("nameInputButtonLabel").text);
		Assert.Equal("tx_map", Named<UISprite>("Title").spriteName);

		// Japanese swaps the window's labels and sprites and the map's title, which gains _jp. The
		// logo keeps logo_play until ButtonJapanese is tapped.
		Tap("Japanese");
		Assert.Equal("確認・変更", Named<UILabel>("nameInputButtonLabel").text);
		Assert.Equal("tx_setting_4", Named<UISprite>("soundLabel").spriteName);
		Assert.Equal("データ引き継ぎ", Named<UILabel>("deviceChangeCodeTitleLabel").text);
		Assert.Equal("tx_map_jp", Named<UISprite>("Title").spriteName);
		Assert.Equal("logo_play", Named<UISprite>("Logo").spriteName);
		Tap("ButtonJapanese");
		Assert.Equal("logo_play_jp", Named<UISprite>("Logo").spriteName);

		// After a restart into the map, both sprites and the label are still Japanese.
		Restart("StageSelect000");
		Engine.Run(2);
		Assert.Equal("tx_map_jp", Named<UISprite>("Title").spriteName);
		Assert.Equal("logo_play_jp", Named<UISprite>("Logo").spriteName);
		Assert.Equal("確認・変更", Named<UILabel>("nameInputButtonLabel").text);
	}

	[Fact]
	public void MuteStopsTheMusicAndUnmutePlaysIt()
	{
		Map();
		Assert.True(MainManager.instance.bgm.isPlaying);
		Tap("Settings");
		Tap("Sound");
		Assert.False(MainManager.instance.bgm.isPlaying);
		Assert.True(SaveData.instance.data.muteFlag);
		// Muting stops the music, sets muteFlag and hides the check sprite, and a second tap plays
		// the music again.
		Assert.False(Named<UISprite>("SoundCheckSprite").gameObject.activeSelf);
		Tap("Sound");
		Assert.True(MainManager.instance.bgm.isPlaying);
	}

	[Fact]
	public void TheMapTurnsAdsOnAndAStageTurnsThemOff()
	{
		Map();
		Cross.Android.Ad.AdController ads = Named<Cross.Android.Ad.AdController>("adController");
		// The map's last two requests are Close and then Play(True, True), while a stage load only
		// closes.
		Assert.Equal(new[] { "Close", "Play(True, True)" }, ads.asked.GetRange(ads.asked.Count - 2, 2));
		ads.asked.Clear();
		WorldManager.SetStageNumber(13);
		Engine.Load("Stage");
		Engine.Run(2);
		Assert.Equal(new[] { "Close" }, ads.asked);
	}

	[Fact]
	public void TheGameRunsFourTimesFasterOnlyWhileSpeedUpIsHeld()
	{
		Start();
		WorldManager.SetStageNumber(13);
		Engine.Load("Stage");
		Engine.Run(2);
		GameObject button = Example.Host.Find("SpeedUp");
		// Holding the button sets timeScale to 4 by the next frame, and releasing it sets it back
		// to 1.
		Engine.Press(button, true);
		Engine.Run(1);
		Assert.Equal(4f, Time.timeScale);
		Engine.Press(button, false);
		Engine.Run(1);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheUnitEffectPlaysOnceAndCallsBackAtItsEnd()
	{
		Start();
		WorldManager.SetStageNumber(13);
		Engine.Load("Stage");
		Engine.Run(2);
		GameObject prefab = new GameObject("Spark");
		// 15 frames at 30 fps last half a second, or 30 frames of the run. The callback has not
		// run after 20 frames but has by 40, and the effect then hides and never calls again.
		prefab.AddComponent<SsSprite>().Animation = new SsAnimation { frameCount = 15, fps = 30 };
		Engine.RegisterResource("Effects/Spark", prefab);
		UnitEffectManager effect = ((BlockManager)Object.FindObjectOfType(typeof(BlockManager))).blocks[0, 0].unitEffectManager;

		int calls = 0;
		effect.SetEfect("Effects/Spark", () => calls++);
		effect.Play();
		Assert.True(effect.ssSpriteEffect.gameObject.activeSelf);
		Engine.Run(20);
		Assert.Equal(0, calls);
		Engine.Run(20);
		Assert.Equal(1, calls);
		Assert.False(effect.ssSpriteEffect.gameObject.activeSelf);
		Engine.Run(60);
		Assert.Equal(1, calls);
	}
}
