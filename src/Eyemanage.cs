/*
 * Each frame offsets this object from its start position toward the mouse, scaled by factor
 * against reference and clamped to limit.
 */
using UnityEngine;

public class Eyemanage : MonoBehaviour {
	public Transform reference;
	private Vector3 center;
	public float factor = 0.25f;
	public float limit = 0.08f;
	void Start () {
		center = transform.position;
	}
	void Update () {
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		p.z = 0;
		Vector3 d = (p - reference.position) * factor;
		// With factor 0.25, a mouse 1 unit away gives 0.25, which is clamped to 0.08.
		d = Vector3.ClampMagnitude(d, limit);
		transform.position = center + d;
	}
}
