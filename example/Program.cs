// Plays the game on the stand-in engine, doing the engine's part: builds the levels in code, runs
// frames, feeds a fixed sequence of input and sends the trigger contacts the physics engine would.
using System;
using UnityEngine;

// Filled in by the level 1 builder and read later by the steps, Print and the door messages, so
// they stay null until level 1 loads.
controller player = null;
SpriteRenderer part = null, overlay = null;
checkpoint door = null;
Camera camera = null;

// Builders are indexed in the order they are added (0, 1, 2); LoadLevel first destroys every
// object not kept, then calls the one chosen.
Application.levels.Add(() =>
{
	new GameObject("intro").AddComponent<NXTLVL>();
	Console.WriteLine("level 0: intro");
});
Application.levels.Add(() =>
{
	// Layer 8 is the layer the player's mask 1 << 8 selects; the box spans x -20 to 20 with its
	// top at y 0.5.
	var ground = new GameObject("ground") { layer = 8 };
	ground.AddComponent<Collider2D>().size = new Vector2(40, 1);
	// At y 1 the shoes, half a unit below, rest on the ground's top.
	var body = Place(new GameObject("player"), 0, 1);
	body.AddComponent<Rigidbody2D>();
	body.AddComponent<SpriteRenderer>();
	body.AddComponent<Collider2D>();
	player = body.AddComponent<controller>();
	(player.maxspeed, player.jumpforce, player.fliplength, player.ground) = (5, 10, 2, 1 << 8);
	(player.groundr, player.groundg, player.groundb, player.grounda) = (90, 60, 30, 255);
	(player.skyr, player.skyg, player.skyb, player.skya) = (120, 180, 255, 255);
	(player.shoe1, player.shoe2) = (Part(-0.3f, -0.5f).transform, Part(0.3f, -0.5f).transform);
	(player.hat1, player.hat2) = (Part(-0.3f, 0.5f).transform, Part(0.3f, 0.5f).transform);
	part = Part(0, 0).AddComponent<SpriteRenderer>();
	part.gameObject.AddComponent<colorchanger>();

	camera = new GameObject("camera").AddComponent<Camera>();
	camera.orthographicSize = 15;
	var follow = camera.gameObject.AddComponent<camerafollow>();
	(follow.player, follow.offset) = (body.transform, new Vector3(0, 2, -10));
	camera.gameObject.AddComponent<Zoom>();

	// The doors at x 10 and -10 name each other as otherdoor, and the overlay's FADE watches the
	// first.
	door = Door(10);
	var partner = Door(-10);
	(door.otherdoor, partner.otherdoor) = (partner.gameObject, door.gameObject);
	overlay = new GameObject("overlay").AddComponent<SpriteRenderer>();
	overlay.gameObject.AddComponent<FADE>().og = door.gameObject;
	Console.WriteLine("level 1: ground, player, camera, two exit doors and the fade overlay");

	// Parents the child to the body before positioning it, so x and y are offsets from the body.
	GameObject Part(float x, float y)
	{
		var child = new GameObject("part");
		child.transform.parent = body.transform;
		return Place(child, x, y);
	}
});
Application.levels.Add(() =>
{
	var end = new GameObject("ending");
	end.AddComponent<SpriteRenderer>();
	var sprite = end.AddComponent<ending>();
	(sprite.r, sprite.g, sprite.b) = (255, 255, 255);
	Console.WriteLine("level 2: ending");
});

Application.LoadLevel(0);
// About 75 frames of 0.02 s; the NXTLVL test shows one frame is enough for the intro to load level
// 1, which Print needs.
Run(1.5f);
Print("level 1 started");
Step("walk right", () => Input.axes["Horizontal"] = 1);
// Axes persist between frames, so each is reset after its step; S needs no reset because every
// frame clears keysDown.
Input.axes["Horizontal"] = 0;
Step("S: flip to the underside", () => Input.keysDown.Add(KeyCode.S));
Step("S: flip back", () => Input.keysDown.Add(KeyCode.S));
Step("jump", () => Input.axes["Jump"] = 1);
Input.axes["Jump"] = 0;
// Sends the contacts a physics engine would send as the player enters and then leaves the door.
door.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
door.gameObject.SendMessage("OnTriggerExit2D", player.GetComponent<Collider2D>());
// !player.gameObject is true once the object has been destroyed.
Console.WriteLine($"exit door: player removed {!player.gameObject}, door sortingOrder {door.GetComponent<SpriteRenderer>().sortingOrder}");
Run(0.9f);
Console.WriteLine($"{Engine.time:0.00}s overlay alpha {overlay.color.a}");
// Run stops as soon as the ending calls Quit, so 60 is only a ceiling; the exit code is 0 only if
// Quit was called.
Run(60);
Console.WriteLine($"{Engine.time:0.00}s the ending quit the game: {Application.quit}");
return Application.quit ? 0 : 1;

static GameObject Place(GameObject g, float x, float y)
{
	g.transform.localPosition = new Vector3(x, y, 0);
	return g;
}

static checkpoint Door(float x)
{
	var door = Place(new GameObject("door"), x, 1);
	door.AddComponent<SpriteRenderer>();
	door.AddComponent<Collider2D>();
	return door.AddComponent<checkpoint>();
}

static void Run(float seconds)
{
	// Fixed 0.02 s frames until Engine.time reaches end or the game quits.
	for (float end = Engine.time + seconds; Engine.time < end && !Application.quit;) Engine.Frame(0.02f);
}

void Step(string name, Action input)
{
	// Input goes in before the frame so that frame's FixedUpdate and Update see it; Print then
	// shows the result.
	input();
	Engine.Frame(0.02f);
	Print(name);
}

void Print(string name)
{
	var p = player.transform.position;
	var body = player.GetComponent<Rigidbody2D>();
	Console.WriteLine($"{Engine.time:0.00}s {name}: position ({p.x:0.##}, {p.y:0.##}) velocity ({body.velocity.x:0.##}, {body.velocity.y:0.##})"
		+ $" gravityScale {body.gravityScale} body {Rgb(player.GetComponent<SpriteRenderer>().color)}"
		+ $" child {Rgb(part.color)} camera ({camera.transform.position.x:0.##}, {camera.transform.position.y:0.##}) overlay alpha {overlay.color.a}");
}

static string Rgb(Color32 c) => $"({c.r}, {c.g}, {c.b})";
