/*
 * Forwards a shake to the first CameraController from the scene search whose Camera component is
 * enabled; if there is none, nothing happens. Both overloads search the same way and differ only
 * in which Shake they call, so only the decay overload stores values for looping.
 */
using UnityEngine;

public static class CameraExtension {
	public static void ShakeCamera(float intensity){
		CameraController[] cameraControllers = (CameraController[])Object.FindObjectsOfType(typeof(CameraController));
		CameraController curCam = null;
		for(int i=0;i<cameraControllers.Length;i++) {
			if(cameraControllers[i].camera.enabled){
				curCam = cameraControllers[i];
				break;
			}
		}

		if(curCam != null){
			curCam.Shake(intensity);
		}
	}

	public static void ShakeCamera(float intensity, float decay){
		CameraController[] cameraControllers = (CameraController[])Object.FindObjectsOfType(typeof(CameraController));
		CameraController curCam = null;
		for(int i=0;i<cameraControllers.Length;i++) {
			if(cameraControllers[i].camera.enabled){
				curCam = cameraControllers[i];
				break;
			}
		}
		
		if(curCam != null){
			curCam.Shake(intensity, decay);
		}
	}
}
