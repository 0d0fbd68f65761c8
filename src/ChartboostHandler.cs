/*
 * Starts Chartboost, forwards pause state, shuts it down on disable, and disables the current UI
 * camera while an ad shows.
 */
using UnityEngine;
using Chartboost;

public class ChartboostHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//chartboost
		CBBinding.init( "YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE" );
	}
	
	void OnApplicationPause( bool paused )
	{
		CBBinding.pause( paused );
	}
	
	void OnDisable()
	{
		CBBinding.destroy();
	}

	void Update(){
		if (UICamera.currentCamera) {
			UICamera.currentCamera.enabled = !CBBinding.isImpressionVisible();
		}

	}
}
