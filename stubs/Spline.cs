// Stand-in for a spline asset's Spline and SplineNode: a path through the node transforms, straight
// from node to node. The normalized parameter runs by arc length, 0 at the first node and 1 at the
// last. Orientation looks along the path, its up blended from the nodes' up vectors. The path is
// rebuilt from the nodes whenever they (or the spline's own transform) have moved since the last
// build, so a spline set up in a scene works without UpdateSpline.
using System.Collections.Generic;
using UnityEngine;

public class SplineNode : MonoBehaviour {
}

public class Spline : MonoBehaviour {
	/// <summary>
	/// Up: the path's up follows the up vectors of the nodes' rotations.
	/// </summary>
	public enum NormalMode { Up }
	
	public NormalMode normalMode = NormalMode.Up;
	public List<SplineNode> splineNodesArray = new List<SplineNode>();
	
	// The last build: world position and up of each node, and the path length up to each node.
	private Vector3[] points = new Vector3[0];
	private Vector3[] ups = new Vector3[0];
	private float[] lengths = new float[0];
	// What the build was made from: the nodes' local poses and this transform's world pose.
	private Vector3[] nodePositions = new Vector3[0];
	private Quaternion[] nodeRotations = new Quaternion[0];
	private Vector3 builtPosition;
	private Quaternion builtRotation;
	
	public SplineNode[] SplineNodes {
		get { return splineNodesArray.ToArray(); }
	}
	
	/// <summary>
	/// Appends a node at the end of the path, as a child of the spline, and returns its object.
	/// </summary>
	public GameObject AddSplineNode() {
		GameObject go = new GameObject("SplineNode");
		go.transform.parent = transform;
		splineNodesArray.Add(go.AddComponent<SplineNode>());
		return go;
	}
	
	public void UpdateSpline() {
		build();
	}
	
	public Vector3 GetPositionOnSpline(float param) {
		refresh();
		return positionAt(param);
	}
	
	public Quaternion GetOrientationOnSpline(float param) {
		refresh();
		if(points.Length < 2) {
			return transform.rotation;
		}
		float distance = Mathf.Clamp01(param) * getLength();
		int i = stretchAt(distance);
		// A stretch of no length at the end has no direction; the one before it gives it.
		while(i > 0 && lengths[i + 1] == lengths[i]) {
			i--;
		}
		float f = fraction(i, distance);
		return Quaternion.LookRotation(points[i + 1] - points[i], Vector3.Lerp(ups[i], ups[i + 1], f));
	}
	
	public float ConvertDistanceToNormalizedParameter(float distance) {
		refresh();
		float length = getLength();
		return length > 0f ? distance / length : 0f;
	}
	
	public float ConvertNormalizedParameterToDistance(float param) {
		refresh();
		return param * getLength();
	}
	
	/// <summary>
	/// Samples the parameters from start to end every step, then halves the step around the closest
	/// sample iterations times.
	/// </summary>
	public float GetClosestPointParam(Vector3 point, int iterations, float start, float end, float step) {
		refresh();
		float best = start;
		float bestDistance = float.MaxValue;
		for(float t = start; t < end + step; t += step) {
			float param = Mathf.Min(t, end);
			float d = (positionAt(param) - point).sqrMagnitude;
			if(d < bestDistance) {
				best = param;
				bestDistance = d;
			}
		}
		for(int k = 0; k < iterations; k++) {
			step *= 0.5f;
			float center = best;
			for(int side = -1; side <= 1; side += 2) {
				float param = Mathf.Clamp(center + side * step, start, end);
				float d = (positionAt(param) - point).sqrMagnitude;
				if(d < bestDistance) {
					best = param;
					bestDistance = d;
				}
			}
		}
		return best;
	}
	
	private float getLength() {
		return lengths.Length > 0 ? lengths[lengths.Length - 1] : 0f;
	}
	
	private Vector3 positionAt(float param) {
		if(points.Length == 0) {
			return transform.position;
		}
		if(points.Length == 1) {
			return points[0];
		}
		float distance = Mathf.Clamp01(param) * getLength();
		int i = stretchAt(distance);
		return Vector3.Lerp(points[i], points[i + 1], fraction(i, distance));
	}
	
	/// <summary>
	/// The index of the node that starts the stretch holding distance, skipping stretches of no length.
	/// </summary>
	private int stretchAt(float distance) {
		int i = 0;
		while(i < points.Length - 2 && (lengths[i + 1] < distance || lengths[i + 1] == lengths[i])) {
			i++;
		}
		return i;
	}
	
	private float fraction(int i, float distance) {
		float stretch = lengths[i + 1] - lengths[i];
		return stretch > 0f ? (distance - lengths[i]) / stretch : 0f;
	}
	
	private void refresh() {
		int n = splineNodesArray.Count;
		bool moved = n != points.Length || transform.position != builtPosition || !same(transform.rotation, builtRotation);
		for(int i = 0; i < n && !moved; i++) {
			Transform t = splineNodesArray[i].transform;
			// Nodes placed elsewhere than under the spline are read afresh every time.
			moved = !ReferenceEquals(t.parent, transform) || t.localPosition != nodePositions[i] || !same(t.localRotation, nodeRotations[i]);
		}
		if(moved) {
			build();
		}
	}
	
	private void build() {
		int n = splineNodesArray.Count;
		points = new Vector3[n];
		ups = new Vector3[n];
		lengths = new float[n];
		nodePositions = new Vector3[n];
		nodeRotations = new Quaternion[n];
		for(int i = 0; i < n; i++) {
			Transform t = splineNodesArray[i].transform;
			points[i] = t.position;
			ups[i] = t.rotation * Vector3.up;
			lengths[i] = i == 0 ? 0f : lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
			nodePositions[i] = t.localPosition;
			nodeRotations[i] = t.localRotation;
		}
		builtPosition = transform.position;
		builtRotation = transform.rotation;
	}
	
	private static bool same(Quaternion a, Quaternion b) {
		return a.x == b.x && a.y == b.y && a.z == b.z && a.w == b.w;
	}
}
