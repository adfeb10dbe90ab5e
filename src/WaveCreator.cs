/*
 * Builds a wave as a RageSpline shape on a hidden child object and regenerates it from the
 * inspector-editable wavePoints list. Awake creates the child, adds its components, loads its
 * material and pushes every inspector style, physics and quality setting into the spline once.
 * CreateWaves must come after Awake: it shows the child, rebuilds all spline points, refreshes the
 * mesh, turns the collider into a trigger and restarts a LevelEditor on the same object if one
 * exists. endX keeps the x of the last used point and is read through GetEndX.
 */
using UnityEngine;
using System.Collections.Generic;


public class WaveCreator : MonoBehaviour {

	public RageSpline.Outline outline = RageSpline.Outline.Free;	
	public Color outlineColor1 = Color.black;
	public Color outlineColor2 = Color.black;
	public float outlineWidth = 0.1f;
	public RageSpline.Corner outlineCourner;
	public RageSpline.OutlineGradient outlineGradient;

	public RageSpline.Fill fill = RageSpline.Fill.Landscape;	
	public Color fillColor1 = new Color(100.0f/255.0f,150.0f/255.0f,255.0f/255.0f);	
	public Color fillColor2 = Color.blue;	
	public float landscapeBottomDepth = 40;
	public float landscapeOutlineAlign;
	public RageSpline.Emboss emboss;
	public RageSpline.UVMapping texturing1;
	public RageSpline.UVMapping texturing2;
	
	public RageSpline.Physics physics = RageSpline.Physics.MeshCollider;	
	public int physicsSplitCount = 128;
	public float physicsZDepth = 100;
	public float physicsNormalOffset;
	public PhysicMaterial physicsMaterial;
	public bool physicsConvex;
	
	public int vertexCount = 128;
	public float antialiasingWidth = 0.1f;
	public bool optimize = true;
	public float optimizeAngle = 1;	
	
	public float distanceBetweenPoints = 20f;
	public bool isAbsoluteX = true;
	public bool isAbsoluteXLast2Points = true;
	
	public List<PointDetail> wavePoints;
	
	private GameObject waveObject;
	private IRageSpline rageSpline;
	private LevelEditor editor;

	private float endX;	

	/// <summary>
	/// Serializable so the list can be edited in the inspector; entries with UsePoint false are
	/// skipped entirely when points are built.
	/// </summary>
	[System.Serializable]
	public class PointDetail
	{
		public float PointX;
		public float PointY;
		public float PointControlY;
		public bool UsePoint = true;
		public bool Editable = true;
		public float PointControlX = 5f;
	}
	
	void Awake()
	{
		waveObject = new GameObject("Wave");		
		waveObject.transform.parent = transform;
		// Puts the wave's origin at the left edge of the orthographic view: with orthographicSize
		// 5 and aspect 1.6 the local position is (-8, -1.25, -10).
		waveObject.transform.localPosition = new Vector3 ( -1 * Camera.mainCamera.orthographicSize * Camera.mainCamera.aspect, Camera.mainCamera.orthographicSize / -4, -10 );
		waveObject.AddComponent<WaterCollision>();
		waveObject.layer = 10;
		waveObject.AddComponent("RageSpline");
		rageSpline = waveObject.GetComponent(typeof(RageSpline)) as IRageSpline;
		
		MeshRenderer renderer = waveObject.GetComponent<MeshRenderer>();		
		Material material = Resources.Load("RageSplineMaterial") as Material;
		renderer.material = material;	

		// Stays hidden until CreateWaves activates it.
		waveObject.SetActive(false);
		
		// The settings are only copied here, so field changes made after Awake do not reach the
		// spline.
		SetRageSplineSettings();
	}
	
	// Use this for initialization
	void Start () 
	{	
	}

	public void CreateWaves()
	{
		waveObject.SetActive(true);
		
		// Clearing first means repeated calls replace the points instead of appending to them.
		RemoveAllPoints();
		
		CreatePoints();
		
		rageSpline.RefreshMesh();
		
		MeshCollider collider = waveObject.GetComponent<MeshCollider>();
		collider.isTrigger = true; //disable normal collision events
		
		// The editor is looked up on this object on each call; with none attached this step is
		// skipped.
		editor = GetComponent(typeof(LevelEditor)) as LevelEditor;
		if(editor)
		{
			editor.deleteControls();
			editor.startEditor();
		}
	}

	public void HideWaves()
	{
		waveObject.SetActive(false);
	}
	
	public IRageSpline GetIRageSpline()
	{
		return rageSpline;
	}

	public float GetEndX()
	{
		return endX;
	}
		
	private void SetRageSplineSettings()
	{		
		rageSpline.SetOutline(outline);
		rageSpline.SetOutlineColor1(outlineColor1);
		rageSpline.SetOutlineColor2(outlineColor2);
		rageSpline.SetOutlineWidth(outlineWidth);
		rageSpline.SetCorners(outlineCourner);
		rageSpline.SetOutlineGradient(outlineGradient);
		
		rageSpline.SetFill(fill);
		rageSpline.SetFillColor1(fillColor1);
		rageSpline.SetFillColor2(fillColor2);
		rageSpline.SetLandscapeBottomDepth(landscapeBottomDepth);
		rageSpline.SetLandscapeOutlineAlign(landscapeOutlineAlign);
		
		rageSpline.SetEmboss(emboss);
		rageSpline.SetTexturing1(texturing1);
		rageSpline.SetTexturing2(texturing2);

		rageSpline.SetPhysics(physics);
		rageSpline.SetPhysicsColliderCount(physicsSplitCount);
		rageSpline.SetPhysicsZDepth(physicsZDepth);
		rageSpline.SetPhysicsNormalOffset(physicsNormalOffset);
		rageSpline.SetPhysicsMaterial(physicsMaterial);
		rageSpline.SetCreateConvexMeshCollider(physicsConvex);
		
		rageSpline.SetVertexCount(vertexCount);
		rageSpline.SetAntialiasingWidth(antialiasingWidth);
		rageSpline.SetOptimize(optimize);
		rageSpline.SetOptimizeAngle(optimizeAngle);		
	}
	
	private void RemoveAllPoints()
	{
		rageSpline.ClearPoints();
	}
	
	private void CreatePoints()
	{
		endX = 0;
		// The check counts all entries, including unused ones; with fewer than two the spline is
		// left empty.
		if(wavePoints.Count > 1)
		{
			int count = 0;
			for(int i=0; i<wavePoints.Count; ++i)
			{
				if(wavePoints[i].UsePoint == true)
				{
					// In relative mode each X is an offset from the previous used point, except
					// the last two when isAbsoluteXLast2Points is set: X values 0, 20, 20, 100,
					// 100 give endX 0, 20, 40, 100, 100.
					if(isAbsoluteX == true)
						endX = wavePoints[i].PointX;
					else if(isAbsoluteXLast2Points == true && i >= (wavePoints.Count-2))
					{
						endX = wavePoints[i].PointX;
					}					
					else
						endX += wavePoints[i].PointX;
					
					// count only grows for used points, so spline indices stay contiguous from
					// zero.
					rageSpline.AddPoint(count, new Vector3(endX, wavePoints[i].PointY, 0), new Vector3(wavePoints[i].PointControlX,wavePoints[i].PointControlY,0));
					count++;
				}
			}			
		}
		else
			Debug.LogWarning("Not enough points specified");
	}
}
