/*
 * Each test builds a small scene from the helpers below, puts input into Input.axes or keysDown,
 * advances time in 0.02 s frames and sends the trigger messages that physics would send. It then
 * asserts positions, velocities, gravity, colours, camera sizes or the loaded level. Ground's
 * layer 8 is the layer that Player's mask 1 << 8 selects.
 */
using System;
using UnityEngine;
using Xunit;

// The stand-in engine's state is static: the tests run one at a time, each on a fresh scene.
public class JobTests
{
	public JobTests()
	{
		Engine.objects.Clear();
		Engine.timers.Clear();
		Input.axes.Clear();
		Application.levels.Clear();
		(Engine.time, Application.loadedLevel, Application.quit) = (0, 0, false);
	}

	static void Frames(int count)
	{
		while (count-- > 0) Engine.Frame(0.02f);
	}

	/// <summary>
	/// The key counts as pressed for this one frame only, since Frame clears keysDown as it ends.
	/// </summary>
	static void Press(KeyCode key)
	{
		Input.keysDown.Add(key);
		Frames(1);
	}

	/// <summary>
	/// The parent is set first, so x and y are relative to it; with no parent they are world
	/// coordinates.
	/// </summary>
	static Transform At(float x, float y, GameObject parent = null)
	{
		var g = new GameObject();
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g.transform;
	}

	static T Add<T>(float x = 0, float y = 0) where T : Component, new() => At(x, y).gameObject.AddComponent<T>();

	// A ground box 20 wide and 1 high on layer 8, its top at y + 0.5.
	static void Ground(float y)
	{
		var ground = Add<Collider2D>(0, y);
		(ground.size, ground.gameObject.layer) = (new Vector2(20, 1), 8);
	}

	// The player stands at (x, 1) on Ground(0): shoes half a unit below it, hats half a unit above.
	static T Player<T>(float x = 0) where T : MonoBehaviour, new()
	{
		var body = Add<Rigidbody2D>(x, 1).gameObject;
		body.AddComponent<SpriteRenderer>();
		// dynamic lets one setup serve both controller and Controller, binding the fields by name
		// at run time.
		dynamic c = body.AddComponent<T>();
		(c.maxspeed, c.jumpforce, c.fliplength, c.ground) = (5f, 10f, 2f, (LayerMask)(1 << 8));
		(c.shoe1, c.shoe2) = (At(-0.3f, -0.5f, body), At(0.3f, -0.5f, body));
		(c.hat1, c.hat2) = (At(-0.3f, 0.5f, body), At(0.3f, 0.5f, body));
		return c;
	}

	[Fact]
	public void SFlipsThePlayerToTheUndersideAndBack()
	{
		Ground(0);
		var player = Player<controller>();
		var body = player.GetComponent<Rigidbody2D>();
		// With fliplength 2 the press takes y from 1 to -1, below the ground box (y -0.5 to 0.5),
		// and negates all three values; the second press restores them.
		Press(KeyCode.S);
		Assert.Equal((-1f, -1f, -10f, -2f), (MathF.Round(player.transform.position.y, 3), body.gravityScale, player.jumpforce, player.fliplength));
		Assert.True(player.shoe1.position.y < 0 && player.shoe2.position.y < 0);
		Press(KeyCode.S);
		Assert.Equal((1f, 1f, 10f, 2f), (MathF.Round(player.transform.position.y, 3), body.gravityScale, player.jumpforce, player.fliplength));
	}

	[Fact]
	public void WalkSetsVelocityAndJumpOrSNeedBothShoesOnTheGround()
	{
		Ground(0);
		var player = Player<controller>(10.3f); // shoe2 is past the ground's edge at x 10
		var body = player.GetComponent<Rigidbody2D>();
		(Input.axes["Horizontal"], Input.axes["Jump"]) = (1, 1);
		Press(KeyCode.S);
		Assert.Equal((5f, 0f, 1f), (body.velocity.x, body.velocity.y, player.transform.position.y));
		// At 9.5 the shoes are at 9.2 and 9.8, both over ground, so the still-held Jump sets
		// velocity y to 10.
		player.transform.position = new Vector3(9.5f, 1, 0);
		Frames(1);
		Assert.Equal(10, body.velocity.y);
	}

	[Fact]
	public void WMovesUpOnlyWithBothHatsUnderTheGroundAndKeepsGravity()
	{
		Ground(0);
		var player = Player<controller>();
		Press(KeyCode.W);
		Assert.Equal(1, player.transform.position.y);
		// Ground(2) spans y 1.5 to 2.5, its underside level with the hats, and only then does W
		// lift the player to y 3.
		Ground(2);
		Press(KeyCode.W);
		Assert.Equal((3f, 1f, -1), (player.transform.position.y, player.GetComponent<Rigidbody2D>().gravityScale, player.color));
	}

