/*
 * Gives each sound key its own parameterless methods: play it, stop it, or stop it with a fade of
 * FadeOutLength. Every key with a Play_ method also has a Stop_ and a StopWithFade_ method that
 * pass the identical string, so start and stop always name the same sound. Method names match
 * their keys, except where a key contains spaces. Each method holds no state and makes one
 * AudioController call. The only shared value is FadeOutLength.
 */
using UnityEngine;

public class CutscenePlaySounds : MonoBehaviour 
{
	/// <summary>
	/// Read at every StopWithFade_ call, so a change takes effect for the next fade.
	/// </summary>
	public float FadeOutLength = 0.3f;
	
	/// <summary>
	/// Each Play_ method passes its key with a fixed second argument of 1.0.
	/// </summary>
	public void Play_Aha()
	{
		AudioController.Play("Aha", 1.0f);
	}
	public void Play_Angry_Mumble()
	{
		AudioController.Play("Angry_Mumble", 1.0f);
	}
	public void Play_Babble_01()
	{
		AudioController.Play("Babble_01", 1.0f);
	}
	public void Play_Babble_02()
	{
		AudioController.Play("Babble_02", 1.0f);
	}
	public void Play_Babble_Question()
	{
		AudioController.Play("Babble_Question", 1.0f);
	}
	public void Play_Eee()
	{
		AudioController.Play("Eee", 1.0f);
	}
	public void Play_Eep()
	{
		AudioController.Play("Eep", 1.0f);
	}
	public void Play_Huh()
	{
		AudioController.Play("Huh", 1.0f);
	}
	public void Play_Hut()
	{
		AudioController.Play("Hut", 1.0f);
	}
	public void Play_Laugh_of_Triumph()
	{
		// The key contains spaces, so the method name cannot copy it; the string must match the
		// key registered with AudioController exactly.
		AudioController.Play("Laugh of Triumph", 1.0f);
	}
	public void Play_No()
	{
		AudioController.Play("No", 1.0f);
	}
	public void Play_Scream()
	{
		AudioController.Play("Scream", 1.0f);
	}
	public void Play_Strain_01()
	{
		AudioController.Play("Strain_01", 1.0f);
	}
	public void Play_Strain_02()
	{
		AudioController.Play("Strain_02", 1.0f);
	}
	public void Play_Want_Money()
	{
		AudioController.Play("Want_Money", 1.0f);
	}
	public void Play_Yep()
	{
		AudioController.Play("Yep", 1.0f);
	}
	
	// Cutscene Audio
	public void Play_Bomb_Panic_CA()
	{
		// This cutscene group uses keys ending in _CA. The key in each call is the same as the
		// text after Play_.
		AudioController.Play("Bomb_Panic_CA", 1.0f);
	}
	public void Play_Chanting_CA()
	{
		AudioController.Play("Chanting_CA", 1.0f);
	}
	public void Play_Croud_No_CA()
	{
		AudioController.Play("Croud_No_CA", 1.0f);
	}
	public void Play_Dont_Know_CA()
	{
		AudioController.Play("Dont_Know_CA", 1.0f);
	}
	public void Play_Frustrated_Noise_CA()
	{
		AudioController.Play("Frustrated_Noise_CA", 1.0f);
	}
	public void Play_HMmmmm_CA()
	{
		AudioController.Play("HMmmmm_CA", 1.0f);
	}
	public void Play_Huge_AHA_CA()
	{
		AudioController.Play("Huge_AHA_CA", 1.0f);
	}
	public void Play_Hurt_Back_CA()
	{
		AudioController.Play("Hurt_Back_CA", 1.0f);
	}
	public void Play_Laughter_CA()
	{
		AudioController.Play("Laughter_CA", 1.0f);
	}
	public void Play_Pervy_Bell_CA()
	{
		AudioController.Play("Pervy_Bell_CA", 1.0f);
	}
	public void Play_Psy_Talking_CA()
	{
		AudioController.Play("Psy_Talking_CA", 1.0f);
	}
	public void Play_Scared_Running_CA()
	{
		AudioController.Play("Scared_Running_CA", 1.0f);
	}
	public void Play_Straining_Slip_CA()
	{
		AudioController.Play("Straining_Slip_CA", 1.0f);
	}
	
