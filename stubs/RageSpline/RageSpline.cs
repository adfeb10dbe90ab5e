// Replacement for the RageSpline vector-shape plug-in: a spline of points, each with in and out
// controls, read and written in local, point and world space. Its settings are kept; RefreshMesh
// draws nothing, and with Physics MeshCollider gives the object a MeshCollider over the points.
using System.Collections.Generic;
using UnityEngine;

public interface IRageSpline
{
	void SetOutline(RageSpline.Outline outline);
	void SetOutlineColor1(Color color);
	void SetOutlineColor2(Color color);
	void SetOutlineWidth(float width);
	void SetCorners(RageSpline.Corner corners);
	void SetOutlineGradient(RageSpline.OutlineGradient gradient);
	void SetFill(RageSpline.Fill fill);
	void SetFillColor1(Color color);
	void SetFillColor2(Color color);
	void SetLandscapeBottomDepth(float depth);
	void SetLandscapeOutlineAlign(float align);
	void SetEmboss(RageSpline.Emboss emboss);
	void SetTexturing1(RageSpline.UVMapping mapping);
	void SetTexturing2(RageSpline.UVMapping mapping);
	void SetPhysics(RageSpline.Physics physics);
	void SetPhysicsColliderCount(int count);
	void SetPhysicsZDepth(float depth);
	void SetPhysicsNormalOffset(float offset);
	void SetPhysicsMaterial(PhysicMaterial material);
	void SetCreateConvexMeshCollider(bool convex);
	void SetVertexCount(int count);
	void SetAntialiasingWidth(float width);
	void SetOptimize(bool optimize);
	void SetOptimizeAngle(float angle);
	void ClearPoints();
	void AddPoint(int index, Vector3 position, Vector3 outControl);
	void RefreshMesh();
	int GetPointCount();
	Vector3 GetPosition(int index);
	Vector3 GetInControlPosition(int index);
	Vector3 GetOutControlPosition(int index);
	Vector3 GetPositionWorldSpace(int index);
	Vector3 GetInControlPositionWorldSpace(int index);
	Vector3 GetOutControlPositionWorldSpace(int index);
	Vector3 GetInControlPositionPointSpace(int index);
	Vector3 GetOutControlPositionPointSpace(int index);
	void SetPointWorldSpace(int index, Vector3 position);
	void SetInControlPositionWorldSpace(int index, Vector3 position);
	void SetOutControlPositionWorldSpace(int index, Vector3 position);
}

[RequireComponent(typeof(MeshRenderer))]
public class RageSpline : MonoBehaviour, IRageSpline
{
	public enum Outline { None, Loop, Free }
	public enum Corner { Default, Beak }
	public enum OutlineGradient { None, Default, Inverse }
	public enum Fill { None, Solid, Gradient, Landscape }
	public enum Emboss { None, Sharp, Blurry }
	public enum UVMapping { None, Fill, Outline }
	public enum Physics { None, Boundary, MeshCollider, OutlineMeshCollider }

	/// <summary>A point in local space; its controls are offsets from it, the in one mirroring the out one.</summary>
	[System.Serializable]
	public class Point
	{
		public Vector3 position;
		public Vector3 inControl;
		public Vector3 outControl;
	}

	public List<Point> points = new List<Point>();
	public Outline outline = Outline.Loop;
	public Color outlineColor1 = Color.black;
	public Color outlineColor2 = Color.black;
	public float outlineWidth = 1f;
	public Corner corners;
	public OutlineGradient outlineGradient;
	public Fill fill = Fill.Solid;
	public Color fillColor1 = Color.white;
	public Color fillColor2 = Color.blue;
	public float landscapeBottomDepth = 10f;
	public float landscapeOutlineAlign;
	public Emboss emboss;
	public UVMapping texturing1;
	public UVMapping texturing2;
	public Physics physics;
	public int physicsColliderCount = 32;
	public float physicsZDepth = 10f;
	public float physicsNormalOffset;
	public PhysicMaterial physicsMaterial;
	public bool createConvexMeshCollider;
	public int vertexCount = 32;
	public float antialiasingWidth = 1f;
	public bool optimize;
	public float optimizeAngle;