	[Fact]
	public void BodyAndChildSpriteTakeOppositeColoursOnEachSign()
	{
		Ground(0);
		var player = Player<controller>();
		(player.groundr, player.skyr) = (10, 200);
		var part = At(0, 0, player.gameObject).gameObject.AddComponent<SpriteRenderer>();
		part.gameObject.AddComponent<colorchanger>();
		Frames(1);
		Assert.Equal((200, 10), (player.GetComponent<SpriteRenderer>().color.r, part.color.r));
		Press(KeyCode.S);
		Frames(1);
		Assert.Equal((10, 200), (player.GetComponent<SpriteRenderer>().color.r, part.color.r));
	}

	[Fact]
	public void VariantFlipsOnArrowsAndItsColourSignWithoutRecolouring()
	{
		Ground(0);
		Ground(2);
		var player = Player<Controller>();
		Press(KeyCode.UpArrow);
		Assert.Equal((3f, -1f), (player.transform.position.y, player.colorchange));
		Press(KeyCode.DownArrow); // now on top of the upper ground
		Assert.Equal((1f, -1f, 1f), (player.transform.position.y, player.GetComponent<Rigidbody2D>().gravityScale, player.colorchange));
		// The colour is still the default, so this variant never wrote it.
		Assert.Equal(default, player.GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void CameraFollowsThePlayerAtTheOffsetDepth()
	{
		var follow = Add<camerafollow>();
		(follow.player, follow.offset) = (At(3, 4), new Vector3(1, 2, -10));
		// Target (3, 4) plus offset (1, 2), with the offset's z of -10.
		Frames(1);
		Assert.Equal(new Vector3(4, 6, -10), follow.transform.position);
	}

	[Fact]
	public void WheelZoomsByQuarterStepsWithin8And25()
	{
		var camera = Add<Camera>();
		camera.gameObject.AddComponent<Zoom>();
		(camera.orthographicSize, Input.axes["Mouse ScrollWheel"]) = (24.75f, -1);
		// Wheel -1 grows the size by 0.25 a frame, so 24.75 reaches 25 at once and holds; wheel +1
		// shrinks 8.75 to 8.5, 8.25, then 8 and holds.
		Frames(3);
		Assert.Equal(25, camera.orthographicSize);
		(camera.orthographicSize, Input.axes["Mouse ScrollWheel"]) = (8.75f, 1);
		Frames(4);
		Assert.Equal(8, camera.orthographicSize);
	}

	[Fact]
	public void ZoomZonesZoomOnlyWhileExactlyOneIsInside()
	{
		var zone = Add<partofzoomout>().gameObject;
		var zoomIn = Add<Camera>();
		var zoomOut = Add<Camera>();
		zoomIn.gameObject.AddComponent<zoomin>().albert = zoomOut.gameObject.AddComponent<zoomout>().john = zone;
		(zoomIn.orthographicSize, zoomOut.orthographicSize) = (15.75f, 24.25f);
		Frames(1);
		Assert.Equal((15.75f, 24.25f), (zoomIn.orthographicSize, zoomOut.orthographicSize));
		zone.SendMessage("OnTriggerEnter2D", null);
		// After one entry, 15.75 falls three quarter steps to 15 and 24.25 rises three to 25, each
		// held at its limit.
		Frames(5);
		Assert.Equal((15f, 25f), (zoomIn.orthographicSize, zoomOut.orthographicSize));
		// A second entry with no exit makes two inside, so a frame leaves the reset sizes alone.
		zone.SendMessage("OnTriggerEnter2D", null);
		(zoomIn.orthographicSize, zoomOut.orthographicSize) = (15.75f, 24.25f);
		Frames(1);
		Assert.Equal((15.75f, 24.25f), (zoomIn.orthographicSize, zoomOut.orthographicSize));
	}

	[Fact]
	public void KillZonesReloadTheCurrentLevel()
	{
		int loads = 0;
		Application.levels.AddRange(new Action[] { () => { }, () => loads++, () => { } });
		// Set without running a builder, so loads counts only the two kill-zone reloads of level
		// 1.
		Application.loadedLevel = 1;
		Add<killzone>().gameObject.SendMessage("OnTriggerEnter2D", null);
		Add<Killzone>().gameObject.SendMessage("OnTriggerEnter2D", null);
		Assert.Equal((2, 1), (loads, Application.loadedLevel));
	}

	[Fact]
	public void ExitDoorFadesTheLevelOutAndLoadsTheNextOneASecondLater()
	{
		bool next = false;
		Application.levels.AddRange(new Action[] { () => { }, () => next = true });
		var door = Add<SpriteRenderer>();
		var partner = Add<checkpoint>();
		(door.gameObject.AddComponent<checkpoint>().otherdoor, partner.otherdoor) = (partner.gameObject, door.gameObject);
		var overlay = Add<SpriteRenderer>();
		overlay.gameObject.AddComponent<FADE>().og = door.gameObject;
		var player = Add<Collider2D>();
		// One frame in, the overlay is already fading from opaque; 70 frames (1.4 s) later it is
		// clear.
		Frames(1);
		Assert.InRange(overlay.color.a, 200, 254);
		Frames(70);
		Assert.Equal(0, overlay.color.a);

		door.gameObject.SendMessage("OnTriggerEnter2D", player);
		Assert.Equal(-20, door.sortingOrder);
		Assert.False(partner);
		door.gameObject.SendMessage("OnTriggerExit2D", player);
		Assert.False(player.gameObject);
		// The next level arrives on frame 49, 50 or 51 after the exit, with the overlay opaque by
		// frame 48.
		Frames(48);
		Assert.Equal((255, false), (overlay.color.a, next));
		Frames(3);
		Assert.True(next);
	}

	[Fact]
	public void IntroAndButtonsLoadLevelsAndLiveObjectsSurvive()
	{
		int built = 0;
		Application.levels.AddRange(new Action[] { () => built += 1, () => built += 10, () => built += 100 });
		// The builders add 1, 10 and 100, so built tells which ran: one intro frame loads level 1
		// and destroys only the object not marked live, and ChangeToScene then loads level 2 at
		// once.
		var kept = Add<live>().gameObject;
		var other = At(0, 0).gameObject;
		Add<NXTLVL>();
		Frames(1);
		Assert.Equal((1, 10, true, false), (Application.loadedLevel, built, (bool)kept, (bool)other));
		Add<ChangeScene>().ChangeToScene(2);
		Assert.Equal((2, 110), (Application.loadedLevel, built));
	}

	[Fact]
	public void EndingFadesInAndOutThenQuitsTwoSecondsAfterItIsClear()
	{
		var sprite = Add<SpriteRenderer>();
		sprite.gameObject.AddComponent<ending>();
		float opaqueAt = 0, clearAt = 0;
		// The 20 s cap stops the loop if quit never comes; clearAt is the first clear frame after
		// opaqueAt.
		while (!Application.quit && Engine.time < 20)
		{
			Frames(1);
			if (opaqueAt == 0 && sprite.color.a == 255) opaqueAt = Engine.time;
			if (opaqueAt > 0 && clearAt == 0 && sprite.color.a == 0) clearAt = Engine.time;
		}
		Assert.True(Application.quit);
		Assert.InRange(opaqueAt, 2.5f, 2.6f);
		Assert.InRange(Engine.time - clearAt, 1.99f, 2.05f);
	}

	[Fact]
	public void HintFadesInWhileSomethingIsInsideAndOutAfterItLeaves()
	{
		var hint = Add<SpriteRenderer>();
		hint.gameObject.AddComponent<wordAppear>();
		hint.gameObject.SendMessage("OnTriggerEnter2D", null);
		// Thirty frames (0.6 s) take the alpha fully in or fully out.
		Frames(30);
		Assert.Equal(255, hint.color.a);
		hint.gameObject.SendMessage("OnTriggerExit2D", null);
		Frames(30);
		Assert.Equal(0, hint.color.a);
		hint.gameObject.SendMessage("OnTriggerEnter2D", null);
		Frames(30);
		Assert.Equal(255, hint.color.a);
	}

	[Fact]
	public void SpikesMoveAndDroppingSpikesFallOnceEntered()
	{
		var spikes = Add<Rigidbody2D>().gameObject.AddComponent<spikes>();
		(spikes.speed, spikes.f) = (0.5f, 1);
		var drop = Add<Rigidbody2D>(0, 10).gameObject.AddComponent<spikedrop>();
		drop.f = 0.1f;
		// Four frames move the spikes to x 2 while the drop stays at 10; five frames after its
		// entry it is about 1 lower.
		Frames(4);
		Assert.Equal((2f, 10f), (spikes.transform.position.x, drop.transform.position.y));
		drop.gameObject.SendMessage("OnTriggerEnter2D", null);
		Frames(5);
		Assert.InRange(drop.transform.position.y, 8.85f, 9.05f);
	}

	[Fact]
	public void GravityZoneNegatesItsOwnGravityOnEachEntry()
	{
		var body = Add<Rigidbody2D>();
		body.gameObject.AddComponent<Bigger>();
		// No frame runs; each entry flips the sign, from 1 to -1 and back.
		body.gameObject.SendMessage("OnTriggerEnter2D", null);
		Assert.Equal(-1, body.gravityScale);
		body.gameObject.SendMessage("OnTriggerEnter2D", null);
		Assert.Equal(1, body.gravityScale);
	}
}