	// Other Sounds
	public void Play_Big_Bomb_Warning()
	{
		// The same key that CargoBomb plays on every beep and fades out when it explodes.
		AudioController.Play("Big_Bomb_Warning", 1.0f);
	}
	public void Play_Tiger_Growl()
	{
		AudioController.Play("Tiger_Growl", 1.0f);
	}
	
	// Explosions
	public void Play_Bang_Normal()
	{
		AudioController.Play("Bang_Normal", 1.0f);
	}
	
	// Nuke
	public void Play_Atomic_Bomb()
	{
		// The same key that CargoBomb plays when its countdown ends.
		AudioController.Play("Atomic_Bomb", 1.0f);
	}

	// Sea
	public void Play_Game_Waves()
	{
		AudioController.Play("Game_Waves", 1.0f);
	}

	// Dock
	public void Play_Dock_Sounds()
	{
		AudioController.Play("Dock_Sounds", 1.0f);
	}
	
	// People on Ground
	public void Play_Mumbleing_CA1()
	{
		AudioController.Play("Mumbleing_CA1", 1.0f);
	}
	public void Play_Rain()
	{
		AudioController.Play("Rain", 1.0f);
	}
	
	// Church Bell
	public void Play_Bang_Bell()
	{
		// The key Stop_Bang_Bell and StopWithFade_Bang_Bell stop, despite the different group
		// comments placed above them.
		AudioController.Play("Bang_Bell", 1.0f);
	}
	
	// Woman Crying
	public void Play_Bwaaa_CA1()
	{
		AudioController.Play("Bwaaa_CA1", 1.0f);
	}
	
	// People Hiding Bell
	public void Play_Hide_Bell_CA1()
	{
		AudioController.Play("Hide_Bell_CA1", 1.0f);
	}
	
	
	/// <summary>
	/// Each Stop_ method calls the one-argument Stop overload, with no fade length.
	/// </summary>
	public void Stop_Aha()
	{
		AudioController.Stop("Aha");
	}
	public void Stop_Angry_Mumble()
	{
		AudioController.Stop("Angry_Mumble");
	}
	public void Stop_Babble_01()
	{
		AudioController.Stop("Babble_01");
	}
	public void Stop_Babble_02()
	{
		AudioController.Stop("Babble_02");
	}
	public void Stop_Babble_Question()
	{
		AudioController.Stop("Babble_Question");
	}
	public void Stop_Eee()
	{
		AudioController.Stop("Eee");
	}
	public void Stop_Eep()
	{
		AudioController.Stop("Eep");
	}
	public void Stop_Huh()
	{
		AudioController.Stop("Huh");
	}
	public void Stop_Hut()
	{
		AudioController.Stop("Hut");
	}
	public void Stop_Laugh_of_Triumph()
	{
		// Must keep the spaced key used by Play_Laugh_of_Triumph, or this call would name a
		// different sound.
		AudioController.Stop("Laugh of Triumph");
	}
	public void Stop_No()
	{
		AudioController.Stop("No");
	}
	public void Stop_Scream()
	{
		AudioController.Stop("Scream");
	}
	public void Stop_Strain_01()
	{
		AudioController.Stop("Strain_01");
	}
	public void Stop_Strain_02()
	{
		AudioController.Stop("Strain_02");
	}
	public void Stop_Want_Money()
	{
		AudioController.Stop("Want_Money");
	}
	public void Stop_Yep()
	{
		AudioController.Stop("Yep");
	}
	
