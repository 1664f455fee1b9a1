/*
 * Turns this object into an on-screen joystick knob. A press records the offset between knob and
 * pointer, dragging moves the knob within radius of its rest position on a plane facing the
 * camera, and release snaps it back. GetPosition reports that displacement scaled so its length is
 * at most 1. On mobile one touch is followed by finger id; elsewhere the left mouse button drives
 * it.
 */
using UnityEngine;

public class JoyStick : MonoBehaviour {
	
	private Vector3 oldPosition;
	public float radius = 3f;
	public GameObject cameraObject;
	private Camera _camera;
	private float dist;
	private Vector3 v3Offset;
	private Plane plane;
	private float distanceOffset;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// -1 means no finger holds the knob; only a touch that began on this object's collider is
	/// followed.
	/// </summary>
	private float fingerId = -1;

	void Start(){
		oldPosition = this.transform.position;
		_camera = cameraObject.GetComponent<Camera> ();
	}
	
	void Update() {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			for (int i=0; i<Input.touchCount; i++) {   
				ray = _camera.ScreenPointToRay (Input.GetTouch(i).position);
				if (Input.GetTouch (i).phase == TouchPhase.Began) { 
					if (Physics.Raycast (ray, out hit) && hit.collider != null && hit.collider.transform == this.transform) { 
						fingerId = Input.GetTouch(i).fingerId;
						OnMouseDownEvent (Input.GetTouch (i).position);
					} 
				} 
				if (Input.GetTouch (i).phase == TouchPhase.Moved) {  
					if ((Input.GetTouch (i).fingerId) == fingerId) { 
						OnMouseDragEvent (Input.GetTouch (i).position); 
					} 
				} 
				if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {  
					if ((Input.GetTouch (i).fingerId) == fingerId) { 
						OnMouseUpEvent (Input.GetTouch (i).position); 
						fingerId = -1; 
					} 
				} 
			} 
		} else {
			ray = _camera.ScreenPointToRay(Input.mousePosition);
			if (Input.GetMouseButtonDown(0)) {
				OnMouseDownEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
			}
			if (Input.GetMouseButton(0)) {
				OnMouseDragEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
			}
			if (Input.GetMouseButtonUp(0)) {
				OnMouseUpEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
			}
		}
	}
	
	public Vector3 GetPosition(){
		// Drag clamps the offset to radius, so with radius 3 a knob moved 1.5 units right gives
		// (0.5, 0, 0).
		return (this.transform.position - oldPosition) / radius;
	}

	void OnMouseDownEvent(Vector2 touch){
		// The plane passes through the knob and faces along the camera's view, so later touch rays
		// meet it at the knob's depth.
		plane.SetNormalAndPosition (_camera.transform.forward, this.transform.position); 
		Ray touchRay = _camera.ScreenPointToRay (touch);
		float dist;
		plane.Raycast (touchRay, out dist); 
		// Keeping this offset stops the knob's centre from jumping to the pointer when the drag
		// starts.
		v3Offset = this.transform.position - touchRay.GetPoint (dist); 
	}

	void OnMouseDragEvent(Vector2 touch){
		
		Ray touchRay = _camera.ScreenPointToRay (touch);
		float distanceOffset;
		plane.Raycast (touchRay, out distanceOffset); 
		Vector3 v3TargetPos = touchRay.GetPoint (distanceOffset) + v3Offset;  
		Vector3 direction = v3TargetPos - oldPosition;  
		
		// A target 5 units from rest with radius 3 is pulled back to 3 units along the same
		// direction, keeping the knob inside its circle.
		this.transform.position = oldPosition + Vector3.ClampMagnitude (direction, radius);
	}
	
	void OnMouseUpEvent(Vector2 touch){
		this.transform.position = oldPosition;
	}
}
