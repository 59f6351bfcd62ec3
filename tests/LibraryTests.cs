/*
 * Checks shared helpers apart from any one game: a piano key's state machine, mouse touch
 * tracking, the direction and position-logging utilities, and the sync registry. Most tests load
 * the blocks scene first and then add their own objects to it. The touch test steps frames by
 * hand, each time setting the mouse, advancing the host, and then calling the capture and
 * mouse-touch methods in that order.
 */
using UnityEngine;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void KeyTableEntersItsFirstStateOnTheFirstExecuteAndLogsAnEventWithNoTransition()
	{
		Play.Run("blocks");
		var key = new GameObject("k_c4");
		key.AddComponent<Renderer>().material.color = Color.green;
		key.AddComponent<AudioSource>();
		var piano = key.AddComponent<PianoKeyScript>();
		// One short wait runs the new key's first update. There the FSM enters its first state and
		// turns the key white.
		Play.Do("wait 0.1");
		Assert.Equal(Color.white, key.renderer.material.color);

		// There is no transition for a release from UP, the first state, so an error is printed
		// that names the object, the event and the state.
		Assert.Contains("[error] k_c4: no transition for 'Key Released' from 'UP'", Play.Capture(piano.Action_KeyReleased));
		Play.Capture(piano.Action_KeyPressed);
		Assert.Equal(Color.red, key.renderer.material.color);
	}

	[Fact]
	public void AnEventWithNoTransitionIsQuietWhenErrorsAreOff()
	{
		var fsm = new FSMSystem<object>(this) { ErrorOnFailedTransition = false };
		fsm.AddState(new FSMState<object>(0, "only"));
		// With ErrorOnFailedTransition off, an unknown event prints nothing at all.
		Assert.Equal("", Play.Capture(() => fsm.FireEvent(new FSMEvent(1, "unknown"))));
	}

	[Fact]
	public void MousePhasesFollowTheButtonAndTheObjectUnderIt()
	{
		Play.Run("blocks");
		var camera = new GameObject("MainCamera").AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		var box = new GameObject("box");
		box.AddComponent<BoxCollider>();
		var touches = new TouchSystem();
		// Each call is one frame. The mouse touch is read from touchdata under key -99, and the
		// call returns null once no touch is stored.
		System.Func<float, bool, TouchSystem.TouchData> frame = (x, down) =>
		{
			Host.SetMouse(x, 384, down);
			Host.Frame();
			touches.CaptureTouchInputLoop(camera);
			touches.AddMouseTouch(camera);
			return touches.touchdata.Count > 0 ? touches.touchdata[-99] : null;
		};

		var touch = frame(512, true);
		Assert.Equal(TouchPhase.Began, touch.currentphase);
		Assert.Same(box, touch.currentGameobject);
		// The ray from the camera at z -10 meets the box's front face at z -0.5, at x 0.
		Assert.Equal(0f, touch.rayCastHit.point.x, 3);
		Assert.Equal(-0.5f, touch.rayCastHit.point.z, 3);
		// While the mouse is held still, the phase stays Began for 21 frames and is Stationary by
		// frame 31.
		for (int i = 0; i < 20; i++) frame(512, true);
		Assert.Equal(TouchPhase.Began, touch.currentphase);
		for (int i = 0; i < 10; i++) frame(512, true);
		Assert.Equal(TouchPhase.Stationary, touch.currentphase);
		// Moving off the box gives Moved, sets objectChanged, clears the current object and keeps
		// the box as the previous one.
		frame(900, true);
		Assert.Equal(TouchPhase.Moved, touch.currentphase);
		Assert.True(touch.objectChanged);
		Assert.Null(touch.currentGameobject);
		Assert.Same(box, touch.previousGameobject);
		// Release gives Ended for one frame, and on the next frame no touch is left.
		frame(900, false);
		Assert.Equal(TouchPhase.Ended, touch.currentphase);
		Assert.Null(frame(900, false));
	}

	[Fact]
	public void AngleDirTellsTheSideAndThePositionLogsShowTwoDecimals()
	{
		// About the up axis, AngleDir gives 1 for a target on the right, -1 for one on the left
		// and 0 for one straight ahead.
		Assert.Equal(1f, UtilScript.AngleDir(Vector3.forward, Vector3.right, Vector3.up));
		Assert.Equal(-1f, UtilScript.AngleDir(Vector3.forward, -Vector3.right, Vector3.up));
		Assert.Equal(0f, UtilScript.AngleDir(Vector3.forward, Vector3.forward * 2, Vector3.up));

		Play.Run("blocks");
		var eye = new GameObject("eye");
		eye.transform.position = new Vector3(1, 2.5f, -3);
		var output = Play.Capture(() => UtilScript.PrintObjectPostionFull(eye));
		Assert.Contains("eye : X:1.00  Y:2.50  Z:-3.00", output);
		Assert.Contains("eye forward {0} : X:0.00  Y:0.00  Z:1.00", output);
	}

	[Fact]
	public void SyncNamesRegisterOnceAndIntsCompareByValue()
	{
		var sync = new SyncSystem();
		// A name can be added only once, so the second AddSync throws ArgumentException.
		sync.AddSync("push", 1);
		Assert.Throws<System.ArgumentException>(() => sync.AddSync("push", 2));
		Assert.True(sync.OK("push") && sync.RunOnce("other") && sync.TimeElapsed("push"));

		// IntEqualityComparer treats equal ints as one element, so 3, 3, 4 gives a set of two.
		var ints = new System.Collections.Generic.HashSet<int>(new IntEqualityComparer()) { 3, 3, 4 };
		Assert.Equal(2, ints.Count);
	}
}
