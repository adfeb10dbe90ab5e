using System;
using UnityEngine;
/// <summary>
/// Contains extra methods for setting up custom GUI controls, eg. horizontal blocks.
/// </summary>
public static class GuiExtensions
{
	/// <summary>
	/// Defines a horizontal block; put all GUILayout calls within the Action parameter
	/// </summary>
	public static Action<Action> Horizontal = delegate(Action horizontalBlockActions)
	{
		GUILayout.BeginHorizontal();
		horizontalBlockActions();
		GUILayout.EndHorizontal();
	};
	
	/// <summary>
	/// Defines a vertical block; put all GUILayout calls within the Action parameter
	/// </summary>
	public static Action<GUIStyle, Action> Vertical = delegate(GUIStyle blockStyle, Action verticalBlockActions)
	{
		// A null style falls back to the default vertical group.
		if (blockStyle == null)
			GUILayout.BeginVertical();
		else
			GUILayout.BeginVertical(blockStyle);
		
		// The block must not end the vertical group itself, because EndVertical follows.
		verticalBlockActions();
		GUILayout.EndVertical();
	};
}
