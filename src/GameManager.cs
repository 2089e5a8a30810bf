using UnityEngine;

/// <summary>
/// The base of a stage's manager: the board, the counters and the result.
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

	/// <summary>Lays out the stage's board.</summary>
	public void Init()
	{
		blockManager.CreateBlocks();
	}

	protected void Update()
	{
	}

	public void Stop()
	{
	}

	public void StopFinish()
	{
	}
}
