/*
 * Started when the loader scene opens: removes any texture loader instance left by an earlier load
 * together with its parent object, frees unused assets, and creates a fresh loader under
 * TextureLoaderParent.
 */
using UnityEngine;

public class LoaderScene : MonoBehaviour {
	public GameObject TextureLoaderParent;

	// Use this for initialization
	void Start () {
		
		//warnings
		if (TextureLoaderParent == null) Debug.LogWarning("TextureLoaderParent not set");
			
		GameObject texLoader = GameObject.Find("_GUITextureLoader(Clone)");
		if (texLoader != null) {
			GameObject go = texLoader.transform.parent.gameObject;	
			DestroyImmediate(texLoader);
			DestroyImmediate(go);
			texLoader = null;
			go = null;
			Resources.UnloadUnusedAssets();
		}
		
		texLoader = Instantiate(Resources.Load("_GUITextureLoader", typeof(GameObject))) as GameObject;
		texLoader.transform.parent = TextureLoaderParent.transform;
	}
	
}
