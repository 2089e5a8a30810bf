/*
 * Sets up one stage button on a stage-select screen from its object name: digit sprites, frame
 * style for the world mode, lock state and stars. Init must keep its order, since InitLock and
 * InitStar read stageIndex and InitStar also reads unlockFlag. An unlocked button sends taps
 * through TouchMessage to LoadStage, which stores the stage number and opens the ready window.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageIcon : MonoBehaviour {

	int stageIndex;
	public UISprite num1;
	public UISprite num2;
	public UISprite num3;
	public UISprite sprite;
	public GameObject lockIcon;
	bool clearFlag;
	public GameObject lockObject;
	
	public UISprite star1;
	public UISprite star2;
	public UISprite star3;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void Init()
	{
		InitStageIndex();
		InitLock();
		InitStar();
	}



	// Update is called once per frame
	void Update () 
	{

	}

	void LoadStage()
	{
		WorldManager.SetStageNumber(stageIndex);
		StageSelectManager stageSelectManager = (StageSelectManager) FindObjectOfType(typeof(StageSelectManager));
		stageSelectManager.OpenReadyWindow(clearFlag);
	}

	void InitStageIndex()
	{
		// The object name must parse as an integer; stages beyond the world's total hide the
		// button.
		stageIndex = int.Parse(gameObject.name);
		if(stageIndex > WorldManager.GetStageTotal())
		{
			gameObject.SetActive(false);
			return;
		}
		
		// Stage 7 shows only num1, centred at x 0; stage 42 shows num2 at -12 and num1 at 12;
		// three-digit stages keep the prefab layout.
		if(stageIndex  < 10)
		{
			num3.gameObject.SetActive(false);
			num2.gameObject.SetActive(false);
			num1.transform.localPosition = new Vector3
			(
				0,
				num1.transform.localPosition.y,
				num1.transform.localPosition.z
			);
		}
		else if(stageIndex  < 100)
		{
			num3.gameObject.SetActive(false);
			num2.transform.localPosition = new Vector3
			(
				-12,
				num1.transform.localPosition.y,
				num1.transform.localPosition.z
			);
			num1.transform.localPosition = new Vector3
			(
				12,
				num1.transform.localPosition.y,
				num1.transform.localPosition.z
			);
		}
		// Each digit sprite takes one decimal place, so stage 123 gives num_1, num_2 and num_3.
		num3.spriteName = "num_" + (stageIndex / 100) % 10;
		num2.spriteName = "num_" + (stageIndex / 10) % 10;
		num1.spriteName = "num_" + (stageIndex / 1) % 10;
		
		if(WorldManager.worldMode == WorldManager.Mode.Normal)
		{
			// Frames cycle every 100 stages through five styles: 1–100 give index 1, 401–500 give
			// 5 (frame_10), and 501 wraps back to 1.
			int index = (((stageIndex - 1) / 100) % 5  )  + 1;
			if(index == 5)
			{
				sprite.spriteName = "frame_10";
			}
			else
			{
				sprite.spriteName = "frame_6_" + index;
			}
			
			lockIcon.GetComponent<UISprite>().spriteName = "frame_6_lock";
			// Every 20th stage overrides the cycled frame.
			if(stageIndex %20 == 0)
			{
				sprite.spriteName = "frame_6_8";
			}
		}
		else if(WorldManager.worldMode == WorldManager.Mode.Difficult)
		{
			sprite.spriteName = "frame_6_5";
			lockIcon.GetComponent<UISprite>().spriteName = "frame_6_lock2";
		}
		else
		{
			sprite.spriteName = "frame_6_7";
			lockIcon.GetComponent<UISprite>().spriteName = "frame_6_lock3";
		}
		
	}

	public bool unlockFlag
	{
		get;private set;
		
	}
	void InitLock()
	{

		List<int> stageStars = WorldManager.GetStageStars();
		int stageStarsCount = WorldManager.GetStageStarsCount();
		string stageName = WorldManager.GetStageName();

		// stageStars is zero-based, so a stage's own result is at stageIndex-1 and the previous
		// stage's at stageIndex-2. Stage 5 unlocks when stageStars[3] > 0 and counts as cleared
		// when stageStars[4] > 0; stage 1 skips the previous-stage check.
		unlockFlag |= stageIndex == 1; 

		if(stageIndex - 1 - 1 >= 0 && stageIndex - 1 - 1 < stageStarsCount)
		{
			unlockFlag = stageStars[stageIndex - 1 - 1] > 0; 
		}
		
		clearFlag = false;

		if(stageIndex - 1 >=0 && stageIndex - 1 < stageStarsCount)
		{
			clearFlag = stageStars[stageIndex - 1 ] > 0; 
		}
		
		if(unlockFlag)
		{
			if(lockIcon.activeSelf)
			{
				lockIcon.SetActive(false);
			}
			if(WorldManager.worldMode == WorldManager.Mode.Difficult)
			{
				if(clearFlag)
				{
					sprite.spriteName = "frame_6_6";
				}
				else
				{
					sprite.spriteName = "frame_6_5";
				}
			}
			TouchMessage touchMessage = GetComponent<TouchMessage>();
			// Reuses the first send slot, or adds one if the list is empty.
			if(touchMessage.sendObjects.Count <= 0)
			{
				touchMessage.sendObjects.Add(new TouchMessage.SendObject());
			}
			touchMessage.sendObjects[0].sendObject = gameObject;
			touchMessage.sendObjects[0].methodName = "LoadStage";
			
		}
		else
		{
			if(!lockIcon.activeSelf)
			{
				lockIcon.SetActive(true);
			}
			// A locked button is drawn black with no digits, and losing TouchMessage makes it
			// ignore taps.
			sprite.color = new Color(0, 0,0, 1);
			num1.gameObject.SetActive(false);
			num2.gameObject.SetActive(false);
			num3.gameObject.SetActive(false);
	
			Destroy(GetComponent<TouchMessage>());
	
		}
		
		// lockObject is shown only for cleared stages.
		if(clearFlag)
		{
			if(!lockObject.activeSelf)
			{
				lockObject.SetActive(true);
			}
		}
		else
		{
			if(lockObject.activeSelf)
			{
				lockObject.SetActive(false);
			}
		}
		
	}

	public int starTotal
	{
		get; private set;
	}
	void InitStar()
	{
		List<int> stageStars = WorldManager.GetStageStars();
		int stageStarsCount = WorldManager.GetStageStarsCount();

		// If the stage has no record, starTotal keeps its current value.
		if(stageIndex - 1 < stageStarsCount)
		{
			starTotal = stageStars[stageIndex - 1];
		}

		if(unlockFlag)
		{
			// Each star lights once starTotal reaches its position, so 2 stars light star1 and
			// star2.
			if(starTotal >= 1)
			{
				star1.spriteName = "star_1";
			}
			if(starTotal >= 2)
			{
				star2.spriteName = "star_1";
			}
			if(starTotal >= 3)
			{
				star3.spriteName = "star_1";
			}
		}
		else
		{
			star1.gameObject.SetActive(false);
			star2.gameObject.SetActive(false);
			star3.gameObject.SetActive(false);
		}
	}
}
