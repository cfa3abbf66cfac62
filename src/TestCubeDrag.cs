/*
 * Turns the object about the x axis through fixed angles in response to vertical drags. The
 * integer part of delta picks the angle and the fraction the position between steps. Each drag
 * also turns the linked neighbour, and releasing stops it.
 */
using UnityEngine;

public class TestCubeDrag : MonoBehaviour {
	public float[] angles = new float[]{ 0, 90, 180, 270 };
	public float angleBetween = 90;

	protected float delta = 0.5f;
	protected float pressedDelta;
	protected float mouseSpeed;

	public float idleCurveSpeed = 1;

	public TestCubeDrag other;

	protected bool pressed;
	protected bool neighborForce;
	protected float neighborDelta;
	
	public AnimationCurve rotationCurve;
	public AnimationCurve idleCurve;
	public AnimationCurve neighborCurve;

	private int Current(){
		// With delta = -1.3, the floor is -2, so this gives 2 and the angle is 180.
		return Mathf.Abs (Mathf.FloorToInt(delta)) % angles.Length;
	}

	private float Delta01(){
		return delta - Mathf.FloorToInt(delta);
	}

	private void NeighborRotate(TestCubeDrag other, float amount){
		neighborForce = true;
		// The neighbour's response depends on how far the dragging cube has moved since its press,
		// clamped to 0..1.
		var time = Mathf.Clamp01(Mathf.Abs(other.pressedDelta));
		delta += amount * neighborCurve.Evaluate(time);
	}

	private void NeighborStop(TestCubeDrag other){
		neighborForce = false;
	}

	private void Awake(){
		// A drag the full screen height moves delta by 2, which is two steps.
		mouseSpeed = 2f/Screen.height;
	}

	private void Update(){
		if(!neighborForce && !pressed){
			// At rest, delta eases to the middle of its step, where ang is 0 if the curve maps 1
			// to 1.
			var goal = Mathf.FloorToInt(delta)+0.5f;
			delta = Mathf.MoveTowards(delta, goal, Time.deltaTime * idleCurveSpeed);
		}

		var t01 = Delta01();
		// Folds the fraction into 0..1..0, peaking at 0.5, so one curve serves both halves. The
		// final01 line below unfolds it.
		var forward = (t01 <= 0.5f ? t01 : 1-t01) * 2;

		float curved;

		if (pressed || neighborForce) {
			curved = rotationCurve.Evaluate (forward);
		} else {
			curved = idleCurve.Evaluate(forward);
		}

		var final01 = (t01 <= 0.5f ? curved : 2-curved) * 0.5f;
		var ang = final01 * angleBetween - angleBetween * 0.5f;

		var target = angles[Current()] - ang;
		transform.rotation = Quaternion.AngleAxis(target, Vector3.left);
	}

	private void OnDrag(Vector2 delta){
		var f = delta.y * mouseSpeed;
		this.delta += f;
		pressedDelta += f;
		other.NeighborRotate(this, f);
	}

	private void OnPress(bool down){
		pressed = down;
		if(!pressed){
			other.NeighborStop(this);
		}
		// The drag distance resets on both press and release.
		pressedDelta = 0;
	}
}
