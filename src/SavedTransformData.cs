/*
 * Records this object's scale, position and rotation, both world and local, once in Start.
 * SnapToBoard reads the saved values to put a card back when a drop is rejected.
 */
using UnityEngine;

public class SavedTransformData : MonoBehaviour {


	public Vector3 savedScale;
	public Vector3 savedLocalScale;
	public Vector3 savedPosition;
	public Vector3 savedLocalPosition;
	public Quaternion savedRotation;
	public Quaternion savedLocalRotation;

	// Use this for initialization
	void Start () {
		savedScale = gameObject.transform.lossyScale;
		savedLocalScale = gameObject.transform.localScale;
		savedPosition = gameObject.transform.position;
		savedLocalPosition = gameObject.transform.localPosition;
		savedRotation = gameObject.transform.rotation;
		savedLocalRotation = gameObject.transform.localRotation;
	}

	// Update is called once per frame
	void Update () {
	
	}

}
