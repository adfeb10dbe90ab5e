/*
 * Asks for confirmation through an Android alert before resetting level progress. The alert-button
 * handler is registered only while the component is enabled.
 */
using UnityEngine;

public class GUIButtonResetProgress : MonoBehaviour
{
	private bool currentlyPrompting;
	
	void OnEnable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
    }
     
    void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
    }
	
	void OnClick() 
	{
		// Marks that the next answer belongs to this prompt.
		currentlyPrompting = true;
		EtceteraAndroid.showAlert("Reset level progress", "This will reset your progress through the game. Are you sure you want to continue?", "Yes", "No");
	}
	
	void alertButtonClicked( string button )
	{
		if (currentlyPrompting && button == "Yes")
		{
			GUILevelButtonLoader.getInstance().ResetLevelProgress();
		}
		// Cleared on any button, so a later alert from elsewhere cannot trigger a reset.
		currentlyPrompting = false;
    }
}