	public void SetOutline(Outline value) { outline = value; }
	public void SetOutlineColor1(Color value) { outlineColor1 = value; }
	public void SetOutlineColor2(Color value) { outlineColor2 = value; }
	public void SetOutlineWidth(float value) { outlineWidth = value; }
	public void SetCorners(Corner value) { corners = value; }
	public void SetOutlineGradient(OutlineGradient value) { outlineGradient = value; }
	public void SetFill(Fill value) { fill = value; }
	public void SetFillColor1(Color value) { fillColor1 = value; }
	public void SetFillColor2(Color value) { fillColor2 = value; }
	public void SetLandscapeBottomDepth(float value) { landscapeBottomDepth = value; }
	public void SetLandscapeOutlineAlign(float value) { landscapeOutlineAlign = value; }
	public void SetEmboss(Emboss value) { emboss = value; }
	public void SetTexturing1(UVMapping value) { texturing1 = value; }
	public void SetTexturing2(UVMapping value) { texturing2 = value; }
	public void SetPhysics(Physics value) { physics = value; }
	public void SetPhysicsColliderCount(int value) { physicsColliderCount = value; }
	public void SetPhysicsZDepth(float value) { physicsZDepth = value; }
	public void SetPhysicsNormalOffset(float value) { physicsNormalOffset = value; }
	public void SetPhysicsMaterial(PhysicMaterial value) { physicsMaterial = value; }
	public void SetCreateConvexMeshCollider(bool value) { createConvexMeshCollider = value; }
	public void SetVertexCount(int value) { vertexCount = value; }
	public void SetAntialiasingWidth(float value) { antialiasingWidth = value; }
	public void SetOptimize(bool value) { optimize = value; }
	public void SetOptimizeAngle(float value) { optimizeAngle = value; }

	public void ClearPoints() { points.Clear(); }

	public void AddPoint(int index, Vector3 position, Vector3 outControl)
	{
		points.Insert(index, new Point { position = position, outControl = outControl, inControl = -outControl });
	}

	public int GetPointCount() { return points.Count; }
	public Vector3 GetPosition(int index) { return points[index].position; }
	public Vector3 GetInControlPosition(int index) { return points[index].position + points[index].inControl; }
	public Vector3 GetOutControlPosition(int index) { return points[index].position + points[index].outControl; }
	public Vector3 GetPositionWorldSpace(int index) { return transform.TransformPoint(GetPosition(index)); }
	public Vector3 GetInControlPositionWorldSpace(int index) { return transform.TransformPoint(GetInControlPosition(index)); }
	public Vector3 GetOutControlPositionWorldSpace(int index) { return transform.TransformPoint(GetOutControlPosition(index)); }
	public Vector3 GetInControlPositionPointSpace(int index) { return points[index].inControl; }
	public Vector3 GetOutControlPositionPointSpace(int index) { return points[index].outControl; }

	public void SetPointWorldSpace(int index, Vector3 position)
	{
		while (points.Count <= index) points.Add(new Point());
		points[index].position = transform.InverseTransformPoint(position);
	}

	public void SetInControlPositionWorldSpace(int index, Vector3 position)
	{
		points[index].inControl = transform.InverseTransformPoint(position) - points[index].position;
		points[index].outControl = -points[index].inControl;
	}

	public void SetOutControlPositionWorldSpace(int index, Vector3 position)
	{
		SetOutControlPositionPointSpace(index, transform.InverseTransformPoint(position) - points[index].position);
	}

	public void SetOutControlPositionPointSpace(int index, Vector3 offset)
	{
		points[index].outControl = offset;
		points[index].inControl = -offset;
	}

	public void RefreshMesh() { RefreshMesh(true, true, true); }

	/// <summary>Draws nothing; the mesh collider, where Physics asks for one, covers the points.</summary>
	public void RefreshMesh(bool refreshFillTriangulation, bool refreshNormals, bool refreshPhysics)
	{
		// Only the MeshCollider mode builds a collider in this stub; Boundary and
		// OutlineMeshCollider add none here, while the plug-in makes colliders for them as well.
		if (!refreshPhysics || physics != Physics.MeshCollider || points.Count == 0) return;
		MeshCollider meshCollider = GetComponent<MeshCollider>() ?? gameObject.AddComponent<MeshCollider>();
		// The collider's mesh is only a box over the point positions in x and y, with control
		// points ignored, where the plug-in's collider follows the curve; e.g. points (0,0) and
		// (4,2) with Landscape fill and bottom depth 10 give a box centred at (2,-4,0), 4 wide, 12
		// high and physicsZDepth deep.
		Vector3 min = points[0].position, max = points[0].position;
		foreach (Point p in points)
		{
			min = new Vector3(Mathf.Min(min.x, p.position.x), Mathf.Min(min.y, p.position.y), 0f);
			max = new Vector3(Mathf.Max(max.x, p.position.x), Mathf.Max(max.y, p.position.y), 0f);
		}
		if (fill == Fill.Landscape) min.y -= landscapeBottomDepth;
		Mesh mesh = new Mesh();
		mesh.bounds = new Bounds((min + max) / 2f, new Vector3(max.x - min.x, max.y - min.y, physicsZDepth));
		meshCollider.sharedMesh = mesh;
		meshCollider.sharedMaterial = physicsMaterial;
		meshCollider.convex = createConvexMeshCollider;
	}
}
