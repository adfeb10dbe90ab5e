/*
 * Lets the user reshape a wave spline built by the WaveCreator on the same object. Start builds
 * the waves once. startEditor then creates a set of draggable handles for each spline point and
 * turns on editing. Update selects the nearest visible handle on mouse down and drags it while the
 * button is held. Each drag moves the spline and writes the new position back into wc.wavePoints.
 * OnGUI edits that same list directly to add, remove or toggle points, rebuilding the waves each
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelEditor : MonoBehaviour {

    /// <summary>
    /// The handle that is highlighted with selectedColor, or null when nothing is selected.
    /// </summary>
    private RageSpline activeControl;
    public List<Controls> controls;
    private bool editing;
    /// <summary>
    /// Null until startEditor runs. Update only reads it once editing is true.
    /// </summary>
    private IRageSpline rageSpline;
    private WaveCreator wc;

    public Camera mc;
    public Color selectedColor = new Color(1f, 1f, 0.4f);
    public Color unSelectedColor = new Color(1f, 1f, 1f);
    public GameObject controlPointPrefab;
    public GameObject handleControlPointPrefab;
    public GameObject handleLinePrefab;

    public float maxSelectionRange = 2f;
    /// <summary>
    /// Index of the spline point that owns the selected handle, or -1 when nothing is selected.
    /// </summary>
    private int activeControlPointIndex = -1;
    private ControlType activeControlType = ControlType.NotSelected;

    void Awake()
    {
        controls = new List<Controls>();
    }

    private void Start()
    {
        //Sets up the wave from the wave creator on the same object
        wc = (WaveCreator)this.GetComponent(typeof(WaveCreator));
        wc.CreateWaves();


        // Replaces the default of 8 with the real point count. The +/- buttons keep this value in
        // step with wavePoints.Count.
        waveNumberCurrent = wc.wavePoints.Count;
    
    }

    void Update() {
        if (editing) {
            // The mouse ray is flattened to z = 0, the plane that selection distances and drags
            // are measured in.
            Vector3 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            worldPosition = new Vector3(worldPosition.x, worldPosition.y, 0);

            // Selection happens only on the press frame. While the button is held, the same handle
            // keeps being dragged wherever the cursor goes.
            if (Input.GetMouseButtonDown(0)) {
                selectNearestItem(worldPosition);
            }

            if (Input.GetMouseButton(0)) {
                updateActiveControlPosition(worldPosition);
                refreshEditorGUI();
                rageSpline.RefreshMesh();
            }            
        }        
    }

    private bool showControls = true;
    private int waveNumberCurrent = 8;
    private int waveNumberMin = 8;
    private int waveNumberMax = 20;
    private int waveSelected = 0;
    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 100, 55), "Point Number");
        if (GUI.Button(new Rect(20, 35, 20, 20), "-"))
        {  
            // The x values move down one slot at the tail and the third-from-last entry is
            // removed. For example, a tail with x values 60, 70, 80 ends as 60, 70, so the last
            // two points stay at the spacing of the points before them.
            if (waveNumberCurrent > waveNumberMin)
            {
                //Move the last points down one
                wc.wavePoints[wc.wavePoints.Count - 1].PointX = wc.wavePoints[wc.wavePoints.Count - 2].PointX;
                wc.wavePoints[wc.wavePoints.Count - 2].PointX = wc.wavePoints[wc.wavePoints.Count - 3].PointX;
                
                waveNumberCurrent--;

                wc.wavePoints.RemoveAt(wc.wavePoints.Count - 3);

                wc.CreateWaves();
            }
        }
        GUI.Label(new Rect(45, 35, 20, 20), waveNumberCurrent.ToString());
        if (GUI.Button(new Rect(70, 35, 20, 20), "+"))
        {  
            // The new point is appended one distanceBetweenPoints past the previous last point and
            // cannot be edited. The point that is now fifth from the end becomes editable. Going
            // from 8 to 9 points, for example, makes index 4 editable.
            if (waveNumberCurrent < waveNumberMax)
            {
                waveNumberCurrent++;

                wc.wavePoints.Add(new WaveCreator.PointDetail());
                wc.wavePoints[wc.wavePoints.Count - 1].UsePoint = true;
                wc.wavePoints[wc.wavePoints.Count - 1].Editable = false;
                wc.wavePoints[wc.wavePoints.Count - 1].PointX = wc.wavePoints[wc.wavePoints.Count - 2].PointX + wc.distanceBetweenPoints;

                wc.wavePoints[wc.wavePoints.Count - 5].Editable = true;

                wc.CreateWaves();
            }
        }

        GUI.Box(new Rect(120, 10, 100, 55), "Select Point");
        if (GUI.Button(new Rect(130, 35, 20, 20), "<"))
        {
            if (waveSelected > 0)
            {
                waveSelected--;
                MoveCamera();
            }
        }
        GUI.Label(new Rect(155, 35, 20, 20), waveSelected.ToString());
        if (GUI.Button(new Rect(180, 35, 20, 20), ">"))
        {
            if (waveSelected < waveNumberCurrent - 1)
            {
                waveSelected++;
                MoveCamera();
            }
        }

        // Use can only be toggled from the third point to the third-from-last point. The first two
        // and last two points keep their current setting.
        if (waveSelected >= 2 && waveSelected <= waveNumberCurrent - 3)
        {
            GUI.Box(new Rect(470, 10, 100, 55), "Use Point");
            bool use = GUI.Toggle(new Rect(480, 35, 40, 20), wc.wavePoints[waveSelected].UsePoint, "Use");
            if (use != wc.wavePoints[waveSelected].UsePoint)
            {
                wc.wavePoints[waveSelected].UsePoint = use;
                wc.CreateWaves();
            }
        }

        
    
        if (GUI.Button(new Rect(Screen.width - 160, 10, 150, 30), "Toggle Point Controls"))
        {
            toggleControls();
        }
    
    }
	// Move camera to new position
	void MoveCamera ()
	{
		// The camera slides along x only, to the nominal x of the selected point
		// (distanceBetweenPoints * waveSelected), keeping its y and z.
		mc.transform.position = new Vector3(wc.distanceBetweenPoints*waveSelected, mc.transform.position.y, mc.transform.position.z);
	}

    /// <summary>
    /// Must run after Start, because it needs wc. It builds one Controls set per spline point, each
    /// with a point handle, in and out handles, and a connecting line, all under one parent so they
    /// can be hidden together.
    /// </summary>
    public void startEditor() {
        rageSpline = wc.GetIRageSpline();
        controls.Clear();

        int ctrlNum = 0;

        //Create the control points for these wave points
        for (int i = 0; i < rageSpline.GetPointCount(); i++)
        {
            controls.Add(new Controls());

            //Create the parent transform
            GameObject controlsParent = new GameObject("ControlSet"+i);
            controlsParent.transform.parent = transform;
            controlsParent.transform.localPosition = Vector3.zero;
            controls[i].parent = controlsParent;

            //Create the main control point
            GameObject controlPoint = Instantiate(controlPointPrefab, rageSpline.GetPositionWorldSpace(i) + new Vector3(0f, 0f, -1f), Quaternion.identity) as GameObject;
            controlPoint.transform.parent = controlsParent.transform;
            controls[i].controlPoint = controlPoint.GetComponent(typeof(RageSpline)) as RageSpline;
            controls[i].controlPoint.SetFillColor1(unSelectedColor);


            //Create the in control point
            GameObject inControlPoint = Instantiate(handleControlPointPrefab, rageSpline.GetInControlPositionWorldSpace(i) + new Vector3(0f, 0f, -1f), Quaternion.identity) as GameObject;
            inControlPoint.transform.parent = controlsParent.transform;
            controls[i].inControlPoint = inControlPoint.GetComponent(typeof(RageSpline)) as RageSpline;
            controls[i].inControlPoint.SetFillColor1(unSelectedColor);


            //Create the out control point
            GameObject outControlPoint = Instantiate(handleControlPointPrefab, rageSpline.GetOutControlPositionWorldSpace(i) + new Vector3(0f, 0f, -1f), Quaternion.identity) as GameObject;
            outControlPoint.transform.parent = controlsParent.transform;
            controls[i].outControlPoint = outControlPoint.GetComponent(typeof(RageSpline)) as RageSpline;
            controls[i].outControlPoint.SetFillColor1(unSelectedColor);

            //Create handle lines for showing out and in controls
            GameObject handleLine = Instantiate(handleLinePrefab, rageSpline.GetPositionWorldSpace(i) + new Vector3(0, 0f, -0.5f), Quaternion.identity) as GameObject;
            handleLine.transform.parent = controlsParent.transform;
            controls[i].handleLine = handleLine.GetComponent(typeof(RageSpline)) as RageSpline;


            // Spline points exist only for wave points with UsePoint set, so ctrlNum counts the
            // unused entries skipped so far. For example, with UsePoint true, false, true, spline
            // point 1 maps to dataIndex 2.
            while (wc.wavePoints[i+ctrlNum].UsePoint == false)
                ctrlNum++;

            controls[i].dataIndex = i + ctrlNum;

            // Points that are not editable, or all points while controls are hidden, get their
            // handles built but turned off. Selection ignores inactive handles.
            if (wc.wavePoints[i + ctrlNum].Editable == false || showControls == false)
                controlsParent.SetActive(false);
        }

        refreshEditorGUI();
        editing = true;
    }

    public void deleteControls() {
        if (controls != null) {
            foreach (Controls c in controls) {
                Destroy(c.parent);
            }
        }
        controls.Clear();
    }

    /// <summary>
    /// Moves every handle to match the spline's current geometry. This assumes controls has at
    /// least one entry for each spline point, which startEditor provides.
    /// </summary>
    public void refreshEditorGUI() {
        for (int i = 0; i < rageSpline.GetPointCount(); i++) {
            controls[i].controlPoint.transform.position = rageSpline.GetPositionWorldSpace(i) + new Vector3(0,0,-1);
            controls[i].inControlPoint.transform.position = rageSpline.GetInControlPositionWorldSpace(i) + new Vector3(0,0,-1);
            controls[i].outControlPoint.transform.position = rageSpline.GetOutControlPositionWorldSpace(i) + new Vector3(0, 0, -1);
            controls[i].handleLine.transform.position = rageSpline.GetPositionWorldSpace(i) + new Vector3(0,0,-0.5f);

            // The handle line is a two-point spline running from the in-control to the
            // out-control. Its tangents are a quarter of each offset from the point, so it draws
            // as a gently curved line.
            controls[i].handleLine.SetPointWorldSpace(0, rageSpline.GetInControlPositionWorldSpace(i));
            controls[i].handleLine.SetPointWorldSpace(1, rageSpline.GetOutControlPositionWorldSpace(i));

            controls[i].handleLine.SetOutControlPositionPointSpace(0, (rageSpline.GetPosition(i) - rageSpline.GetOutControlPosition(i)) * 0.25f);
            controls[i].handleLine.SetOutControlPositionPointSpace(1, (rageSpline.GetInControlPosition(i) - rageSpline.GetPosition(i)) * 0.25f);

            controls[i].handleLine.RefreshMesh(false, true, false);
        }
    }

    public void updateActiveControlPosition(Vector3 position) {
        // Each case moves one part of the spline and copies the result into the matching wave
        // point through dataIndex. With NotSelected, nothing changes.
        switch (activeControlType) {
            case ControlType.Point:
                rageSpline.SetPointWorldSpace(activeControlPointIndex, new Vector3(position.x, position.y, position.z));
                wc.wavePoints[controls[activeControlPointIndex].dataIndex].PointX = position.x;
                wc.wavePoints[controls[activeControlPointIndex].dataIndex].PointY = position.y;
                break;
            case ControlType.InCtrl:
                rageSpline.SetInControlPositionWorldSpace(activeControlPointIndex, new Vector3(position.x, position.y, position.z));
                // The in-control is stored as its mirror: x is made positive and y is negated. For
                // example, a point-space in-control at (-1.5, 0.8) stores PointControlX 1.5 and
                // PointControlY -0.8.
                wc.wavePoints[controls[activeControlPointIndex].dataIndex].PointControlX = Mathf.Abs(rageSpline.GetInControlPositionPointSpace(activeControlPointIndex).x);
                wc.wavePoints[controls[activeControlPointIndex].dataIndex].PointControlY = rageSpline.GetInControlPositionPointSpace(activeControlPointIndex).y*-1f;
                break;
            case ControlType.OutCtrl:
                rageSpline.SetOutControlPositionWorldSpace(activeControlPointIndex, new Vector3(position.x, position.y, position.z));
                wc.wavePoints[controls[activeControlPointIndex].dataIndex].PointControlX = Mathf.Abs(rageSpline.GetOutControlPositionPointSpace(activeControlPointIndex).x);
                // The out-control keeps its y sign, while x is made positive in the same way as
                // the in-control.
                wc.wavePoints[controls[activeControlPointIndex].dataIndex].PointControlY = rageSpline.GetOutControlPositionPointSpace(activeControlPointIndex).y;
                break;
        }
    }

    public void selectNearestItem(Vector3 position) {
        // The search starts from a large sentinel so that the first active handle always wins. The
        // comparison is strict, so on a tie the handle checked earlier stays selected.
        float distance = 1000000000;
        RageSpline prevativeControl = activeControl;
        for (int i = 0; i < rageSpline.GetPointCount(); i++) {
            if ((controls[i].controlPoint.transform.position - position).magnitude < distance && controls[i].controlPoint.gameObject.activeInHierarchy) {
                distance = (controls[i].controlPoint.transform.position - position).magnitude;
                activeControlPointIndex = i;
                activeControlType = ControlType.Point;
                activeControl = controls[i].controlPoint;
            }
            if ((controls[i].inControlPoint.transform.position - position).magnitude < distance && controls[i].inControlPoint.gameObject.activeInHierarchy) {
                distance = (controls[i].inControlPoint.transform.position - position).magnitude;
                activeControlPointIndex = i;
                activeControlType = ControlType.InCtrl;
                activeControl = controls[i].inControlPoint;
            }
            if ((controls[i].outControlPoint.transform.position - position).magnitude < distance && controls[i].outControlPoint.gameObject.activeInHierarchy) {
                distance = (controls[i].outControlPoint.transform.position - position).magnitude;
                activeControlPointIndex = i;
                activeControlType = ControlType.OutCtrl;
                activeControl = controls[i].outControlPoint;
            }
        }
        // When the nearest handle is farther than maxSelectionRange, or no handle is active, the
        // selection is cleared.
        if (distance > maxSelectionRange) {
            activeControl = null;
            activeControlPointIndex = -1;
            activeControlType = ControlType.NotSelected;
        }
        // Colors are swapped only when the selection actually changes. A newly chosen handle also
        // sets waveSelected to its wave point's index, which updates the GUI counter.
        if (prevativeControl != activeControl) {
            if (prevativeControl != null) {
                prevativeControl.SetFillColor1(unSelectedColor);
                prevativeControl.RefreshMesh();
            }
            if (activeControl != null) {
                activeControl.SetFillColor1(selectedColor);
                activeControl.RefreshMesh();
                waveSelected = controls[activeControlPointIndex].dataIndex;
            }
        }
    }

    /// <summary>
    /// Hiding turns off every set. Showing turns back on only the sets whose wave point is
    /// editable, matching what startEditor does.
    /// </summary>
    private void toggleControls()
    {
        if (showControls)
        {
            if (controls != null)
            {
                foreach (Controls c in controls)
                {
                    c.parent.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (controls != null)
            {
                for (int i = 0; i < controls.Count; i++)
                {
                    if (wc.wavePoints[controls[i].dataIndex].Editable)
                    {
                        controls[i].parent.gameObject.SetActive(true);
                    }
                }
            }
        }
        // The flag is also read by startEditor, so a rebuild honors the current visibility.
        showControls = !showControls;
    }

    #region Nested type: ControlType

    private enum ControlType {
        Point,
        InCtrl,
        OutCtrl,
        NotSelected
    }

    #endregion

    #region Nested type: Controls

    [Serializable]
    public class Controls {
        public RageSpline controlPoint;
        public RageSpline handleLine;
        public RageSpline inControlPoint;
        public RageSpline outControlPoint;
        public GameObject parent;
		
		/// <summary>
		/// Index into wc.wavePoints for this spline point. It can be larger than the spline index
		/// because unused wave points are skipped.
		/// </summary>
		public int dataIndex;
    }

    #endregion
}
