/*
 * Rotates a UI wheel image from pointer drags, accumulating the turn, clamping it to ±180 degrees
 * and resetting it to zero on release; callers read the turn scaled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Wheel : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {

	private Image bgImg;
	private float startRot;
	private float lastAngle = 0;
	private float currentAngle = 0;

	// Use this for initialization
	void Start () {
		bgImg = GetComponent<Image> ();

	}

	public void OnPointerDown(PointerEventData pos){
		startRot = angleBetweenPoints (bgImg.transform.position, pos.position);
		OnDrag (pos);
	}

	public void OnPointerUp(PointerEventData pos){
		bgImg.transform.rotation = Quaternion.Euler (0,0,0);
		lastAngle = 0;
		currentAngle = 0;

	}

	 public void OnDrag(PointerEventData pos){
		Vector2 localPos;

		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (bgImg.rectTransform, pos.position, pos.pressEventCamera, out localPos)) {

			float finalRotation = angleBetweenPoints (bgImg.transform.position, pos.position) - startRot;
			// Adds the shortest signed step between the new and previous pointer angles, so
			// crossing the 0/360 seam stays small; for example, 10 after 350 adds DeltaAngle(10,
			// 350) = -20.
			currentAngle += Mathf.DeltaAngle(finalRotation , lastAngle);
			

			   //угол максимального вертикального поворота
			    currentAngle = Mathf.Clamp(currentAngle, -180.0f, 180.0f);
	

			bgImg.transform.rotation = Quaternion.Euler (0,0,-currentAngle);
			lastAngle = finalRotation;
		}
	}

	private float angleBetweenPoints(Vector2 position1, Vector2 position2){
		Vector2 v1 = position2 - position1;
		Vector2 v2 = new Vector2(1,0);
		float angle = Vector2.Angle (v1,v2);
		// Vector2.Angle is unsigned, so the sign of the cross product extends it to 0..360
		// measured from the +x axis.
		if (Vector3.Cross (v1, v2).z > 0) {
			angle = 360 - angle;
		}
		return angle;
	}


	public float GetRotation(){
		return currentAngle/5;
	}

	/// <summary>
	/// Maps the clamped range to -1..1, while GetRotation's divide by 5 gives -36..36.
	/// </summary>
	public float GetRotationNorm(){
		return currentAngle/180;
	}
}
