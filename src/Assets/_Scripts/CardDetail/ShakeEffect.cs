/*
 * Slides the object sideways with device tilt. Each frame it moves localPosition.x by the last
 * sampled acceleration times 50, then clamps x between nMinVec3.x and nMaxVec3.x while keeping the
 * current y. Acceleration is resampled every 11 frames and clamped to ±0.1, so the step is at most
 * 5 units per frame; for example, 0.3 becomes 0.1 and moves 5 units.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour {

	private Transform nMyTransform;
	
	private float nLastValue = 0f;
	
	private int nLastTimers = 0;
	
	private Vector3 nLastVec3 = Vector3.zero;
	
	public Vector3 nMinVec3;
	
	public Vector3 nMaxVec3;
	
	void Start () {
		nMyTransform = transform;
		// This first sample is not clamped, so until the first resample the step can exceed 5
		// units.
		nLastValue = Input.acceleration.x;
		nLastVec3 = Input.gyro.attitude.eulerAngles;
	}
	
	void Update () {
		nMyTransform.localPosition += new Vector3(nLastValue * 50f ,0f,0f);
		nMaxVec3.y = nMyTransform.localPosition.y;
		if (nMyTransform.localPosition.x > nMaxVec3.x){
			nMaxVec3.y = nMyTransform.localPosition.y;
			// Clamping assigns the whole limit vector, so z is also taken from it.
			nMyTransform.localPosition = nMaxVec3;
		}
		if (nMyTransform.localPosition.x < nMinVec3.x){
			nMinVec3.y = nMyTransform.localPosition.y;
			nMyTransform.localPosition = nMinVec3;
		}
		if (nLastTimers > 10){
			nLastValue = Input.acceleration.x;
			if (nLastValue > 0.1f){
				nLastValue = 0.1f;
			}
			if (nLastValue < -0.1f){
				nLastValue = -0.1f;
			}
			nLastTimers = 0;
		}
		nLastTimers += 1;
	}
}
