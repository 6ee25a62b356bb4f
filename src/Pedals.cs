/*
 * Turns touches on two on-screen pedal images into a brake flag and a signed acceleration, which
 * are passed to GameManager every frame. Start scales both pedal rectangles to the screen size and
 * records their resting heights. Each Update runs checkIOSInput, which sets bBrake and bAccel,
 * zeroes accel on brake, ramps accel by gear and rpm, and sinks the touched pedal. Update then
 * forwards the flags and accel to GameManager, lifts released pedals back to rest and decays accel
 * while gas is not held.
 */
using UnityEngine;

public class Pedals : MonoBehaviour {
	
	public GUITexture brakePedal;
	public GUITexture gasPedal;
	
	public GameObject bus;
	
	/// <summary>
	/// Signed drive value: positive in gear 1, negative in gear 0, zeroed by the brake.
	/// </summary>
	private float accel;
	/// <summary>
	/// Start scales both maxima by 1.1 and forwardAccel by 0.2, so the defaults become 1.32, 1.43
	/// and 0.005.
	/// </summary>
	public float maxForwardAccel = 1.2f;
	public float maxBackwardAccel = 1.3f;
	public float minForwardAccel = 0.8f;
	public float minBackwardAccel = 0.8f;
	public float forwardAccel = 0.025f;
	public float backwardAccel = 0.025f;
	private bool bBrake;
	private bool bAccel;
	
	/// <summary>
	/// Set from outside via setRpm; gas only ramps forward while rpm is at most 50, and backward
	/// while it is at least -50.
	/// </summary>
	private float rpm;
	
	/// <summary>
	/// Base pixel insets that Start multiplies by a screen-size factor; the gas values follow the
	/// same pattern.
	/// </summary>
	private float realWidthBrake=125;
	private float realHeightBrake=125;
	private float realInsetXBrake=-230;
	private float realInsetYBrake=50;
	
	private float realWidthGas=90;
	private float realHeightGas=180;
	private float realInsetXGas=-110;
	private float realInsetYGas=30;
	
	// The rest heights as Start left them, scaled or as authored.
	private float restYBrake;
	private float restYGas;
	
	private GameManager gameManager;
	
	// Use this for initialization
	public void Start () {
		
		gameManager = (GameManager) FindObjectOfType(typeof(GameManager));
		accel = 0;
		rpm = 0;
		
		maxForwardAccel*=1.1f;
		maxBackwardAccel*=1.1f;
		forwardAccel*=0.2f;
		
		Rect gasInset = gasPedal.pixelInset;
		Rect brakeInset = brakePedal.pixelInset;
		
		// First match wins. A 320x240 screen uses 0.55, so gas becomes 49.5x99 at x -60.5. Screens
		// at least 400 high and at most 900 wide match no branch and keep the insets set on the
		// textures.
		if (Screen.height <= 240 || Screen.width <= 320) {
			gasInset.width=realWidthGas*0.55f;
			gasInset.height=realHeightGas*0.55f;
			gasInset.x=realInsetXGas*0.55f;
			gasInset.y=realInsetYGas*0.55f;
			gasPedal.pixelInset=gasInset;
			
			brakeInset.width=realWidthBrake*0.55f;
			brakeInset.height=realHeightBrake*0.55f;
			brakeInset.x=realInsetXBrake*0.55f;
			brakeInset.y=realInsetYBrake*0.55f;
			brakePedal.pixelInset=brakeInset;
		}
		else if (Screen.height < 400) {
			gasInset.width=realWidthGas*0.7f;
			gasInset.height=realHeightGas*0.7f;
			gasInset.x=realInsetXGas*0.7f;
			gasInset.y=realInsetYGas*0.7f;
			gasPedal.pixelInset=gasInset;
			
			brakeInset.width=realWidthBrake*0.7f;
			brakeInset.height=realHeightBrake*0.7f;
			brakeInset.x=realInsetXBrake*0.7f;
			brakeInset.y=realInsetYBrake*0.7f;
			brakePedal.pixelInset=brakeInset;
		}
		// 720p
		else if (Screen.width > 900 && Screen.width <= 1024) {
			gasInset.width=realWidthGas*1.4f;
			gasInset.height=realHeightGas*1.4f;
			gasInset.x=realInsetXGas*1.4f;
			gasInset.y=realInsetYGas*1.4f;
			gasPedal.pixelInset=gasInset;
			
			brakeInset.width=realWidthBrake*1.4f;
			brakeInset.height=realHeightBrake*1.4f;
			brakeInset.x=realInsetXBrake*1.4f;
			brakeInset.y=realInsetYBrake*1.4f;
			brakePedal.pixelInset=brakeInset;
		}
		// 1080p
		else if (Screen.width > 1024) {
			gasInset.width=realWidthGas*1.5f;
			gasInset.height=realHeightGas*1.5f;
			gasInset.x=realInsetXGas*1.5f;
			gasInset.y=realInsetYGas*1.5f;
			gasPedal.pixelInset=gasInset;
			
			brakeInset.width=realWidthBrake*1.5f;
			brakeInset.height=realHeightBrake*1.5f;
			brakeInset.x=realInsetXBrake*1.5f;
			brakeInset.y=realInsetYBrake*1.5f;
			brakePedal.pixelInset=brakeInset;
		}
		// Read after scaling, so press offsets and the return to rest are measured from the scaled
		// position.
		restYBrake = brakePedal.pixelInset.y;
		restYGas = gasPedal.pixelInset.y;
	}
	
