using UnityEngine;

public class GUIOnClickChangeState : MonoBehaviour {
	
	public bool GoBack; //If the UI should make the game go back to the last state
	public bool Toggle; //If the UI should toggle between the states
	public GameManager.StateName StateName1; //The state the UI should change to if Toggle or GoBack are false
	public GameManager.StateName StateName2; //The second toggled state
	
	private bool toggled = false; //If the state of the UI is toggled
	
	
	private void OnClick() {
		if (GoBack) {
			GameManager.getInstance().goBack(gameObject);
		}
		else if (!Toggle || (Toggle && !toggled)) {
			GameManager.getInstance().changeState(StateName1, gameObject);
			toggled = !toggled;
		}		
		else {
			GameManager.getInstance().changeState(StateName2, gameObject);
			toggled = !toggled;
		}
	}
	
	/// <summary>
	/// Makes the next toggle click go to StateName1 again.
	/// </summary>
	public void ResetToggled() {
		toggled = false;
	}
}
