/*
 * Draws a steering-wheel texture in OnGUI, rotated about its centre, and turns one left-side touch
 * into a steer value for GameManager. UpdateSettings places the wheel by screen width and an
 * anchor point, producing rect and pivot. Each Update runs detectSteeringGesture, which compares
 * the touch's quadrant and position around the pivot with the previous frame to pick currentDir
 * and steeringSpeed. OnGUI then advances or recentres angle, draws, and sends angle*0.004.
 * detectSteeringGesture2 with getAngle and getQuadrant is another way to turn the wheel, by the
 * measured angle change around the pivot.
 */
using UnityEngine;

/*
	Just a Wheel Sprite with a touch area.
*/

public class SteeringWheel : MonoBehaviour {
	
	public Texture2D texture;
	/// <summary>
	/// Rotation in degrees, held within ±540 (one and a half turns each way) while steering.
	/// </summary>
	public float angle;

	public Vector2 size = new Vector2(128,128);
	
	/// <summary>
	/// Offset of the wheel centre from the anchor point, in GUI coordinates where y grows downward.
	/// </summary>
	public Vector2 relativePosition = new Vector2(0, 0);
	public Vector2 pos = new Vector2(0, 0);

	/// <summary>
	/// rect and pivot are in GUI coordinates, whereas touch positions count y from the bottom;
	/// hence the Screen.height-pivot.y comparisons.
	/// </summary>
	public Rect rect;
	public Vector2 pivot;

	private Vector2 lastTouchPos = new Vector2(0,0);
	private Vector2 startTouchPos = new Vector2(0,0);
	private int rotateDir;
	private int startDir;

	/// <summary>
	/// Set to half a second after the steering touch ends.
	/// </summary>
	public float steeringEndTime;

    public AlignmentScreenpoint ScreenpointToAlign = AlignmentScreenpoint.TopLeft;

	private bool steering;
	
	private TouchRegion lastPos = TouchRegion.None;
	private TouchRegion currentPos = TouchRegion.None;
	
	private SteeringDir currentDir = SteeringDir.None;
	
	/// <summary>
	/// Extra degrees added per OnGUI step on top of deltaTime*40; it is replaced by steeringAccel
	/// whenever the touch moves.
	/// </summary>
	private float steeringSpeed = 0.01f; //0.01 default!!!
	private float steeringAccel;
	private float steeringSensitivity = 0.01f; //0.01 default!!
	
	private bool settingsActive = false;
	
	private int steeringPosX;
	private int steeringPosY;
	
	private bool[] quadrantTouched;
	private float startAngle;

	private GameManager gameManager;
	
	// Use this for initialization
	public void Start () {
		gameManager = (GameManager) FindObjectOfType(typeof(GameManager));
		steeringPosX = PlayerPrefs.GetInt("steeringPosX", 30);
		steeringPosY = -PlayerPrefs.GetInt("steeringPosY", 30);
		steeringPosX= 30;
		steeringPosY= -30;
		
		settingsActive = false;
		
		steeringEndTime = 0;
		
		// Sensitivity is loaded from PlayerPrefs before the layout is computed.
		updateSteeringSensitivity();
		
		UpdateSettings();
	}
	
	public void updateSteeringPos () {
		UpdateSettings();
	}
	
	public void updateTextureSize(){
		steeringPosX = PlayerPrefs.GetInt("steeringPosX", 30);
		steeringPosY = -PlayerPrefs.GetInt("steeringPosY", 30);
		
		steeringPosX= 30;
		steeringPosY= -30;
		
		//smartfon HTC hero
		if (Screen.width <= 320){
			size = new Vector2(155,155);
			// On a 320-wide screen, x = 30-20+77 = 87, and half the size is 77.5, so the wheel's
			// edge sits 9.5 px from the anchor.
			relativePosition.x = steeringPosX-20+77;
			relativePosition.y = steeringPosY+20+-77;
		}
		
		//smartfon samsung i900
		else if (Screen.width <= 600){
			size = new Vector2(200,200);
			relativePosition.x = steeringPosX-10+100;
			relativePosition.y = steeringPosY+10+-100;
		}
		
		//480p
		else if (Screen.width > 600 && Screen.width <= 900){
			size = new Vector2(286,286);
			relativePosition.x = steeringPosX+0+143;
			relativePosition.y = steeringPosY+0+-143;
		}
		//720p
		else if (Screen.width > 900 && Screen.width <= 1024){
			size = new Vector2(332,332);
			
			relativePosition.x = steeringPosX+0+166;
			relativePosition.y = steeringPosY+0+-166;
		}
		//1080p
		else if (Screen.width > 1024){
			size = new Vector2(384,384);
			
			relativePosition.x = steeringPosX+0+192;
			relativePosition.y = steeringPosY+0+-192;
		}
	}
	
