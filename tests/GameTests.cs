/*
 * Drives the game's scripts through the engine's static state: each test loads a scene through
 * Scenes.Build, plays fixed frames and sends clicks, collisions and triggers as messages, then
 * checks transforms, renderers, animators and GUI draws. The scene list, time, input and
 * application state are shared statics, so every test begins with Load, which empties the scene.
 */
using System;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the game's scenes as the example builds them and does the engine's part: frames,
// clicks, hits and triggers.
public class GameTests
{
	/// <summary>
	/// One frame of a sixtieth of a second, the step that Play and Click use.
	/// </summary>
	const float F = 1 / 60f;

	/// <summary>
	/// The loader is set each time so that the game's own LoadLevel calls build scenes too; one
	/// frame runs Start before the test touches anything. On the menu there is no Player, so this
	/// returns null.
	/// </summary>
	static ControlAndMove Load(int index)
	{
		Engine.sceneLoader = Scenes.Build;
		Application.LoadLevel(index);
		Engine.Frame(F);
		return GameObject.Find("Player")?.GetComponent<ControlAndMove>();
	}

	/// <summary>
	/// Find returns null for a missing or inactive name, so this throws rather than returning null.
	/// </summary>
	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// The object's name equals its tag, and it joins the scene at once.
	/// </summary>
	static GameObject Tagged(string tag) => new GameObject(tag) { tag = tag };
	/// <summary>
	/// The tests read the snowball's renderer going off as the ball's death.
	/// </summary>
	static bool Shows(ControlAndMove player) => player.transform.FindChild("Snowball").renderer.enabled;

	static void Play(float seconds)
	{
		// Rounds to whole frames: 0.65 seconds gives 39 frames and 0.1 gives 6.
		for (int i = 0; i < Math.Round(seconds / F); i++)
			Engine.Frame(F);
	}

	static void Click(int button)
	{
		// The screen's centre, so a left click presses a GUI button only if its rectangle covers
		// that point.
		Input.mousePosition = new Vector3(640, 360, 0);
		Engine.Frame(F, button);
	}

