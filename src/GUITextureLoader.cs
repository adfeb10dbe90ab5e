/*
 * Picks one of three resolution tiers (SD, HD, SHD) for NGUI atlases and fonts, and points each
 * reference atlas and font at a replacement prefab loaded from Resources under "GUI/". Start takes
 * the tier from a fixed inspector choice, or else from a saved "Texture_Resolution" PlayerPrefs
 * value, or else from the screen height, then can load Main_Menu half a second later.
 * SetTextureResolution saves the choice, fills loadedAtlases and loadedFonts, and sets the size
 * percentage string that GetTextureSizePecentage returns. The Button variants only save the choice
 * and load Loader_Scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GUITextureLoader : MonoBehaviour
{
	/// <summary>
	/// Read only by Start, and only when hardCodeAtlasChoice is set.
	/// </summary>
	public enum AtlasResolution{SD,HD,SHD}//SD = 0 HD = 1 SHD = 2
	public bool ShowDebugControls = false;
	public bool DisableInEditor = true;
	/// <summary>
	/// Pixel thresholds compared against Screen.height; with the defaults, 480 gives SD, 720 gives
	/// HD and 1080 gives SHD.
	/// </summary>
	public int HDHeightMin = 500;
	public int SHDHeightMin = 1000;
	public bool hardCodeAtlasChoice = false;
	public AtlasResolution hardCodedAtlas = AtlasResolution.HD;
	public bool DoLevelLoad = true;
	
	/// <summary>
	/// The lists are parallel: entry i of each tier list replaces ReferenceAtlases[i], and only its
	/// name is used, to load "GUI/&lt;name&gt;" from Resources.
	/// </summary>
	public List<UIAtlas> ReferenceAtlases;
	public List<GameObject> SDAtlases;
	public List<GameObject> HDAtlases;
	public List<GameObject> SHDAtlases;
	
	public List<UIFont> ReferenceFonts;
	public List<GameObject> SDFonts;
	public List<GameObject> HDFonts;
	public List<GameObject> SHDFonts;
	
	public UILabel InfoLabel;
	public List<UIButton> ChangeTextureButtons;
	
	/// <summary>
	/// Set in Awake, so the most recently awakened loader wins, and getInstance returns null before
	/// any Awake.
	/// </summary>
	private static GUITextureLoader instance;
	/// <summary>
	/// Stays "50" until a tier is applied, then becomes "100" for SHD, "50" for HD or "25" for SD.
	/// </summary>
	private string textureSizePercentage = "50";
	private GameObject ReplacementAtlas;
	private GameObject ReplacementFont;
	
	public List<GameObject> loadedAtlases;
	private List<GameObject> loadedFonts;
	private int ScreenHeight;
	private int ScreenWidth;
	
	void Awake()
	{
		instance = this;
		loadedAtlases = new List<GameObject>();
		loadedFonts = new List<GameObject>();
	}
	
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		DontDestroyOnLoad(transform.parent.gameObject);
		Resources.UnloadUnusedAssets();
		// Zero or mismatched atlas counts stop Start here, so no tier is applied and no level is
		// loaded; mismatched font counts below only log a warning and carry on.
		if(ReferenceAtlases.Count == 0 || ReferenceAtlases.Count != SDAtlases.Count ||
			ReferenceAtlases.Count != HDAtlases.Count || ReferenceAtlases.Count != SHDAtlases.Count)
		{
			Debug.LogWarning("Incorrect number of atlases supplied");
			return;
		}
		if(ReferenceFonts.Count == 0 || ReferenceFonts.Count != SDFonts.Count ||
			ReferenceFonts.Count != HDFonts.Count || ReferenceFonts.Count != SHDFonts.Count)
		{
			Debug.LogWarning("Incorrect number of fonts supplied");
		}
		
		// Buttons are destroyed when running in the editor with DisableInEditor set, or whenever
		// debug controls are off.
		if((DisableInEditor && Application.isEditor) || ShowDebugControls == false)
		{
			foreach(UIButton u in ChangeTextureButtons)
				Destroy(u.gameObject);
		}
		
		// In the editor with DisableInEditor set, no replacements are applied and Main_Menu is not
		// loaded.
		if(DisableInEditor && Application.isEditor)
			return;
		
		ScreenHeight = Screen.height;
		ScreenWidth = Screen.width;
		
		if(InfoLabel)
			NGUITools.SetActive(InfoLabel.gameObject,ShowDebugControls);
		foreach(UIButton u in ChangeTextureButtons)
		{
			if(u)
				NGUITools.SetActive(u.gameObject,ShowDebugControls);
		}
		
		if(hardCodeAtlasChoice)
		{
			if(hardCodedAtlas== AtlasResolution.SD)
				SetTextureResolutionSD();
			else if( hardCodedAtlas== AtlasResolution.HD)
				SetTextureResolutionHD();
			else
				SetTextureResolutionSHD();
		}
		else if(PlayerPrefs.GetString("Texture_Resolution", string.Empty).Length != 0)
		{
			if(PlayerPrefs.GetString("Texture_Resolution", string.Empty).ToLower() == "sd")
			{
				SetTextureResolutionSD();
			}
			else if(PlayerPrefs.GetString("Texture_Resolution", string.Empty).ToLower() == "hd")
			{
				SetTextureResolutionHD();
			}
			else if(PlayerPrefs.GetString("Texture_Resolution", string.Empty).ToLower() == "shd")
			{
				SetTextureResolutionSHD();
			}
			else if(ScreenHeight >= SHDHeightMin)
			{
				SetTextureResolutionSHD();
			}
			else if(ScreenHeight >= HDHeightMin)
			{
				SetTextureResolutionHD();
			}
			else
			{
				SetTextureResolutionSD();
			}
		}
		else if(ScreenHeight >= SHDHeightMin)
		{
			SetTextureResolutionSHD();
		}
		else if(ScreenHeight >= HDHeightMin)
		{
			SetTextureResolutionHD();
		}
		else
		{
			SetTextureResolutionSD();
		}
		
		if (DoLevelLoad)
		{
			// The level loads after the replacements have already been assigned above.
			Invoke("LoadMainMenuLevel", 0.5f);
		}
	}
	
	public static GUITextureLoader getInstance()
	{
		return instance;
	}
	
	public void SetTextureResolutionSD()
	{
		SetTextureResolution("SD",false);
	}
	public void SetTextureResolutionHD()
	{
		SetTextureResolution("HD", false);
	}
	public void SetTextureResolutionSHD()
	{
		SetTextureResolution("SHD", false);
	}
	public void SetTextureResolutionSDButton()
	{
		SetTextureResolution("SD", true);
	}
	public void SetTextureResolutionHDButton()
	{
		SetTextureResolution("HD", true);
	}
	public void SetTextureResolutionSHDButton()
	{
		SetTextureResolution("SHD", true);
	}
	
	public string GetTextureSizePecentage()
	{
		return textureSizePercentage;
	}
	
	/// <summary>
	/// Clearing the lists first means they only ever hold the current tier's prefabs; on the button
	/// path they stay empty because the method returns before loading anything.
	/// </summary>
	private void SetTextureResolution(string resolution, bool switchViaButton)
	{
		PlayerPrefs.SetString("Texture_Resolution", resolution);
		PlayerPrefs.Save();
		loadedAtlases.Clear();
		loadedFonts.Clear();
		
		if(switchViaButton)
		{
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("Loader_Scene");
			return;
		}
		
		if(ShowDebugControls && InfoLabel)
			InfoLabel.text = "Height: "+ScreenHeight.ToString()+"\nWidth: "+ScreenWidth.ToString();
		
		// Comparison ignores case, and any string that matches neither "shd" nor "hd" takes the SD
		// branch.
		if(resolution.ToLower() == "shd")
		{
			textureSizePercentage = "100";
			for(int i = 0;i < ReferenceAtlases.Count; i++)
			{
				// The cast leaves null if nothing named GUI/<name> exists in Resources; the loaded
				// prefab's UIAtlas becomes the reference atlas's replacement.
				ReplacementAtlas = Resources.Load("GUI/" + SHDAtlases[i].name, typeof(GameObject)) as GameObject;
				ReferenceAtlases[i].replacement = ReplacementAtlas.GetComponent<UIAtlas>();
				loadedAtlases.Add(ReplacementAtlas);
			}
			for(int i = 0;i < ReferenceFonts.Count; i++)
			{
				ReplacementFont = Resources.Load("GUI/" + SHDFonts[i].name, typeof(GameObject)) as GameObject;
				ReferenceFonts[i].replacement = ReplacementFont.GetComponent<UIFont>();
				loadedFonts.Add(ReplacementFont);
			}
			Debug.Log("Setting texture to SHD");
			if(ShowDebugControls && InfoLabel)
				InfoLabel.text += "\nTexture Size: SHD";
		}
		else if(resolution.ToLower() == "hd")
		{
			textureSizePercentage = "50";
			for(int i = 0;i < ReferenceAtlases.Count; i++)
			{
				ReplacementAtlas = Resources.Load("GUI/" + HDAtlases[i].name, typeof(GameObject)) as GameObject;
				ReferenceAtlases[i].replacement = ReplacementAtlas.GetComponent<UIAtlas>();
				loadedAtlases.Add(ReplacementAtlas);
			}
			for(int i = 0;i < ReferenceFonts.Count; i++)
			{
				ReplacementFont = Resources.Load("GUI/" + HDFonts[i].name, typeof(GameObject)) as GameObject;
				ReferenceFonts[i].replacement = ReplacementFont.GetComponent<UIFont>();
				loadedFonts.Add(ReplacementFont);
			}
			Debug.Log("Setting texture to HD");
			if(ShowDebugControls && InfoLabel)
				InfoLabel.text += "\nTexture Size: HD";
		}
		else
		{
			textureSizePercentage = "25";
			for(int i = 0;i < ReferenceAtlases.Count; i++)
			{
				ReplacementAtlas = Resources.Load("GUI/" + SDAtlases[i].name, typeof(GameObject)) as GameObject;
				ReferenceAtlases[i].replacement = ReplacementAtlas.GetComponent<UIAtlas>();
				loadedAtlases.Add(ReplacementAtlas);
			}
			for(int i = 0;i < ReferenceFonts.Count; i++)
			{
				ReplacementFont = Resources.Load("GUI/" + SDFonts[i].name, typeof(GameObject)) as GameObject;
				ReferenceFonts[i].replacement = ReplacementFont.GetComponent<UIFont>();
				loadedFonts.Add(ReplacementFont);
			}
			Debug.Log("Setting texture to SD");
			if(ShowDebugControls && InfoLabel)
				InfoLabel.text += "\nTexture Size: SD";
		}	
		// Runs after the reference atlases and fonts point at the new tier, so assets from a
		// previously used tier are no longer referenced here and can be unloaded.
		Resources.UnloadUnusedAssets();
	}

	private void LoadMainMenuLevel()	
	{
		Application.LoadLevel("Main_Menu");
	}
}