	public void UpdateSettings () {
		
		updateTextureSize();
		
		//---------------------------------------------------------------------------

        Vector2 refPos = new Vector2(0,0);
        
        // Bottom anchors use Screen.height, because GUI y grows downward.
        if (ScreenpointToAlign == AlignmentScreenpoint.TopLeft) refPos= new Vector2(0,0);
        else if (ScreenpointToAlign == AlignmentScreenpoint.TopMiddle) refPos= new Vector2(Screen.width/2,0);
        else if (ScreenpointToAlign == AlignmentScreenpoint.TopRight) refPos= new Vector2(Screen.width,0);
        else if (ScreenpointToAlign == AlignmentScreenpoint.LeftMiddle) refPos= new Vector2(0,Screen.height/2);
        else if (ScreenpointToAlign == AlignmentScreenpoint.RightMiddle) refPos= new Vector2(Screen.width,Screen.height/2);
        else if (ScreenpointToAlign == AlignmentScreenpoint.BottomLeft) refPos= new Vector2(0,Screen.height);
        else if (ScreenpointToAlign == AlignmentScreenpoint.BottomMiddle) refPos= new Vector2(Screen.width/2,Screen.height);
        else if (ScreenpointToAlign == AlignmentScreenpoint.BottomRight) refPos= new Vector2(Screen.width,Screen.height);
        
		pos = refPos + relativePosition;
		
        // Centres rect on pos, so pivot comes out equal to pos.
        rect = new Rect(pos.x-size.x*0.5f,pos.y-size.y*0.5f,size.x,size.y);
        pivot = new Vector2(rect.xMin+rect.width*0.5f,rect.yMin+rect.height*0.5f);
        
		//---------------------------------------------------------------------------
	}
	
	
	public bool isTouch (Vector2 touchPos) {
		// Hit radius is 20 px around pos, which is in GUI coordinates, so the caller must pass a
		// point in the same system.
		if ((touchPos - pos).magnitude < 20)
			return true;
		
		return false;
	}
	
	
	public void setSettingsActive (bool active) {
		settingsActive = active;
	}
	