	static void Hit(ControlAndMove player, GameObject other) =>
		player.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = other });

	static void Enter(string name, GameObject other) =>
		GameObject.Find(name).SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());

	[Fact]
	public void TheBallRollsDownGrowingWhileColdAndShrinkingWhileHot()
	{
		var player = Load(2);
		var start = player.transform.position;
		var scale = player.transform.localScale.x;
		Play(1);
		Assert.True(player.transform.position.x > start.x && player.transform.position.y < start.y);
		// IncreasesSize 0.001 compounds each frame: 3 × 1.001^60 is about 3.185 after 60 frames,
		// compared to three decimals.
		Assert.Equal(scale * Math.Pow(1.001, 60), player.transform.localScale.x, 3);
		// The right button turns the ball Hot, and the left button later turns it back to growing.
		Click(1);
		scale = player.transform.localScale.x;
		Play(1);
		Assert.Equal(ControlAndMove.STATUS.Hot, player.status);
		Assert.True(player.transform.localScale.x < scale);
		Click(0);
		scale = player.transform.localScale.x;
		Play(1);
		Assert.True(player.transform.localScale.x > scale);
	}

	[Fact]
	public void GrowthStepsAtMostOncePerSixteenMilliseconds()
	{
		var player = Load(2);
		var scale = player.transform.localScale.x;
		for (int i = 0; i < 100; i++)
			Engine.Frame(0.01f);
		// 100 frames of 10 ms make one second yet give only 50 growth steps, so growth follows
		// elapsed time, not the frame count.
		Assert.Equal(scale * Math.Pow(1.001, 50), player.transform.localScale.x, 3);
	}

	[Fact]
	public void TheSceneryTurnsWithTheSeason()
	{
		Load(2);
		var background = Get<Renderer>("BackGround").material;
		var snow = Get<ParticleSystem>("Snow");
		Assert.True(snow.enableEmission);
		Assert.Equal(new Color(0.30980392156862746f, 0.15294117647058825f, 0.3529411764705882f), background.color);
		Assert.Null(GameObject.Find("Son"));
		Click(1);
		Assert.False(snow.enableEmission);
		Assert.Equal(new Color(1, 0.40392156862745099f, 0.14901960784313725f), background.color);
		Assert.NotNull(GameObject.Find("Son"));
	}

	[Fact]
	public void MeltingBelowAThirdKillsTheBallAndStopsIt()
	{
		var player = Load(2);
		Click(1);
		// Just over a third while Hot; the next frame keeps it showing, and within six more frames
		// it melts below that mark.
		player.transform.localScale = new Vector3(0.302f, 0.302f, 0.302f);
		Engine.Frame(F);
		Assert.True(Shows(player));
		Play(0.1f);
		Assert.False(Shows(player));
		var at = player.transform.position;
		Play(0.5f);
		// A dead ball stays where it died.
		Assert.Equal(at, player.transform.position);
	}

	[Fact]
	public void DeathPlaysParticlesForTwoSecondsThenTheRetryScreenReloadsTheLevel()
	{
		var player = Load(3);
		var emitter = player.particleObj.GetComponent<ParticleEmitter>();
		Hit(player, Tagged("ObstacleIce"));
		// Still on at 1.5 seconds after death and off by 2.1, so the particles last two seconds.
		Play(1.5f);
		Assert.True(emitter.enabled);
		Click(0);
		// A click during the particles reloads nothing: the Player is still the same object.
		Assert.Same(player, Get<ControlAndMove>("Player"));
		Play(0.6f);
		Assert.False(emitter.enabled);
		// GUI.drawn holds only the last frame's draws, so these checks see the retry screen as it
		// is now drawn.
		Assert.Contains(GUI.drawn, d => d.image == player.Black && d.color.a == 0.5f);
		Assert.Contains(GUI.drawn, d => d.image == player.againTexture && d.color.a == 1);
		Click(0);
		// Load(3) gives nowLevel 2, so the retry loads index 3 again and makes a new player.
		Assert.Equal(player.nowLevel + 1, Application.loadedLevel);
		Assert.NotSame(player, Get<ControlAndMove>("Player"));
	}

	[Fact]
	public void AnObstacleShrinksABallOverPointEightByAHalfButKillsOneOfPointEightOrLess()
	{
		var player = Load(2);
		var scale = player.transform.localScale.x;
		Hit(player, Tagged("Obstacle"));
		// One hit takes 0.5 off the scale, here 3 to 2.5, and destroys the obstacle.
		Assert.Equal(scale - 0.5f, player.transform.localScale.x);
		Assert.True(player.treesound.isPlaying);
		Assert.Null(GameObject.Find("Obstacle"));
		// 0.81 survives a hit and 0.8 does not, so the threshold lies between them.
		player.transform.localScale = new Vector3(0.81f, 0.81f, 0.81f);
		Hit(player, Tagged("Obstacle"));
		Engine.Frame(F);
		Assert.True(Shows(player));
		player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		Hit(player, Tagged("Obstacle"));
		Assert.False(Shows(player));
		Assert.Null(GameObject.Find("Obstacle"));
	}

	[Fact]
	public void IceAndTrapsKillAtOnceAndAMezzanineStopsTheBallAndKillsItAfterSevenTenths()
	{
		var player = Load(2);
		Hit(player, Tagged("ObstacleIce"));
		Assert.False(Shows(player));
		player = Load(2);
		// A Rock entering the trap does nothing; only the player's entry kills.
		Enter("Trap", Tagged("Rock"));
		Assert.True(Shows(player));
		Enter("Trap", player.gameObject);
		Assert.False(Shows(player));
		player = Load(2);
		Hit(player, Tagged("Mezzanine"));
		var at = player.transform.position;
		// 39 frames after a Mezzanine hit the ball still shows and has not moved; at 45 frames,
		// past 0.7 seconds, it is dead.
		Play(0.65f);
		Assert.True(Shows(player));
		Assert.Equal(at, player.transform.position);
		Play(0.1f);
		Assert.False(Shows(player));
	}

	[Fact]
	public void TheLevelsEndLoadsTheNextLevel()
	{
		var player = Load(3);
		Hit(player, Tagged("NextLevel"));
		// Load(3) gives nowLevel 2, so NextLevel loads index 4.
		Assert.Equal(player.nowLevel + 2, Application.loadedLevel);
	}

	[Fact]
	public void EachPlayerEntryFlashesTheThundercloudAndBlinksTheLightningForOnePointTwoSeconds()
	{
		var player = Load(2);
		var cloud = Get<Thundercloud>("Thundercloud");
		var texture = cloud.renderer.material;
		var lightning = cloud.LightningObj;
		// A Bird's entry leaves the cloud plain and the lightning inactive.
		Enter("Thundercloud", Tagged("Bird"));
		Engine.Frame(F);
		Assert.Same(cloud.thundercloudTexture[0], texture.GetTexture("_MainTex"));
		Assert.False(lightning.gameObject.activeSelf);
		// Two rounds show that a second entry starts the same cycle again: lit at 0.1 seconds,
		// blinked off at 0.4, on at 0.6, flash texture at 1.15, plain and inactive at 1.25.
		for (int entry = 0; entry < 2; entry++)
		{
			Enter("Thundercloud", player.gameObject);
			Play(0.1f);
			Assert.True(lightning.gameObject.activeSelf && lightning.renderer.enabled);
			Play(0.3f);
			Assert.False(lightning.renderer.enabled);
			Play(0.2f);
			Assert.True(lightning.renderer.enabled);
			Play(0.55f);
			Assert.Same(cloud.thundercloudTexture[1], texture.GetTexture("_MainTex"));
			Play(0.1f);
			Assert.Same(cloud.thundercloudTexture[0], texture.GetTexture("_MainTex"));
			Assert.False(lightning.gameObject.activeSelf);
		}
	}

	[Fact]
	public void TheSceneryFollowsThePlayerTheCloudsScrollAndWrapAndSonSwings()
	{
		var player = Load(2);
		Play(0.5f);
		// The background keeps its distance behind the player on z alone, while the snow keeps its
		// whole offset vector.
		Assert.Equal(player.transform.position + new Vector3(0, 0, Get<MovetoTarget>("BackGround").distance), GameObject.Find("BackGround").transform.position);
		Assert.Equal(player.transform.position + Get<SnowMove>("Snow").distance, GameObject.Find("Snow").transform.position);
		var clouds = Get<CloudMove>("Clouds");
		var offset = clouds.renderer.material.GetTextureOffset("_MainTex").x;
		Engine.Frame(F);
		// One frame moves the clouds' offset by speed × F.
		Assert.Equal(offset + clouds.speed * F, clouds.renderer.material.GetTextureOffset("_MainTex").x, 5);
		clouds.speed = 6;
		Play(2);
		// At speed 6, two seconds would add 12 to the offset; staying within 0 to 1.11 shows it
		// wraps.
		Assert.InRange(clouds.renderer.material.GetTextureOffset("_MainTex").x, 0, 1.11f);

		Click(1);
		var son = GameObject.Find("Son").transform;
		// The Son swings between these two angles: still at 0.45 seconds after the season change,
		// 0 by 0.55, back by 1.05.
		Assert.Equal(-0.021613888f, son.eulerAngles.y);
		Play(0.45f);
		Assert.Equal(-0.021613888f, son.eulerAngles.y);
		Play(0.1f);
		Assert.Equal(0, son.eulerAngles.y);
		Play(0.5f);
		Assert.Equal(-0.021613888f, son.eulerAngles.y);
	}

	[Fact]
	public void PeopleStartTheEatingAnimationAndEatAgainStopsIt()
	{
		Load(2);
		// The trigger's tag alone decides: People sets Eat and EatAgain clears it.
		Enter("Eater", Tagged("People"));
		Assert.True(Get<Animator>("Eater").GetBool("Eat"));
		Enter("Eater", Tagged("EatAgain"));
		Assert.False(Get<Animator>("Eater").GetBool("Eat"));
	}

	[Fact]
	public void APickupIsRemovedByThePlayerAlone()
	{
		var player = Load(2);
		// A Rock leaves the pickup in the scene; the player's entry removes it.
		Enter("Pickup", Tagged("Rock"));
		Assert.NotNull(GameObject.Find("Pickup"));
		Enter("Pickup", player.gameObject);
		Assert.Null(GameObject.Find("Pickup"));
	}

	[Fact]
	public void TheMenuRevealsTheLevelButtonsLoadsEachLevelAndQuits()
	{
		Load(0);
		var start = Get<StartLevel>("Menu");
		// Anim is called by message, just as the engine would call it.
		start.SendMessage("Anim");
		Assert.True(start.StartButton.GetBool("Hidden") && start.QuitButton.GetBool("Hidden"));
		Assert.True(start.Level1Button.GetBool("obvious1") && start.Level2Button.GetBool("obvious2") && start.Level3Button.GetBool("obvious3"));
		// Each menu handler loads its level's index, 2 to 4, which Scenes builds as a level.
		foreach (var (button, level) in new[] { ("LevelIn1", 2), ("LevelIn2", 3), ("LevelIn3", 4) })
		{
			// The menu is loaded again each time, since the previous handler has replaced it with
			// a level.
			Load(0);
			GameObject.Find("Menu").SendMessage(button);
			Assert.Equal(level, Application.loadedLevel);
		}
		Load(0);
		GameObject.Find("Menu").SendMessage("MyQuit");
		Assert.True(Application.quitRequested);
	}
}