	// Cutscene Audio
	public void Stop_Bomb_Panic_CA()
	{
		AudioController.Stop("Bomb_Panic_CA");
	}
	public void Stop_Chanting_CA()
	{
		AudioController.Stop("Chanting_CA");
	}
	public void Stop_Croud_No_CA()
	{
		AudioController.Stop("Croud_No_CA");
	}
	public void Stop_Dont_Know_CA()
	{
		AudioController.Stop("Dont_Know_CA");
	}
	public void Stop_Frustrated_Noise_CA()
	{
		AudioController.Stop("Frustrated_Noise_CA");
	}
	public void Stop_HMmmmm_CA()
	{
		AudioController.Stop("HMmmmm_CA");
	}
	public void Stop_Huge_AHA_CA()
	{
		AudioController.Stop("Huge_AHA_CA");
	}
	public void Stop_Hurt_Back_CA()
	{
		AudioController.Stop("Hurt_Back_CA");
	}
	public void Stop_Laughter_CA()
	{
		AudioController.Stop("Laughter_CA");
	}
	public void Stop_Pervy_Bell_CA()
	{
		AudioController.Stop("Pervy_Bell_CA");
	}
	public void Stop_Psy_Talking_CA()
	{
		AudioController.Stop("Psy_Talking_CA");
	}
	public void Stop_Scared_Running_CA()
	{
		AudioController.Stop("Scared_Running_CA");
	}
	public void Stop_Straining_Slip_CA()
	{
		AudioController.Stop("Straining_Slip_CA");
	}
	
	// Other Sounds
	public void Stop_Big_Bomb_Warning()
	{
		// Shares its key with CargoBomb's beeps.
		AudioController.Stop("Big_Bomb_Warning");
	}
	public void Stop_Tiger_Growl()
	{
		AudioController.Stop("Tiger_Growl");
	}
	
	// Explosions
	public void Stop_Bang_Normal()
	{
		AudioController.Stop("Bang_Normal");
	}
	
	// Nuke
	public void Stop_Atomic_Bomb()
	{
		AudioController.Stop("Atomic_Bomb");
	}
	
	// Sea
	public void Stop_Game_Waves()
	{
		AudioController.Stop("Game_Waves");
	}
	
	// Dock
	public void Stop_Dock_Sounds()
	{
		AudioController.Stop("Dock_Sounds");
	}
	
	// People on Ground
	public void Stop_Mumbleing_CA1()
	{
		AudioController.Stop("Mumbleing_CA1");
	}
	public void Stop_Rain()
	{
		AudioController.Stop("Rain");
	}
	
	// Video Bell
	public void Stop_Bang_Bell()
	{
		// Stops the same Bang_Bell key started by Play_Bang_Bell.
		AudioController.Stop("Bang_Bell");
	}
	
	// Woman Crying
	public void Stop_Bwaaa_CA1()
	{
		AudioController.Stop("Bwaaa_CA1");
	}
	
	// People Hiding Bell
	public void Stop_Hide_Bell_CA1()
	{
		AudioController.Stop("Hide_Bell_CA1");
	}
	
	
	
	
	
	/// <summary>
	/// Each StopWithFade_ method passes FadeOutLength (0.3 by default) as the fade argument.
	/// </summary>
	public void StopWithFade_Aha()
	{
		AudioController.Stop("Aha", FadeOutLength);
	}
	public void StopWithFade_Angry_Mumble()
	{
		AudioController.Stop("Angry_Mumble", FadeOutLength);
	}
	public void StopWithFade_Babble_01()
	{
		AudioController.Stop("Babble_01", FadeOutLength);
	}
	public void StopWithFade_Babble_02()
	{
		AudioController.Stop("Babble_02", FadeOutLength);
	}
	public void StopWithFade_Babble_Question()
	{
		AudioController.Stop("Babble_Question", FadeOutLength);
	}
	public void StopWithFade_Eee()
	{
		AudioController.Stop("Eee", FadeOutLength);
	}
	public void StopWithFade_Eep()
	{
		AudioController.Stop("Eep", FadeOutLength);
	}
	public void StopWithFade_Huh()
	{
		AudioController.Stop("Huh", FadeOutLength);
	}
	public void StopWithFade_Hut()
	{
		AudioController.Stop("Hut", FadeOutLength);
	}
	public void StopWithFade_Laugh_of_Triumph()
	{
		// Uses the same spaced key as the play and stop methods above.
		AudioController.Stop("Laugh of Triumph", FadeOutLength);
	}
	public void StopWithFade_No()
	{
		AudioController.Stop("No", FadeOutLength);
	}
	public void StopWithFade_Scream()
	{
		AudioController.Stop("Scream", FadeOutLength);
	}
	public void StopWithFade_Strain_01()
	{
		AudioController.Stop("Strain_01", FadeOutLength);
	}
	public void StopWithFade_Strain_02()
	{
		AudioController.Stop("Strain_02", FadeOutLength);
	}
	public void StopWithFade_Want_Money()
	{
		AudioController.Stop("Want_Money", FadeOutLength);
	}
	public void StopWithFade_Yep()
	{
		AudioController.Stop("Yep", FadeOutLength);
	}
	
