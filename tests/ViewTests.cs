/*
 * Checks view helpers on bare GameObjects: starting and stopping a camera shake and skipping
 * disabled cameras, a viewport that fits its camera between two corner transforms, and an
 * animation holder. It also checks the ad binding across a pause, a level load and a reset, and
 * the JSON extension methods that decode to Hashtable or ArrayList and encode back.
 */
using Chartboost;
using UnityEngine;
using Xunit;
using Norvivia.MiniJSON;

public class ViewTests : Scene {
	/// <summary>
	/// The object is named BGCamera but has no tag; the shake tests need only a Camera and the
	/// controller on one object.
	/// </summary>
	static CameraController ShakingCamera(){
		GameObject g = new GameObject("BGCamera");
		g.AddComponent<Camera>();
		return g.AddComponent<CameraController>();
	}

	[Fact]
	public void TestShakeLoopsUntilStopped(){
		CameraController shake = ShakingCamera();
		shake.TestShake();
		Host.Step();
		Assert.NotEqual(Vector3.zero, shake.transform.position);
		Wait(1);
		Assert.True(shake.shakeIntensity > 0);
		// After Stop, two frames are enough for the camera to be back at the origin.
		shake.Stop();
		Host.Step(2);
		Assert.Equal(Vector3.zero, shake.transform.position);

		// A very small intensity is expected to die out within half a second.
		shake.Shake(0.01f);
		Wait(0.5f);
		Assert.Equal(Vector3.zero, shake.transform.position);
	}

	[Fact]
	public void ShakeSkipsDisabledCameras(){
		CameraController shake = ShakingCamera();
		shake.camera.enabled = false;
		CameraExtension.ShakeCamera(0.5f);
		Host.Step();
		Assert.Equal(Vector3.zero, shake.transform.position);
	}

	[Fact]
	public void ViewportFollowsCornersOnlyWhenBothAreSet(){
		GameObject main = new GameObject("Main");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		UIViewport view = new GameObject("Viewport").AddComponent<UIViewport>();
		view.fullSize = 4;
		view.topLeft = new GameObject("TL").transform;
		view.topLeft.position = new Vector3(-7.5f, 5, 0);
		Host.Step();
		Assert.True(view.camera.rect == new Rect(0, 0, 1, 1));

		view.bottomRight = new GameObject("BR").transform;
		Host.Step();
		// With bottom right at the origin and top left at (-7.5, 5), the rect shrinks to the
		// upper-left quarter. The orthographic size halves from 4 to 2 to match the halved height.
		Assert.True(view.camera.rect == new Rect(0, 0.5f, 0.5f, 0.5f));
		Assert.Equal(2f, view.camera.orthographicSize);
	}

	[Fact]
	public void AnimationHelperHoldsTheAnimation(){
		GameObject g = new GameObject("Heart");
		AnimationHelper helper = Host.Add<AnimationHelper>(g, "_animation", g.AddComponent<UISpriteAnimation>());
		Host.Step();
		Assert.False(helper._animation.enabled);
		helper.EnabledAnimation();
		Assert.True(helper._animation.enabled);
	}

	[Fact]
	public void AdBindingFollowsTheApp(){
		Load(1);
		Assert.Equal("YOUR_CHARTBOOST_APP_ID", CBBinding.appId);
		UICamera.currentCamera.enabled = false;
		Host.Step();
		Assert.True(UICamera.currentCamera.enabled);
		Host.SendAll("OnApplicationPause", true);
		Assert.True(CBBinding.paused);
		// A level load leaves the binding alive; only Host.Reset is expected to destroy it.
		Load(2);
		Assert.False(CBBinding.destroyed);
		Host.Reset();
		Assert.True(CBBinding.destroyed);
	}

	[Fact]
	public void JsonShorthandsDecodeAndEncode(){
		System.Collections.Hashtable t = "{\"a\":[1,\"x\",true,null],\"b\":{}}".hashtableFromJson();
		// Numbers decode as doubles, so 1 comes back as 1.0.
		Assert.Equal(new System.Collections.ArrayList { 1.0, "x", true, null }, t["a"]);
		Assert.IsType<System.Collections.Hashtable>(t["b"]);
		Assert.Equal("{\"a\":[1,\"x\",true,null]}", new System.Collections.Hashtable { { "a", t["a"] } }.toJson());
		Assert.Equal("{\"k\":\"v\"}", new System.Collections.Generic.Dictionary<string, string> { { "k", "v" } }.toJson());
		// A top-level array or malformed text gives null from hashtableFromJson; arrays decode
		// through arrayListFromJson instead.
		Assert.Null("[1]".hashtableFromJson());
		Assert.Equal(1.0, "[1]".arrayListFromJson()[0]);
		Assert.Null("{oops".hashtableFromJson());
	}
}
