/*
 * Lets the player drag and pinch-zoom a background on a 480 by 800 display. One finger pans the
 * move object, two fingers scale the scale object, and CheckDisplay keeps the pan within the
 * background's edges every frame. Input is ignored while any MessageWindow is open. The first
 * touch after a window closes re-anchors the drag so the view doesn't jump. A pinch can overshoot
 * the zoom up to 1.5, and it eases back to 1 once the pinch ends.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour
{

	private const float MaxScale = 1.0f;
	private const float MaxPlusScale = 0.5f;
	private const float Ineritia = 0.2f;

	private float MinScale = 1.0f;
	
	private const float DisplaySizeX = 480f;
	private const float DisplaySizeY = 800f;
	
	private bool pinchFlag = false;
	private Vector3 catchPos;
	private Vector3 touchPos;
	private float distance = 0f;
	private Vector3 pos;
	private Touch touch;
	private Touch touch2;
	private Vector3 defaultScale;
	
	public GameObject move;
	public GameObject scale;
	public GameObject background;
	private int pinchStopFrame = 0;
	private MessageWindow[] messageWindowList;
	private bool prevMessageFlag;

	void Start ()
	{
		defaultScale = background.transform.localScale;
		
		// MinScale is the larger ratio, so the scaled background covers both axes. A 960 by 1000
		// background gives 0.5 and 0.8, so MinScale is 0.8.
		float scalex = DisplaySizeX / defaultScale.x;
		float scaley = DisplaySizeY / defaultScale.y;
		
		
		if (scalex > scaley) {
			MinScale = scalex;	
		}
		else {
			MinScale = scaley;		
		}
		// FindObjectsOfTypeAll also returns inactive windows, so windows that open later are still
		// checked.
		messageWindowList = Resources.FindObjectsOfTypeAll( typeof(MessageWindow) ) as MessageWindow[];
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
		if( messageWindowList != null )
		{
			for( int i = 0 , max = messageWindowList.Length; i < max; i++ )
			{
				if( messageWindowList[ i ] == null )
				{
					continue;
				}
				if( messageWindowList[ i ].openFlag )
				{
					prevMessageFlag = true;
					CheckDisplay();
					return;
				}
			}
		}
		UpdateCatch();
		CheckDisplay();
	}
	
	void UpdateCatch()
	{
		
		//カメラ情報変更系
		
		touchPos = Vector3.zero;
		bool catchFlg = false;
		float dist = 0.0f ;
		//タッチ位置座標取得

		if (Input.touchCount > 0 ) {
			touch = Input.GetTouch(0);
			touchPos = touch.position;
			catchFlg = true;
			
			if( touch.phase == TouchPhase.Began )
			{
				catchPos = Vector3.zero;
				catchPos = touch.position;
			}
			
			if( prevMessageFlag )
			{
				prevMessageFlag = false;
				pinchStopFrame = 2;
				catchPos = Vector3.zero;
				catchPos = touch.position;
			}
			
			if ( Input.touchCount > 1 ) {

				touch2 = Input.GetTouch(1);
				
				float tempdist = Vector2.Distance(touchPos, touch2.position);
				
				// Any finger lifting or landing suspends the pinch for two frames. This lets the
				// stored distance reset instead of causing a sudden scale jump.
				if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || touch2.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began ) pinchStopFrame = 2;
				if ( pinchStopFrame > 0 ) {pinchStopFrame--; pinchFlag = false;}
				
				// dist is the previous distance minus the current one, positive when the fingers
				// close. Closing by 40 pixels lowers the scale by 40 * 0.0075 = 0.3.
				if (!pinchFlag) dist = 0.0f;
				else dist = distance - tempdist;
				
				distance = tempdist;
				
				pinchFlag = true;
			}
			else {
				// Dropping back to one finger re-anchors the drag at that finger, so the pan
				// doesn't jump.
				if (pinchFlag) catchPos = touchPos;	
				pinchFlag = false;
			}
		}
		
		if (catchFlg) {
			if (pinchFlag) {
				if ( dist != 0.0f ) {
					scale.transform.localScale -= Vector3.one * dist * 0.0075f;
					
					if ( scale.transform.localScale.x < MinScale ) scale.transform.localScale = Vector3.one * MinScale;
					else if ( scale.transform.localScale.x > MaxScale + MaxPlusScale ) scale.transform.localScale = Vector3.one * (MaxScale + MaxPlusScale);
				}
			} else {
				pos = touchPos - catchPos;
				// Dividing by the scale keeps the content under the finger at any zoom.
				move.transform.localPosition += pos / scale.transform.localScale.x;
				catchPos = touchPos;
			}
		}
		else pinchFlag = false;
	}
	
	void CheckDisplay()
	{
		if (!pinchFlag) {
			if ( scale.transform.localScale.x > MaxScale ) {
				// Eases any overshoot back by 20% per frame. From 1.5 the step is 0.1, giving 1.4,
				// and the scale snaps to 1 once the step falls below 0.00001.
				float tempScale = (scale.transform.localScale.x - MaxScale) * Ineritia;
				scale.transform.localScale = (scale.transform.localScale.x - tempScale) * Vector3.one;	
				if ( 0.00001f > tempScale ) scale.transform.localScale = Vector3.one * MaxScale;
			}
		}
		
		pos = move.transform.localPosition;
		// Half of the background's overflow past the display, in unscaled units. A 960-wide
		// background at scale 1 allows x from -240 to 240.
		float moveX = (defaultScale.x * scale.transform.localScale.x - DisplaySizeX) * 0.5f / scale.transform.localScale.x;
		float moveY = (defaultScale.y * scale.transform.localScale.y - DisplaySizeY) * 0.5f / scale.transform.localScale.y;
		if ( pos.x < -moveX ) {
			pos.x = -moveX;
		}
		else if ( pos.x > moveX ) {
			pos.x = moveX;	
		}
		if ( pos.y < -moveY ) {
			pos.y = -moveY;
		}
		else if ( pos.y > moveY ) {
			pos.y = moveY;	
		}
		move.transform.localPosition = pos;
	}
	
	private void Test()
	{
		Debug.Log( "タッチ！" );
	}
}