	public void detectSteeringGesture () {

		//normal steering
		
		Vector2 touchPos = new Vector2(100000,100000);
		
		for ( int i = 0; i < Input.touchCount; ++i ) {
			Touch touch = Input.GetTouch(i);
		    // Only the first touch in the left 40% of the width, outside the top 20% of the
		    // height, is used; the break stops at it.
		    if (touch.position.x < Screen.width*0.4f){ //on left site of screen
		    	if (touch.position.y < Screen.height*0.8f){ //not spinningbutton area
		    	
				    touchPos = touch.position;
				    	
				    // A new touch clears the direction and sets lastPos to None, so this frame
				    // only records the touch's region.
				    if ( touch.phase == TouchPhase.Began ){
						steering = true;
						steeringAccel = 0;
					
						startTouchPos = touch.position;
						lastTouchPos = startTouchPos;
						lastPos = TouchRegion.None;
						currentDir = SteeringDir.None;
						
					}
				    else if (touch.phase == TouchPhase.Ended ){
						steering = false;
					
						steeringEndTime = Time.time+0.5f;
					}
					
					break;
				}
			}
				
		}
		
		
		
		// Screen.height-pivot.y converts the pivot to touch coordinates. A touch exactly level
		// with pivot.x matches no branch and keeps the old region.
		if (touchPos.x < pivot.x && touchPos.y >= Screen.height-pivot.y) currentPos = TouchRegion.TopLeft;
    	else if (touchPos.x < pivot.x && touchPos.y <= Screen.height-pivot.y) currentPos = TouchRegion.BottomLeft;
    	else if (touchPos.x > pivot.x && touchPos.y >= Screen.height-pivot.y) currentPos = TouchRegion.TopRight;
    	else if (touchPos.x > pivot.x && touchPos.y <= Screen.height-pivot.y) currentPos = TouchRegion.BottomRight;
    	
    	// Direction needs a region from the previous frame, so the first frame after a touch
    	// begins only stores one.
    	if (lastPos != TouchRegion.None){
    	
	    	// Moving into the next quadrant around the cycle TopLeft, TopRight, BottomRight,
	    	// BottomLeft counts as Right, and the reverse order counts as Left. The
	    	// TopLeft/BottomRight diagonal counts as Right both ways; the other diagonal leaves
	    	// the direction unchanged.
	    	if (lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.TopRight) currentDir = SteeringDir.Right;
	    	else if (lastPos == TouchRegion.TopRight && currentPos == TouchRegion.BottomRight) currentDir = SteeringDir.Right;
	    	else if (lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.BottomLeft) currentDir = SteeringDir.Right;
	    	else if (lastPos == TouchRegion.BottomLeft && currentPos == TouchRegion.TopLeft) currentDir = SteeringDir.Right;
	    	
	    	else if (lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.BottomRight) currentDir = SteeringDir.Right;
	    	else if (lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.TopLeft) currentDir = SteeringDir.Right;
	    	
	    	//steering left
	    	else if (lastPos == TouchRegion.TopLeft && currentPos == TouchRegion.BottomLeft) currentDir = SteeringDir.Left;
	    	else if (lastPos == TouchRegion.BottomLeft && currentPos == TouchRegion.BottomRight) currentDir = SteeringDir.Left;
	    	else if (lastPos == TouchRegion.BottomRight && currentPos == TouchRegion.TopRight) currentDir = SteeringDir.Left;
	    	else if (lastPos == TouchRegion.TopRight && currentPos == TouchRegion.TopLeft) currentDir = SteeringDir.Left;
	    	
	    	
	    	//steering fix
	    	float touchDif = (touchPos - lastTouchPos).magnitude;
	    	// Within one quadrant, a move over 1 px is judged by its x and y signs. In TopLeft,
	    	// moving right and up gives Right; mixed-sign moves keep the previous direction.
	    	if (lastPos == currentPos){
	    		if (touchDif > 1){
					if (lastPos == TouchRegion.TopLeft){
						
						if (touchPos.x <= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
							currentDir = SteeringDir.Left;
						
						else if (touchPos.x >= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
							currentDir = SteeringDir.Right;
						
					} 
					else if (lastPos == TouchRegion.TopRight){
						
						if (touchPos.x <= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
							currentDir = SteeringDir.Left;
						
						else if (touchPos.x >= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
							currentDir = SteeringDir.Right;
						
					}
					else if (lastPos == TouchRegion.BottomLeft){
						
						if (touchPos.x <= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
							currentDir = SteeringDir.Right;
						
						else if (touchPos.x >= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
							currentDir = SteeringDir.Left;
						
					}
					else if (lastPos == TouchRegion.BottomRight){
						
						if (touchPos.x <= lastTouchPos.x && touchPos.y <= lastTouchPos.y)
							currentDir = SteeringDir.Right;
						
						else if (touchPos.x >= lastTouchPos.x && touchPos.y >= lastTouchPos.y)
							currentDir = SteeringDir.Left;
						
					}
				}
			}
	    	
	    	// An unmoved touch stops turning and lets steeringAccel fall 0.01 per frame down to 0.
	    	if (lastTouchPos.x == touchPos.x && lastTouchPos.y == touchPos.y){
	    		currentDir = SteeringDir.None;
				
				steeringAccel -= 0.01f;
				if (steeringAccel < 0)
					steeringAccel = 0;
	    	}
	    	else {
		    	// Any movement sets the speed to the sensitivity, capped at 1.2+sensitivity*0.01.
		    	// With the default 0.7 the cap is 1.207, so 0.7 stands; a sensitivity of 7.7 is
		    	// cut to 1.277.
		    	steeringAccel = steeringSensitivity;
				
		    	var maxSteeringAccel  = 1.2f + steeringSensitivity*0.01f;
		    	if (steeringAccel > maxSteeringAccel)
		    		steeringAccel = maxSteeringAccel;
		    	
		    	steeringSpeed = steeringAccel;
	    		
			}
	    	
	    	// Also stored when there is no touch, so the placeholder becomes the last position.
	    	lastTouchPos = touchPos;
	    	lastPos = currentPos;
    	}
    	else {
    		lastPos = currentPos;
    	}
		
	}
	
	
	
	public void detectSteeringGesture2 () {

		// dynamic Rotation Ways
		Vector2 touchPos = new Vector2(100000,100000);
		
		for ( var i = 0; i < Input.touchCount; ++i ) {
			Touch touch = Input.GetTouch(i);
		    if (touch.position.x < Screen.width*0.4f){ //on left site of screen
		    	if (touch.position.y < Screen.height*0.8f){ //not spinningbutton area
		    	
				    touchPos = touch.position;
				    	
				    if (touch.phase == TouchPhase.Began){ //first touch
						// Nothing allocates quadrantTouched; it must be assigned before this
						// method runs.
						for (var j = 0; j < quadrantTouched.Length; j++){
							quadrantTouched[j] = false;
						}
						
						steering = true;
						
						// Reference angle that later Moved events measure their change against.
						startAngle = getAngle(touchPos.x,touchPos.y);
					}
				    else if (touch.phase == TouchPhase.Moved ){
						
						//check every quadrant for angle changes
						var newAngle = getAngle(touchPos.x,touchPos.y);
						// Adds the change since the last Moved event with its sign reversed, then
						// takes the new angle as the reference.
						angle = angle + (startAngle-newAngle);
						startAngle= newAngle;
						
						// getQuadrant returns 1 to 4, so quadrantTouched needs at least five
						// entries.
						int quad = getQuadrant(touchPos.x-pivot.x, pivot.y-touchPos.y);
						quadrantTouched[quad] = true;
						
						steering = true;
					}
					else if (touch.phase == TouchPhase.Ended ){
						steering = false;
					}
					
					break;
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Returns the polar angle of the offset in degrees from 0 to 360; the distance between vectX
	/// and vectY is the offset's length. An offset of (-1,1) gives 180-45 = 135, (-1,-1) gives 225
	/// and (1,-1) gives 315. At the pivot itself the ratio is 0/0, which is not a number.
	/// </summary>
	public float getAngle (float xTouch, float yTouch) {
		
		float angle = 0;
		
		float xDif = xTouch - pivot.x;
		float yDif = pivot.y-yTouch;
		
		Vector2 vectX = Vector2.zero;
		vectX.x = xDif;
		
		Vector2 vectY = Vector2.zero;
		vectY.y = yDif;
		
		int quad = getQuadrant(xDif, yDif);
		if (quad == 1)
			angle = Mathf.Asin(yDif/Vector2.Distance(vectX,vectY))*180/Mathf.PI;
		else if (quad == 2 || quad == 3)
			angle = 180-Mathf.Asin(yDif/Vector2.Distance(vectX,vectY))*180/Mathf.PI;
		else if (quad == 4)
			angle = 360+Mathf.Asin(yDif/Vector2.Distance(vectX,vectY))*180/Mathf.PI;
		
		return angle;
	}
	
	/// <summary>
	/// Zero counts as positive, so (0,0) is quadrant 1 and (-1,0) is quadrant 2.
	/// </summary>
	public int getQuadrant (float x, float y) {
		if (x < 0){
			if (y < 0) return 3;
			else return 2;
		}
		else {
			if (y < 0) return 4;
			else return 1;
		}
	}
	
	public void setSteeringSensitivity (float sensitivity) {
		steeringSensitivity = sensitivity;
	}
	
	
	public void updateSteeringSensitivity () {
		// Setting 100 gives 0.7; above 100 grows linearly, e.g. 150 gives 0.7*(1+50*0.2) = 7.7;
		// below 100 shrinks, e.g. 50 gives 0.7/(1+50*0.2) = 0.064.
		float sensitivity = PlayerPrefs.GetInt("steeringSensitivity", 100);
		float factor = 0.7f;
		
		if (sensitivity == 100){
			steeringSensitivity = 1 * factor;
		}
		else if (sensitivity > 100){
			steeringSensitivity = factor * (1 + (sensitivity-100)*0.2f);
		}
		else if (sensitivity < 100){
			steeringSensitivity = factor/(1 + (100-sensitivity)*0.2f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!gameManager)
			gameManager = (GameManager) FindObjectOfType(typeof(GameManager));
		
		// In the editor the layout is rebuilt each frame, so a resized game view takes effect at
		// once.
		if (Application.isEditor){
			UpdateSettings();
		}
		
		detectSteeringGesture();
	}
	
	void OnGUI () {
		// OnGUI can run several times per frame, once per GUI event, and each call applies this
		// step. At 60 fps with speed 0.7, each call turns about 1.37 degrees.
		if (steering){
			if (currentDir == SteeringDir.Right)
				angle = angle + (steeringSpeed + Time.deltaTime*40);
			else if (currentDir == SteeringDir.Left)
				angle = angle - (steeringSpeed + Time.deltaTime*40);
			
			if (angle > 540){
				angle = 540;
			}
			else if (angle < -540){
				angle = -540;
			}
		}
		else if (!steering){
			// On release the angle steps toward zero by 2+deltaTime*60 and is truncated, e.g. 10.6
			// becomes (int)7.6 = 7; anything within 2 degrees snaps to 0.
			if (angle > 0)
				angle = (int)(angle - (2 + Time.deltaTime*60));
			else if (angle < 0)
				angle = (int)(angle + (2 + Time.deltaTime*60));
			
			if (angle <= 2 && angle > 0)
				angle = 0;
			else if (angle >= -2 && angle < 0)
				angle = 0;
		}
		
		// The rotation changes GUI.matrix, so the saved matrix is restored after drawing.
		Matrix4x4 matrixBackup = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, pivot);
        GUI.DrawTexture(rect, texture);
		GUI.matrix = matrixBackup;
		
		
		// 250 degrees already gives full steer; the clamp holds the value within ±1.
		float steer = angle*0.004f;
		
		if (steer > 1)
			steer = 1;
		else if (steer < -1)
			steer = -1;
		
		gameManager.setSteer(steer);
	}
}
