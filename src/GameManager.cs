using UnityEngine;

/// <summary>
/// The base of a stage's manager: the board, the counters, the result, and the pause that the menu
/// and the shops put play in.
/// </summary>
public class GameManager : MonoBehaviour
{
	public BlockManager blockManager;
	public TimeGauge timeGauge;
	public bool resultFlag;
	public ResultWindow resultWindow;
	public UISprite clearLogo;
	public UISprite gameOverLogo;
	public Score score;
	public MessageWindow menuWindow;

	bool stopped;

	/// <summary>
	/// The stage's board, a score of nothing and no result yet.
	/// </summary>
	public void Init()
	{
		resultFlag = false;
		score.currentValue = 0;
		blockManager.CreateBlocks();
	}

	/// <summary>
	/// While play is paused the board takes no swaps, whatever else turned it on.
	/// </summary>
	protected void Update()
	{
		if(stopped)
		{
			blockManager.stopFlag = true;
		}
	}

	/// <summary>
	/// Pauses play: game time stands still and the board takes no swaps.
	/// </summary>
	public void Stop()
	{
		stopped = true;
		Time.timeScale = 0f;
		blockManager.stopFlag = true;
	}

	/// <summary>
	/// Resumes play and closes the menu.
	/// </summary>
	public void StopFinish()
	{
		stopped = false;
		Time.timeScale = 1f;
		blockManager.stopFlag = false;
		menuWindow.openFlag = false;
	}
}
