using UnityEngine;
using Xunit;

// Issue 5: the touch pads (Joystick) attacking in Level 1 (steering is in PlayerTests), and the fading popups
// (FadeController).
public class JoystickTests
{
	// Level 1's right pad on the 480x320 screen: a 100x100 square centred at (408,80).
	static readonly Vector2 RightPad = new Vector2(408, 80);

	[Fact]
	public void TouchOnTheRightPadAttacksThatWayAndItsReleaseStops()
	{
		GameObject player = TestGame.Level1();
		PlayerControl control = (PlayerControl)player.GetComponent(typeof(PlayerControl));
		PlayerAttackController attacks = (PlayerAttackController)player.GetComponent(typeof(PlayerAttackController));
		EngineHost.SetTouches(RightPad + new Vector2(45, 0));
		EngineHost.Run(0.2f);
		Assert.True(attacks.hasAttacked);
		Assert.True(attacks.primaryAttack.inUse);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), control.attackDir) < 0.01f, "attackDir " + control.attackDir);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), player.transform.forward) < 0.01f);

		EngineHost.SetTouches();
		EngineHost.Run(0.1f);
		Assert.False(attacks.primaryAttack.inUse);
		TestGame.NoExceptions();
	}

	[Fact]
	public void PadIgnoresTouchesWhileNotAliveAndFollowsOnlyAFingerThatLandedOnIt()
	{
		TestGame.Level1();
		Joystick pad = (Joystick)GameObject.Find("rightPad").GetComponent(typeof(Joystick));
		pad.Alive = false;
		EngineHost.SetTouches(RightPad + new Vector2(0, 25));
		EngineHost.Run(0.1f);
		Assert.Equal(Vector2.zero, pad.position);

		// Alive again, the held finger did not land on the pad now: ignored until it lifts and lands again.
		pad.Alive = true;
		EngineHost.Run(0.1f);
		Assert.Equal(Vector2.zero, pad.position);
		EngineHost.SetTouches();
		EngineHost.Step(0.02f);
		EngineHost.SetTouches(RightPad + new Vector2(0, 25));
		EngineHost.Step(0.02f);
		Assert.Equal(new Vector2(0, 0.5f), pad.position);
		// Followed outside the pad, clamped to its edge.
		EngineHost.SetTouches(RightPad + new Vector2(-200, 25));
		EngineHost.Step(0.02f);
		Assert.Equal(new Vector2(-1, 0.5f), pad.position);
	}

	[Fact]
	public void PopupFadesInThenOutAndGoes()
	{
		TestGame.Fresh();
		GameObject popup = new GameObject("PopUp");
		GUITexture gui = popup.AddComponent<GUITexture>();
		gui.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		popup.AddComponent<FadeController>();
		popup.AddComponent<PopUpController>();
		Assert.Equal(0f, gui.color.a);
		EngineHost.Run(0.5f);
		Assert.InRange(gui.color.a, 0.2f, 0.3f);
		EngineHost.Run(1.5f);
		Assert.Equal(0.5f, gui.color.a);
		EngineHost.Run(0.5f);
		Assert.InRange(gui.color.a, 0.2f, 0.3f);
		EngineHost.Run(1f);
		Assert.Equal(0f, gui.color.a);
		Assert.True(popup != null);
		EngineHost.Run(0.6f);
		Assert.True(popup == null);
	}
}
