/*
 * Every frame the health display turns toward the camera named Main Camera, grows with its
 * distance to Camera.main, and sits yOffset above its root's first child.
 */
using UnityEngine;

public class HealthLook : MonoBehaviour {

	private Camera mainCamera = null;
	private float camX;
	public float yOffset;
	public float sizeOffset;
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		camX = mainCamera.transform.localEulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (mainCamera.transform);
		float distance = (Camera.main.transform.position - transform.position).magnitude;
		// Scale is distance divided by sizeOffset, so 20 units away with sizeOffset 10 gives 2;
		// sizeOffset must not be zero.
		transform.localScale = new Vector3 (distance / sizeOffset, distance / sizeOffset, distance / sizeOffset);
		float newY = transform.root.GetChild (0).localPosition.y + yOffset;
		transform.localPosition = new Vector3 (transform.localPosition.x, newY, transform.localPosition.z);
	}
}
