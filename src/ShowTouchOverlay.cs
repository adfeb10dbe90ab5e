/*
 * Shows a finger sprite that follows the first touch, fading it in when touching starts and out
 * when it stops. Awake caches the finger's sprite and color tween, applies scale and rotation, and
 * hides the finger. Update reads the touch each frame, chooses a fade transition from the
 * touching, showing and fading flags, and moves the finger. TweenComplete, when called as the
 * color tween finishes, clears the fading flags and hides the finger after a fade-out. Until it
 * clears currentlyFadingIn, the fade-out branch in Update cannot start.
 */
using System.Linq;
using UnityEngine;

public class ShowTouchOverlay : MonoBehaviour
{
    public bool OverlayEnabled = false;
    public bool OverlayStopsMovingWhenStoppedTouching = true;
    public GameObject OverlayPanel;
    public GameObject OverlayFinger;
    public float OverlayRotation;

	public float FadeInDuration = 0.2f;
	public float FadeOutDuration = 0.2f;
	public float OverlayScale = 1.0f;

    public Color TweenFrom = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public Color TweenTo = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	private bool currentlyTouching;
	private bool currentlyShowing;
	private Vector2 currentTouchPosition;

	private Transform overlayFingerTransform;
	private UISprite overlayFingerSprite;
	private TweenColor overlayFingerTween;

	private Color currentlyTweeningFrom;
	private Color currentlyTweeningTo;

	private bool currentlyFadingIn;
	private bool currentlyFadingOut;

	private void Awake ()
	{
		if (!OverlayPanel) {
			Debug.LogWarning("OverlayPanel now assigned");
		}
		if (!OverlayFinger) {
			Debug.LogWarning("OverlayFinger now assigned");
		}
		
		overlayFingerTransform = OverlayFinger.transform;
		// Takes the first matching child component, including inactive ones. If there is none,
		// indexing the empty array throws.
		overlayFingerSprite = OverlayFinger.GetComponentsInChildren<UISprite>(true)[0];
		overlayFingerTween = OverlayFinger.GetComponentsInChildren<TweenColor>(true)[0];
		
		overlayFingerTween.duration = FadeInDuration;
		
		//	adjust the scale of the sprite
		overlayFingerSprite.transform.localPosition = new Vector3(overlayFingerSprite.transform.localPosition.x * OverlayScale,
																	overlayFingerSprite.transform.localPosition.y * OverlayScale,
																	overlayFingerSprite.transform.localPosition.z);
		// Position and scale are both multiplied on x and y, so the sprite's offset grows with its
		// size. With OverlayScale 2, a local position of (10,5) becomes (20,10), and z is kept.
		overlayFingerSprite.transform.localScale = new Vector3(overlayFingerSprite.transform.localScale.x * OverlayScale,
																overlayFingerSprite.transform.localScale.y * OverlayScale,
																overlayFingerSprite.transform.localScale.z);

		
		// Keeps the finger's x and y angles and replaces only its z angle.
		overlayFingerTransform.localRotation = Quaternion.Euler(overlayFingerTransform.localRotation.eulerAngles.x,
																overlayFingerTransform.localRotation.eulerAngles.y,
																OverlayRotation);

		// The panel's visibility follows OverlayEnabled, and the finger stays hidden until a touch
		// begins.
		NGUITools.SetActive(OverlayPanel, OverlayEnabled);
		NGUITools.SetActive(OverlayFinger, false);
		
		currentlyTweeningFrom = TweenFrom;
		currentlyTweeningTo = TweenTo;
	}

	private void Update ()
	{
		if (!OverlayEnabled) {
			return;
		}
		
		//	THIS ONLY WORKS FOR *MOBILE* EVRIYTHING
		if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled) {
			// Only touch index 0 is read. No touch, or an ended or canceled first touch, counts as
			// not touching.
			currentlyTouching = false;
		}
		else {
			currentlyTouching = true;
			currentTouchPosition = Input.GetTouch(0).position;
		}

		// A new touch fades in from TweenFrom to TweenTo. Reset before Play restarts the tween
		// from its beginning.
		if (currentlyTouching && !currentlyShowing) {
			NGUITools.SetActive(OverlayFinger, true);
			currentlyFadingIn = true;
			currentlyShowing = true;
			
			overlayFingerTween.duration = FadeInDuration;
			
			currentlyTweeningFrom = TweenFrom;
			currentlyTweeningTo = TweenTo;
			overlayFingerTween.from = currentlyTweeningFrom;
			overlayFingerTween.to = currentlyTweeningTo;
			overlayFingerTween.Reset();
			overlayFingerTween.Play(true);
		}
		else if (currentlyTouching && currentlyShowing && currentlyFadingOut) {
			// A touch that returns during a fade-out reverses from the sprite's current color, so
			// the fade does not jump.
			currentlyFadingOut = false;
			currentlyFadingIn = true;
			overlayFingerTween.enabled = false;

			overlayFingerTween.duration = FadeInDuration;

			currentlyTweeningFrom = overlayFingerSprite.color;
			currentlyTweeningTo = TweenTo;
			overlayFingerTween.from = currentlyTweeningFrom;
			overlayFingerTween.to = currentlyTweeningTo;
			overlayFingerTween.Reset();
			overlayFingerTween.Play(true);
		}
		else if (!currentlyTouching && currentlyShowing && !currentlyFadingOut && !currentlyFadingIn) {
			// The fade-out only begins once the fade-in has finished. It runs from the current
			// color back to TweenFrom over FadeOutDuration.
			currentlyFadingIn = false;
			currentlyFadingOut = true;
			overlayFingerTween.enabled = false;
			
			overlayFingerTween.duration = FadeOutDuration;
			
			currentlyTweeningFrom = overlayFingerSprite.color;
			currentlyTweeningTo = TweenFrom;
			overlayFingerTween.from = currentlyTweeningFrom;
			overlayFingerTween.to = currentlyTweeningTo;
			overlayFingerTween.Reset();
			overlayFingerTween.Play(true);
		}
		
		//		allow the overlay to follow touched objects.
		if ((OverlayStopsMovingWhenStoppedTouching && currentlyTouching) || !OverlayStopsMovingWhenStoppedTouching) {
			// Touch pixels are scaled by 768 divided by Screen.height. On a 1536-pixel-high
			// screen, a touch at y 1000 puts the finger at 500. Without a touch, the last position
			// is reused.
			overlayFingerTransform.localPosition = new Vector3(currentTouchPosition.x*(768.0f/Screen.height),
																currentTouchPosition.y*(768.0f/Screen.height),
																overlayFingerTransform.localPosition.z);
        }
	}

    public void TweenComplete()
    {
		// Finishing a fade-in only clears its flag. Finishing a fade-out also resets
		// currentlyShowing, so the next touch starts a fresh fade-in.
		if (currentlyFadingIn) {
			currentlyFadingIn = false;
		}
		else if (currentlyFadingOut) {
			currentlyFadingOut = false;
			currentlyShowing = false;
			NGUITools.SetActive(OverlayFinger, false);
		}
    }

}
