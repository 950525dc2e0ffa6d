// The example host: does the engine's part on the stand-in in stubs/UnityEngine. It builds each scene
// that the game loads and plays the events read from standard input, one a line, printing the state
// after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// One frame of game time, a sixtieth of a second; wait S plays Math.Round(S / frame) frames, so
// wait 0.5 plays 30 frames and wait 0.001 plays none.
const float frame = 1 / 60f;
const string events = "events: wait S | click B | hit TAG | enter NAME [TAG] | call NAME METHOD";
// The object made by the latest hit; its name carries a new Guid, so Show can tell by name whether
// the game has taken it out of the scene.
GameObject lastHit = null;
// Set by each scene build, including reloads the game asks for itself, and cleared by Play, so a
// new scene's first frame runs only once.
bool fresh = false;
Engine.sceneLoader = index => { Scenes.Build(index); fresh = true; };
// The mouse rests at the screen's centre, (640, 360), so a click presses only a GUI.Button whose
// rectangle covers that point.
Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
Application.LoadLevel(0);
Show();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
	// Empty entries are dropped, so extra spaces do no harm; an empty line has no word and falls
	// through to the default case.
	var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// As in Unity, a new scene plays its first frame before anything can touch it.
	if (fresh && word.FirstOrDefault() is "hit" or "enter" or "call")
		Play();
	// Found after the new scene's first frame; Find skips inactive objects, so a missing or
	// inactive name leaves null and enter or call is refused.
	var target = word.Length > 1 ? GameObject.Find(word[1]) : null;
	switch (word.FirstOrDefault())
	{
		case "wait" when word.Length == 2 && float.TryParse(word[1], out var seconds):
			for (int i = 0; i < Math.Round(seconds / frame); i++)
				Play();
			break;
		case "click" when word.Length == 2 && int.TryParse(word[1], out var button):
			Play(button);
			break;
		// Matches only while an active Player exists, so on the menu a hit prints the usage line.
		case "hit" when word.Length == 2 && GameObject.Find("Player") is GameObject player:
			lastHit = new GameObject("hit " + Guid.NewGuid()) { tag = word[1] };
			player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = lastHit });
			break;
		case "enter" when (word.Length == 2 || word.Length == 3) && target != null:
			var tag = word.Length == 3 ? word[2] : "Player";
			// Tag Player sends the real player, whose CharacterController is a Collider; any other
			// tag makes a new object of that name and tag.
			var other = (tag == "Player" ? GameObject.Find("Player") : null) ?? new GameObject(tag) { tag = tag };
			target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
			break;
		case "call" when word.Length == 3 && target != null:
			// No value is passed, so a called method that takes one parameter gets null.
			target.SendMessage(word[2]);
			break;
		default:
			// continue skips Show, so a refused line prints only the usage.
			Console.WriteLine($"cannot play '{line}'; {events}");
			continue;
	}
	Show();
}
if (Application.quitRequested)
	Console.WriteLine("quitting was asked");

// A button of -1 matches none; any button is down for this frame alone.
void Play(int button = -1)
{
	fresh = false;
	Engine.Frame(frame, button);
}

void Show()
{
	Console.Write($"level {Application.loadedLevel}: ");
	// Only the menu scene has a Menu object; otherwise Show reads the level's objects and expects
	// all of them present.
	var menu = GameObject.Find("Menu")?.GetComponent<StartLevel>();
	if (menu != null)
	{
		Console.WriteLine($"start hidden {menu.StartButton.GetBool("Hidden")}, quit hidden {menu.QuitButton.GetBool("Hidden")}, "
			+ $"level buttons shown {menu.Level1Button.GetBool("obvious1")} {menu.Level2Button.GetBool("obvious2")} {menu.Level3Button.GetBool("obvious3")}");
		return;
	}
	var control = GameObject.Find("Player").GetComponent<ControlAndMove>();
	// isDead is private, so it is read by reflection.
	var dead = typeof(ControlAndMove).GetField("isDead", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
	var son = GameObject.Find("Son");
	var backGround = GameObject.Find("BackGround").transform;
	var snow = GameObject.Find("Snow").transform;
	var lightning = GameObject.Find("Thundercloud").GetComponent<Thundercloud>().LightningObj;
	Console.WriteLine($"player at {control.transform.position}, scale {control.transform.localScale.x:F3}, {control.status}, dead {dead}, "
		+ $"snowball shows {control.transform.FindChild("Snowball").renderer.enabled}, particles {control.particleObj.GetComponent<ParticleEmitter>().enabled}, "
		+ $"retry drawn {GUI.drawn.Any(d => d.image == control.againTexture)}, tree sound {control.treesound.isPlaying}");
	Console.WriteLine($"  background {backGround.renderer.material.color} at {backGround.position}, "
		+ $"son shows {son != null} turned {son?.transform.eulerAngles.y:F4}, snow emits {snow.particleSystem.enableEmission} at {snow.position}, "
		+ $"clouds offset {GameObject.Find("Clouds").transform.renderer.material.GetTextureOffset("_MainTex").x:F3}");
	Console.WriteLine($"  thundercloud {lightning.parent.renderer.material.GetTexture("_MainTex")?.name}, "
		+ $"lightning shows {lightning.gameObject.activeSelf && lightning.renderer.enabled}, eats {GameObject.Find("Eater").GetComponent<Animator>().GetBool("Eat")}, "
		+ $"pickup there {GameObject.Find("Pickup") != null}, last hit there {lastHit != null && GameObject.Find(lastHit.name) != null}");
}
