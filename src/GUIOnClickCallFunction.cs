using UnityEngine;

public class GUIOnClickCallFunction : MonoBehaviour {
	
	//This script can be used to make a UI button send out a function call message.
	
	public GameObject EventReceiver; //The object that will recieve the OnClick function call
	public string FuntionName; //The message to be sent
	
	public bool RefindRecieverByNameOnLoad = false;
	public string NameToFind = string.Empty;
	
	private void Awake() {
		if (RefindRecieverByNameOnLoad) {
			EventReceiver = GameObject.Find(NameToFind);
			// Falls back to the instantiated copy, which Unity names with a "(Clone)" suffix.
			if (EventReceiver == null) EventReceiver = GameObject.Find(NameToFind+"(Clone)");
		}
		
		if (EventReceiver == null) Debug.LogWarning("EventReceiver could not be found");
	}
	
	
	private void OnClick() {
		// The sender is passed as the argument; a receiver without the method is ignored.
		if (EventReceiver != null) EventReceiver.SendMessage(FuntionName, this, SendMessageOptions.DontRequireReceiver);
	}
}
