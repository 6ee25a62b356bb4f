/*
 * Shows a tappable gear indicator as two GUITexture overlays, with only one enabled at a time to
 * show the current gear. Start sizes and places both overlays for the screen, then Update polls
 * touches. A new touch on the overlays flips the gear, swaps which overlay is visible and sends
 * gearForward or gearBackward to the object tagged GameManager. Touch handling then pauses for a
 * quarter second.
 */
using UnityEngine;

public class Gear : MonoBehaviour {
	public GUITexture gearForward;
	public GUITexture gearBackward;

	/// <summary>
	/// Current gear: 1 while the forward overlay is shown, 0 while the backward one is shown.
	/// </summary>
	private int gear;
	/// <summary>
	/// Time.time before which Update skips touch handling; its default of 0 lets the first frame
	/// poll.
	/// </summary>
	private float nextGearTime;

	// real size pixels for inset
	private float realWidth;
	private float realHeight;
	private float realInsetX;
	private float realInsetY;

	/// <summary>
	/// Base inset in pixels: an 80x135 rectangle at -100, 220, which Start multiplies per screen
	/// class.
	/// </summary>
	public Gear() {
		// real size pixels for inset
		realWidth = 80;
		realHeight = 135;
		realInsetX = -100;
		realInsetY = 220;
	}

	public virtual void Start () {
		gear = 1;
		gearBackward.enabled = false;
		gearForward.enabled = true;
		// pixelInset is a Rect struct returned by value, so each change copies it, edits the copy
		// and assigns it back.
		Rect inset;
		
		// Screen classes are tested in order and the first match wins. Tiny screens scale by 0.55
		// (0.6 for y): width 80→44, height 135→74.25, x -100→-55, y 220→132. A screen matching no
		// branch, such as 800x480, keeps the insets already set on the textures.
		if(Screen.height <= 240 || Screen.width <= 320) {
			float width = realWidth * 0.55f;
			inset = gearForward.pixelInset; inset.width = width; gearForward.pixelInset = inset;
			
			float height = realHeight * 0.55f;
			inset = gearForward.pixelInset; inset.height = height; gearForward.pixelInset = inset;
			
			float insetx = realInsetX * 0.55f;
			inset = gearForward.pixelInset; inset.x = insetx; gearForward.pixelInset = inset;
			
			float insety = realInsetY * 0.6f;
			inset = gearForward.pixelInset; inset.y = insety; gearForward.pixelInset = inset;
			
			width = realWidth * 0.55f;
			inset = gearBackward.pixelInset; inset.width = width; gearBackward.pixelInset = inset;
			
			height = realHeight * 0.55f;
			inset = gearBackward.pixelInset; inset.height = height; gearBackward.pixelInset = inset;
			
			insetx = realInsetX * 0.55f;
			inset = gearBackward.pixelInset; inset.x = insetx; gearBackward.pixelInset = inset;
			
			insety = realInsetY * 0.6f;
			inset = gearBackward.pixelInset; inset.y = insety; gearBackward.pixelInset = inset;
		} else if(Screen.height < 400) {
			float width = realWidth * 0.6f;
			inset = gearForward.pixelInset; inset.width = width; gearForward.pixelInset = inset;
			
			float height = realHeight * 0.6f;
			inset = gearForward.pixelInset; inset.height = height; gearForward.pixelInset = inset;
			
			float insetx = realInsetX * 0.7f;
			inset = gearForward.pixelInset; inset.x = insetx; gearForward.pixelInset = inset;
			
			float insety = realInsetY * 0.72f;
			inset = gearForward.pixelInset; inset.y = insety; gearForward.pixelInset = inset;
			
			width = realWidth * 0.6f;
			inset = gearBackward.pixelInset; inset.width = width; gearBackward.pixelInset = inset;
			
			height = realHeight * 0.6f;
			inset = gearBackward.pixelInset; inset.height = height; gearBackward.pixelInset = inset;
			
			insetx = realInsetX * 0.7f;
			inset = gearBackward.pixelInset; inset.x = insetx; gearBackward.pixelInset = inset;
			
			insety = realInsetY * 0.72f;
			inset = gearBackward.pixelInset; inset.y = insety; gearBackward.pixelInset = inset;
		} else if(Screen.width > 900 && Screen.width <= 1024) {
			float width = realWidth * 1.2f;
			inset = gearForward.pixelInset; inset.width = width; gearForward.pixelInset = inset;
			
			float height = realHeight * 1.2f;
			inset = gearForward.pixelInset; inset.height = height; gearForward.pixelInset = inset;
			
			float insetx = realInsetX * 1.4f;
			inset = gearForward.pixelInset; inset.x = insetx; gearForward.pixelInset = inset;
			
			float insety = realInsetY * 1.35f;
			inset = gearForward.pixelInset; inset.y = insety; gearForward.pixelInset = inset;
			
			width = realWidth * 1.2f;
			inset = gearBackward.pixelInset; inset.width = width; gearBackward.pixelInset = inset;
			
			height = realHeight * 1.2f;
			inset = gearBackward.pixelInset; inset.height = height; gearBackward.pixelInset = inset;
			
			insetx = realInsetX * 1.4f;
			inset = gearBackward.pixelInset; inset.x = insetx; gearBackward.pixelInset = inset;
			
			insety = realInsetY * 1.35f;
			inset = gearBackward.pixelInset; inset.y = insety; gearBackward.pixelInset = inset;
		} else if(Screen.width > 1024 ) {
			float width = realWidth * 1.3f;
			inset = gearForward.pixelInset; inset.width = width; gearForward.pixelInset = inset;
			
			float height = realHeight * 1.3f;
			inset = gearForward.pixelInset; inset.height = height; gearForward.pixelInset = inset;
			
			float insetx = realInsetX * 1.4f;
			inset = gearForward.pixelInset; inset.x = insetx; gearForward.pixelInset = inset;
			
			float insety = realInsetY * 1.4f;
			inset = gearForward.pixelInset; inset.y = insety; gearForward.pixelInset = inset;
			
			width = realWidth * 1.3f;
			inset = gearBackward.pixelInset; inset.width = width; gearBackward.pixelInset = inset;
			
			height = realHeight * 1.3f;
			inset = gearBackward.pixelInset; inset.height = height; gearBackward.pixelInset = inset;
			
			insetx = realInsetX * 1.4f;
			inset = gearBackward.pixelInset; inset.x = insetx; gearBackward.pixelInset = inset;
			
			insety = realInsetY * 1.4f;
			inset = gearBackward.pixelInset; inset.y = insety; gearBackward.pixelInset = inset;
		}
	}

