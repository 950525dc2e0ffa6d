/*
 * Creates each object of one scene and sets the fields that the game's scripts read. Every
 * GameObject joins the scene list as it is made, so Build runs as the loader right after
 * Application.LoadLevel has emptied that list.
 */
using UnityEngine;

/// <summary>
/// Builds in code the scenes that Unity would load: indices 2, 3 and 4 are levels 1 to 3, any other
/// index is the main menu. Textures are blank placeholders.
/// </summary>
public static class Scenes
{
	public static void Build(int index)
	{
		if (index < 2 || index > 4)
		{
			var menu = new GameObject("Menu");
			var start = menu.AddComponent<StartLevel>();
			menu.AddComponent<LevelIn>();
			menu.AddComponent<Quit>();
			start.StartButton = Make("StartButton").AddComponent<Animator>();
			start.QuitButton = Make("QuitButton").AddComponent<Animator>();
			start.Level1Button = Make("Level1Button").AddComponent<Animator>();
			start.Level2Button = Make("Level2Button").AddComponent<Animator>();
			start.Level3Button = Make("Level3Button").AddComponent<Animator>();
			return;
		}
		var player = Make("Player");
		player.tag = "Player";
		// A ball of scale 3; one Obstacle hit takes it to 2.5 in the tests.
		player.transform.localScale = new Vector3(3, 3, 3);
		player.AddComponent<CharacterController>();
		// A child of the player, so FindChild finds it; its renderer being on is what the host and
		// the tests read as the ball showing.
		Make("Snowball", player).AddComponent<Renderer>();
		var control = player.AddComponent<ControlAndMove>();
		control.speed = 3;
		control.gravity = 0.5f;
		control.IncreasesSize = 0.001f;
		// Index 2 gives nowLevel 1, so the tests expect nowLevel + 1 to reload this level's index
		// and nowLevel + 2 to load the next.
		control.nowLevel = index - 1;
		control.guiSkin = new GUISkin();
		control.againTexture = new Texture { name = "again" };
		control.Black = new Texture { name = "black" };
		control.treesound = player.AddComponent<AudioSource>();
		control.particleObj = Make("Particles");
		// The particles start off; the tests expect them on while the ball is dead.
		control.particleObj.AddComponent<ParticleEmitter>().enabled = false;

		var backGround = Make("BackGround");
		backGround.AddComponent<Renderer>();
		backGround.AddComponent<MovetoTarget>().distance = 10;
		var clouds = Make("Clouds");
		clouds.AddComponent<Renderer>();
		clouds.AddComponent<CloudMove>().speed = 0.1f;
		var snow = Make("Snow");
		snow.AddComponent<ParticleSystem>();
		snow.AddComponent<ChangeSeason>();
		snow.AddComponent<SnowMove>().distance = new Vector3(0, 5, 2);
		Make("Son").AddComponent<SonRotation>();

		var cloud = Make("Thundercloud");
		cloud.AddComponent<Renderer>();
		var thunder = cloud.AddComponent<Thundercloud>();
		thunder.thundercloudTexture = new[] { new Texture { name = "plain" }, new Texture { name = "flash" } };
		// Lightning is a child of the cloud, so lightning.parent reaches the cloud's renderer,
		// which Show reads.
		thunder.LightningObj = Make("Lightning", cloud).transform;
		thunder.LightningObj.gameObject.AddComponent<Renderer>();

		Make("Trap").AddComponent<DeadToPlayer>();
		var eater = Make("Eater");
		// Anim drives the Animator on its own object.
		eater.AddComponent<Anim>().Eat = eater.AddComponent<Animator>();
		Make("Pickup").AddComponent<Die>();
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		var made = new GameObject(name);
		// Setting parent also adds the child to the parent's children list, which Destroy and
		// FindChild walk.
		if (parent != null)
			made.transform.parent = parent.transform;
		return made;
	}
}
