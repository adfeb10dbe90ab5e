/*
 * Quits the application when it receives OnClick.
 */
using UnityEngine;

public class GUIButtonExit : MonoBehaviour 
{
	void OnClick() 
	{
		Application.Quit();
	}
}