	public virtual int getGear () {
		return gear;
	}

	/// <summary>
	/// Toggles when Input.mousePosition falls on the overlay currently shown, with the same state
	/// changes and message as the touch path but without setting nextGearTime.
	/// </summary>
	public virtual void checkMouseInput () {
		if(gearForward.enabled && gearForward.HitTest (Input.mousePosition))
		{
			gear = 0;
			gearForward.enabled = false;
			gearBackward.enabled = true;
			// A GameManager-tagged object must exist in the scene for this lookup and message.
			GameObject.FindWithTag ("GameManager").SendMessage ("gearBackward");
		}
		else if(gearBackward.enabled && gearBackward.HitTest (Input.mousePosition)) {
			gear = 1;
			gearForward.enabled = true;
			gearBackward.enabled = false;
			GameObject.FindWithTag ("GameManager").SendMessage ("gearForward");
		}
	}
	
	public virtual void checkIOSInput () 
	{		
		// iOS
		int touchCount = Input.touchCount;
		
		for (int i = 0;i < touchCount; i++)
		{
			Touch touch = Input.GetTouch (i);
			
			// Only the Began phase counts, so a held finger flips the gear once rather than every
			// frame.
			if (touch.phase == TouchPhase.Began)
			{				
				// When Start resized them, both overlays share one inset, so either hit test
				// covers the visible button; which overlay is enabled decides the direction.
				if(gearForward.enabled && (gearForward.HitTest (touch.position) || gearBackward.HitTest(touch.position)))
				{
					nextGearTime = Time.time + 0.25f;
					
					gear = 0;
					gearForward.enabled = false;
					gearBackward.enabled = true;
					GameObject.FindWithTag ("GameManager").SendMessage ("gearBackward");
				}
				else if(gearBackward.enabled && (gearBackward.HitTest (touch.position) || gearForward.HitTest (touch.position))) {
					nextGearTime = Time.time + 0.25f;
					
					gear = 1;
					gearForward.enabled = true;
					gearBackward.enabled = false;
					GameObject.FindWithTag ("GameManager").SendMessage ("gearForward");
				}
			}
		}
	}
	
	public virtual void Update () 
	{		
		// Touches that begin during the 0.25 s delay are skipped entirely.
		if(nextGearTime <= Time.time) {
			checkIOSInput();
		}
	}
}
