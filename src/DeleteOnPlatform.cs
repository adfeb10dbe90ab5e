/*
 * In Awake, destroys its own GameObject when the flag for the current runtime platform is set. On
 * any other platform, the object is always kept.
 */
using UnityEngine;

public class DeleteOnPlatform : MonoBehaviour 
{
	public bool DeleteOnIOS;
	public bool DeleteOnAndroid;
	public bool DeleteOnWeb;
	public bool DeleteInEditor;
	
	void Awake()
	{
		// The platform groups do not overlap, so at most one branch can match.
		if (DeleteOnIOS && Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Destroy(gameObject);
		}
		else if (DeleteOnAndroid && Application.platform == RuntimePlatform.Android)
		{
			Destroy(gameObject);
		}
		else if (DeleteOnWeb && (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer))
		{
			Destroy(gameObject);
		}
		else if (DeleteInEditor && (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor))
		{
			Destroy(gameObject);
		}
	}
}