	public void setAccel(float faccel){
		accel = faccel;
	}
	
	public void setRpm(float frpm){
		rpm = frpm;
	}
	
	
	
	public void checkMouseInput () {
		// Both flags are cleared on each call, so a pedal counts as pressed only if it is hit this
		// frame.
		bBrake = bAccel = false;
		if (brakePedal.HitTest(Input.mousePosition)) {
			bBrake = true;
			// If the gas is also hit in the same call, its branch runs afterwards and ramps from
			// this zero.
			accel = 0;
			Rect brakeInset = brakePedal.pixelInset;
			brakeInset.y-=5;
			// The pedal sinks 5 px per frame and stops 10 px below rest; the gas pedal stops at 20
			// px.
			if (brakeInset.y < restYBrake-10) brakeInset.y = restYBrake-10;
			brakePedal.pixelInset = brakeInset;
		}
			
		if (gasPedal.HitTest(Input.mousePosition)){

				
			// Gear 1 drives forward and gear 0 reverses; any other value leaves accel alone but
			// still marks the gas as pressed.
			int gear = ((Gear)GetComponent(typeof(Gear))).getGear();
				
			if (gear == 1){ //std Gear
				if (rpm <= 50){
					
					// Scaled by deltaTime*60, so at 60 fps each frame adds exactly forwardAccel.
					if (accel < maxForwardAccel)
						accel += forwardAccel*Time.deltaTime*60;
					
					// The first press jumps straight to the minimum. From 0.8, reaching 1.32 takes
					// about 104 frames at 0.005 per frame.
					if (accel < minForwardAccel)
						accel = minForwardAccel;
					
					if (accel > maxForwardAccel)
						accel = maxForwardAccel;

				} 
			}
			else if (gear == 0){ // reverse
				if (rpm >= -50){
					accel -= backwardAccel*Time.deltaTime*60;
				}
				
				// Keeps reverse between -minBackwardAccel and -maxBackwardAccel, e.g. -0.8 to
				// -1.43 with the defaults.
				if (accel > -minBackwardAccel)
					accel = -minBackwardAccel;
				
				if (accel < -maxBackwardAccel)
					accel =	-maxBackwardAccel;
				
			}
			
			
			bAccel = true;
			Rect gasInset = gasPedal.pixelInset;
			gasInset.y-=5;
			if (gasInset.y < restYGas-20) gasInset.y = restYGas-20;
			gasPedal.pixelInset = gasInset;
		}
	}
	
	
	
	public void checkIOSInput () {
		bBrake = bAccel = false;
		int touchCount = Input.touchCount;
		// Touches are handled in order. A brake touch after a gas touch zeroes accel, and two
		// fingers on the gas ramp it twice per frame.
		for (int i = 0; i < touchCount; i++) {
			Touch touch = Input.GetTouch(i);
		
			if (brakePedal.HitTest(touch.position)){
				bBrake = true;
				
				accel = 0;
				
				Rect brakeInset = brakePedal.pixelInset;
				brakeInset.y-=5;
				if (brakeInset.y < restYBrake-10) brakeInset.y = restYBrake-10;
				brakePedal.pixelInset = brakeInset;
			}
			
			if (gasPedal.HitTest(touch.position)){

				int gear = ((Gear)GetComponent(typeof(Gear))).getGear();
				
				if (gear == 1){ //std gear
					if (rpm <= 50){
						// There is no check against the maximum before adding here; the clamp
						// below caps the result.
						accel += forwardAccel*Time.deltaTime*60;
					}
						
					if (accel < minForwardAccel)
						accel = minForwardAccel;
			
					if (accel > maxForwardAccel)
						accel = maxForwardAccel;
				}
				else if (gear == 0){ //reverse
					if (rpm >= -50){
						accel -= backwardAccel*Time.deltaTime*60;
					}
				
					if (accel > -minBackwardAccel)
						accel = -minBackwardAccel;
				
					if (accel < -maxBackwardAccel)
						accel =	-maxBackwardAccel;
				}
			
			
				bAccel = true;
				Rect gasInset = gasPedal.pixelInset;
				gasInset.y-=5;
				if (gasInset.y < restYGas-20) gasInset.y = restYGas-20;
				gasPedal.pixelInset = gasInset;
			}
		}
	}
	
	
	public void Update () {
		
		if (!gameManager)
			gameManager = (GameManager) FindObjectOfType(typeof(GameManager));
		
		// Only the touch path feeds the flags here.
		checkIOSInput();
		
		
		// GameManager receives accel before the decay below, so the decay shows up in the next
		// frame's value.
		gameManager.setBrake(bBrake);		
		gameManager.setAccel(accel);
		
		if (!bBrake){
			Rect brakeInset = brakePedal.pixelInset;
			brakeInset.y=restYBrake;
			brakePedal.pixelInset = brakeInset;
		}
		
		if (!bAccel){
			// Drops 5% per frame whatever the frame rate, e.g. 1.32 becomes 1.254.
			accel *= 0.95f;
			Rect gasInset = gasPedal.pixelInset;
			gasInset.y=restYGas;
			gasPedal.pixelInset = gasInset;
		}
	}
}
