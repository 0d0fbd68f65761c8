/*
 * Shakes the object by placing it at the position captured in Awake plus a random point in a
 * sphere whose radius drops by shakeDecay each frame, then snaps it back. A two-argument Shake
 * also stores its values. With loop on, Update restarts from those values whenever the shake runs
 * out, until Stop zeroes them.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public bool returnToPos = true;
	public Vector3 originPosition;
	public float shakeDecay;
	public float shakeIntensity;
	public bool loop = true;
	public bool isLocal;
	
	private float savedIntensity;
	private float savedDecay;
	private Transform myTrans;
	
	// Use this for initialization
	void Awake () {
		myTrans = transform;
		if(!isLocal)
			originPosition = myTrans.position;
		else
			originPosition = myTrans.localPosition;
	}
	
	void OnEnable(){
		shakeIntensity = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(loop && shakeIntensity <= 0){
			shakeIntensity = savedIntensity;
			shakeDecay = savedDecay;
		}
		if(shakeIntensity > 0){
			if(!isLocal)
				myTrans.position = originPosition + Random.insideUnitSphere * shakeIntensity;
			else
				myTrans.localPosition = originPosition + Random.insideUnitSphere * shakeIntensity;
			
			// For example, intensity 0.03 with decay 0.0006 runs for 50 frames.
			shakeIntensity -= shakeDecay;
		}
		else if(returnToPos){
			if(!isLocal){
				if(myTrans.position != originPosition){
					myTrans.position = originPosition;	
				}
			}
			else{
				if(myTrans.localPosition != originPosition){
					myTrans.localPosition = originPosition;	
				}
			}
		}
	}
	
	public void Shake(float intensity){
		shakeIntensity = intensity;
		// These values are not saved, so with loop on, the next run-out restarts from the last
		// two-argument shake.
		shakeDecay = 0.001f;
	}
	
	public void Shake(float intensity, float decay){
		shakeIntensity = intensity;
		shakeDecay = decay;
		savedIntensity = intensity;
		savedDecay = decay;
	}
	
	[ContextMenu("TestShake")]
	public void TestShake(){
		CameraExtension.ShakeCamera(.01f,.005f);
	}
	
	[ContextMenu("Stop")]
	public void Stop(){
		savedIntensity = 0;
		savedDecay = 0;
		shakeIntensity = 0;
		shakeDecay = 0;
	}
}