	// Cutscene Audio
	public void StopWithFade_Bomb_Panic_CA()
	{
		AudioController.Stop("Bomb_Panic_CA", FadeOutLength);
	}
	public void StopWithFade_Chanting_CA()
	{
		AudioController.Stop("Chanting_CA", FadeOutLength);
	}
	public void StopWithFade_Croud_No_CA()
	{
		AudioController.Stop("Croud_No_CA", FadeOutLength);
	}
	public void StopWithFade_Dont_Know_CA()
	{
		AudioController.Stop("Dont_Know_CA", FadeOutLength);
	}
	public void StopWithFade_Frustrated_Noise_CA()
	{
		AudioController.Stop("Frustrated_Noise_CA", FadeOutLength);
	}
	public void StopWithFade_HMmmmm_CA()
	{
		AudioController.Stop("HMmmmm_CA", FadeOutLength);
	}
	public void StopWithFade_Huge_AHA_CA()
	{
		AudioController.Stop("Huge_AHA_CA", FadeOutLength);
	}
	public void StopWithFade_Hurt_Back_CA()
	{
		AudioController.Stop("Hurt_Back_CA", FadeOutLength);
	}
	public void StopWithFade_Laughter_CA()
	{
		AudioController.Stop("Laughter_CA", FadeOutLength);
	}
	public void StopWithFade_Pervy_Bell_CA()
	{
		AudioController.Stop("Pervy_Bell_CA", FadeOutLength);
	}
	public void StopWithFade_Psy_Talking_CA()
	{
		AudioController.Stop("Psy_Talking_CA", FadeOutLength);
	}
	public void StopWithFade_Scared_Running_CA()
	{
		AudioController.Stop("Scared_Running_CA", FadeOutLength);
	}
	public void StopWithFade_Straining_Slip_CA()
	{
		AudioController.Stop("Straining_Slip_CA", FadeOutLength);
	}
	
	// Other Sounds
	public void StopWithFade_Big_Bomb_Warning()
	{
		// Fades over FadeOutLength, while CargoBomb passes a literal 0.5 when it stops this key.
		AudioController.Stop("Big_Bomb_Warning", FadeOutLength);
	}
	public void StopWithFade_Tiger_Growl()
	{
		AudioController.Stop("Tiger_Growl", FadeOutLength);
	}
	
	// Explosions
	public void StopWithFade_Bang_Normal()
	{
		AudioController.Stop("Bang_Normal", FadeOutLength);
	}
	
	// Nuke
	public void StopWithFade_Atomic_Bomb()
	{
		AudioController.Stop("Atomic_Bomb", FadeOutLength);
	}
	
	// Sea
	public void StopWithFade_Game_Waves()
	{
		AudioController.Stop("Game_Waves", FadeOutLength);
	}
	
	// Dock
	public void StopWithFade_Dock_Sounds()
	{
		AudioController.Stop("Dock_Sounds", FadeOutLength);
	}
	
	// People on Ground
	public void StopWithFade_Mumbleing_CA1()
	{
		AudioController.Stop("Mumbleing_CA1", FadeOutLength);
	}
	public void StopWithFade_Rain()
	{
		AudioController.Stop("Rain", FadeOutLength);
	}
	
	// Video Bell
	public void StopWithFade_Bang_Bell()
	{
		AudioController.Stop("Bang_Bell", FadeOutLength);
	}
	
	// Woman Crying
	public void StopWithFade_Bwaaa_CA1()
	{
		AudioController.Stop("Bwaaa_CA1", FadeOutLength);
	}
	
	// People Hiding Bell
	public void StopWithFade_Hide_Bell_CA1()
	{
		// A new sound needs a Play_, Stop_ and StopWithFade_ method like these, each passing the
		// same key, so that every key can be stopped both ways.
		AudioController.Stop("Hide_Bell_CA1", FadeOutLength);
	}
}
