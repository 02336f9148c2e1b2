/*
 * Xunit tests that start the game through Host and drive it with Host.Command strings such as
 * wait, click, key, look and move. They then check the stub engine's state: the loaded level's
 * name, the live objects, and Engine.drawn, which holds the lines recorded by the last OnGUI pass.
 * The engine's scene, Time, Screen and MazeGenerator.sThePath are static and shared by every test,
 * which is why the assembly turns off parallel runs. Each test first calls Host.Start, and most
 * then load Main directly through StartMain, so a test reads only the scene it built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the host's scenes and commands, and reads what the game shows.
public partial class GameTests
{
	/// <summary>
	/// Each of these properties searches the live scene when read, so after a level load it gives
	/// the current objects rather than a stale reference.
	/// </summary>
	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	static GameManager Manager { get { return Get<GameManager>(GameObject.Find("GameManager")); } }
	static GameObject Egg { get { return Get<Spider>(Manager.spider).egg; } }
	static GameObject WallTile { get { return Get<MazeGenerator>(GameObject.Find("Maze")).Tiles[1]; } }
	static string Level { get { return Application.loadedLevelName; } }
	/// <summary>
	/// Counts the bullet textures drawn in the last OnGUI pass; Engine.Frame clears the list just
	/// before OnGUI, so the count reflects one frame only.
	/// </summary>
	static int Bullets { get { return Engine.drawn.Count(d => d.EndsWith(" bulletTex")); } }

	static T Get<T>(GameObject go) where T : Component { return (T)go.GetComponent(typeof(T)); }
	static void Do(params string[] commands) { foreach (string command in commands) Host.Command(command); }
	/// <summary>
	/// Matches the end of a drawn line after a space, so Drew("HP: 8") does not match a line ending
	/// in HP: 18.
	/// </summary>
	static bool Drew(string text) { return Engine.drawn.Any(d => d.EndsWith(" " + text)); }
	/// <summary>
	/// Uses Live, so an object marked destroyed counts as gone even before the frame removes it
	/// from the list.
	/// </summary>
	static bool InScene(GameObject go) { return Engine.Live().Contains(go); }
	/// <summary>
	/// Reads the name of the clip currently set on the player's AudioSource.
	/// </summary>
	static string Sound() { return Get<AudioSource>(Player).clip.name; }

	/// <summary>
	/// Loads Main directly and skips the menu; the short wait lets frames run Start and OnGUI
	/// before the test reads the scene or Engine.drawn.
	/// </summary>
	static void StartMain()
	{
		Host.Start();
		Engine.Load("Main");
		Do("wait 0.02");
	}

	static GameObject Place(GameObject prefab, float x, float y, float z)
	{
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
	}

	/// <summary>
	/// The look command is built with invariant formatting, so coordinates such as 2.5 keep a dot
	/// in any culture; each shot is a separate click command at (0, 0).
	/// </summary>
	static void Shoot(Vector3 at, int times = 1)
	{
		Do(FormattableString.Invariant($"look {at.x} {at.y} {at.z}"));
		for (int i = 0; i < times; i++)
			Do("click 0 0");
	}

	/// <summary>
	/// Places an ammo crate at (2.5, 1, 4.5) and shoots it; the tests expect this to load ten
	/// rounds.
	/// </summary>
	static void PickAmmo()
	{
		Shoot(Place(Manager.ammo, 2.5f, 1, 4.5f).transform.position);
	}

	[Fact]
	public void PlayOnTheMenuLoadsTheMaze()
	{
		Host.Start();
		// sThePath is static and outlives the previous test, so it is emptied first; the later
		// NotEmpty checks then prove that this load built the waypoints.
		MazeGenerator.sThePath = new List<WayPoint>();
		Do("wait 0.02");
		Assert.True(Drew("title") && Drew("The Maze of Halls"));
		Do("click 400 330");
		Assert.Equal("Main", Level);
		Do("wait 0.02");
		Assert.NotEmpty(MazeGenerator.sThePath);
		Assert.All(MazeGenerator.sThePath, wp => Assert.NotEmpty(wp.neighbors));
	}

	[Fact]
	public void TheMazeIsLaidWithSwordsInTheirQuadrantsAndWaypointsLinkedPastNoWall()
	{
		// Set to true first, so the check that StartMain hid the cursor cannot pass on a value
		// left by another test.
		Screen.showCursor = true;
		StartMain();
		Assert.False(Screen.showCursor);
		List<Vector3> tiles = Engine.Live().Where(g => g.name.Contains("Tile")).Select(g => g.transform.position).ToList();
		// Tiles sit on multiples of 10 from -50 to 50 on both axes, 11 values each, so 11 times 11
		// gives 121 distinct positions.
		Assert.Equal(121, tiles.Distinct().Count());
		Assert.All(tiles, t => Assert.True(t.x % 10 == 0 && t.z % 10 == 0 && Math.Abs(t.x) <= 50 && Math.Abs(t.z) <= 50));
		string[] swords = { "swordOne", "swordTwo", "swordThree" };
		// Each row gives the signs of x and z for one sword's quadrant; for example, swordTwo at
		// (-27.5, 0.8, 42.5) gives (-27.5 - 2.5) × -1 = 30 and (42.5 - 2.5) × 1 = 40, and both are
		// allowed.
		int[,] signs = { { -1, -1 }, { -1, 1 }, { 1, 1 } };
		for (int i = 0; i < 3; i++)
		{
			Vector3 p = GameObject.FindGameObjectWithTag(swords[i]).transform.position;
			Assert.Contains((p.x - 2.5f) * signs[i, 0], new float[] { 20, 30, 40 });
			Assert.Contains((p.z - 2.5f) * signs[i, 1], new float[] { 20, 30, 40 });
			Assert.Equal(0.8f, p.y);
		}
		List<Vector3> walls = Engine.Live().Where(g => g.tag == "wall").Select(g => g.transform.position).ToList();
		// A segment crosses a wall when its ends lie strictly on opposite sides of the wall's z
		// and the x where it crosses is within 5 of the wall's x; for example, (2.5, 1.5, 2.5) to
		// (2.5, 1.5, 7.5) crosses a wall at (0, 0, 5). Ends with equal z never count, so the
		// division by b.z - a.z is never by zero.
		Func<Vector3, Vector3, bool> crossesAWall = (a, b) => walls.Any(w => (a.z - w.z) * (b.z - w.z) < 0 && Math.Abs(a.x + (b.x - a.x) * (w.z - a.z) / (b.z - a.z) - w.x) < 5);
		List<Vector3> points = MazeGenerator.sThePath.Select(wp => wp.myPosition).ToList();
		Assert.NotEmpty(points);
		foreach (WayPoint wp in MazeGenerator.sThePath)
		{
			Vector3 a = wp.myPosition;
			// Waypoints stand 1.5 up at cell centres, where |x| and |z| leave 2.5 modulo 5, for
			// example -7.5 or 12.5.
			Assert.True(a.y == 1.5f && Math.Abs(a.x) % 5 == 2.5f && Math.Abs(a.z) % 5 == 2.5f, "waypoint at " + a);
			Assert.NotEmpty(wp.neighbors);
			// A limit of 8 admits straight neighbours 5 away and diagonal ones 5√2 ≈ 7.07 away.
			foreach (Vector3 b in wp.neighbors.Select(n => n.myPosition))
				Assert.True(Vector3.Distance(a, b) <= 8 && !crossesAWall(a, b), a + " to " + b);
			// a wall beyond a neighbour drops no link; only the player's body, which stands on a waypoint, blocks the rays into it
			foreach (Vector3 b in points.Where(b => Vector3.Distance(a, b) == 5 && Vector3.Distance(b, Player.transform.position) > 1 && !crossesAWall(a, b)))
				Assert.True(wp.neighbors.Any(n => n.myPosition == b), a + " misses " + b);
		}
	}

	[Fact]
	public void SomethingSpawnsEveryTenSecondsBesideATileCentre()
	{
		StartMain();
		// A snapshot of the live objects, so Except leaves only what appeared during the wait and
		// Single demands exactly one.
		List<GameObject> before = Engine.Live();
		Do("wait 10.1");
		GameObject spawned = Assert.Single(Engine.Live().Except(before));
		Vector3 p = spawned.transform.position;
		Assert.Contains(spawned.tag, new[] { "ammo", "heal", "monster" });
		Assert.Equal(spawned.tag == "monster" ? 0 : 0.2f, p.y);
		// Both coordinates must be cell centres between 7.5 and 42.5 in size, so 12.5 or -37.5
		// pass while 2.5 and 47.5 fail.
		Assert.All(new[] { p.x, p.z }, c => Assert.True(Math.Abs(c) % 5 == 2.5f && Math.Abs(c) >= 7.5f && Math.Abs(c) <= 42.5f, "at " + p));
	}

	[Fact]
	public void EscapePausesWithABrightnessSliderAndBackResumes()
	{
		StartMain();
		Do("key Escape");
		Assert.True(Screen.showCursor);
		Assert.True(Drew("Brightness: 15") && Drew("Back") && Engine.drawn.Any(d => d.StartsWith("Slider")));
		Do("click 450 120");
		Assert.Equal(0.225f, RenderSettings.ambientLight.g, 3);
		Assert.True(Drew("Brightness: 22"));
		// paused, nothing spawns and the lantern stands still; Back sets it going again
		List<GameObject> before = Engine.Live();
		Transform lantern = GameObject.Find("Lantern").transform;
		Vector3 at = lantern.position;
		Do("wait 10.1");
		// SequenceEqual demands the same objects in the same order, so nothing spawned or was
		// removed while paused; the lantern's position is compared within 1e-5 through Vector3's
		// ==.
		Assert.True(Engine.Live().SequenceEqual(before) && lantern.position == at);
		Do("click 400 470", "wait 0.02");
		Assert.False(Screen.showCursor || Drew("Back"));
		Do("wait 1.5");
		Assert.NotEqual(at, lantern.position);
		// Escape, pressed twice in separate commands, pauses and then unpauses, and leaves the
		// game running.
		Do("key Escape", "key Escape");
		Assert.False(Screen.showCursor || Drew("Back"));
	}

	[Fact]
	public void TabTurnsTheFlashlightOffAndOn()
	{
		StartMain();
		Light light = Get<Light>(Player);
		Do("key Tab");
		Assert.False(light.enabled);
		Do("key Tab");
		Assert.True(light.enabled);
	}

	[Fact]
	public void ACrateShotLoadsTenRoundsAndAShotAtAWallSpendsOne()
	{
		StartMain();
		// An extra wall tile at z 7 gives the shot after the pickup a wall to hit.
		Place(WallTile, 2.5f, 0, 7);
		PickAmmo();
		Assert.Equal(10, Bullets);
		// All ten rounds go into the clip, and none are left as extra.
		Assert.True(Drew("Extra Ammo: x0") && Drew("xHair"));
		Assert.Equal("pickup", Sound());
		Do("click 0 0");
		Assert.Equal(9, Bullets);
		Assert.Equal("fire", Sound());
	}

	[Fact]
	public void ASpiderNearbySpitsAndFiveShotsKillIt()
	{
		StartMain();
		PickAmmo();
		GameObject spider = Place(Manager.spider, 8.5f, 0, 2.5f);
		// By now the spider has spat once, and HP has dropped from 10 to 8.
		Do("wait 1");
		Assert.True(Drew("HP: 8"));
		Shoot(spider.transform.position, 5);
		// Five hits do not remove the spider at once; it leaves the scene only after a further 2.1
		// seconds.
		Assert.True(InScene(spider));
		Do("wait 2.1");
		Assert.False(InScene(spider));
	}

	[Fact]
	public void AnEggThatReachesThePlayerCostsTwoHp()
	{
		StartMain();
		Place(Egg, 5.5f, 1, 2.5f);
		Do("wait 0.5");
		Assert.True(Drew("HP: 8"));
	}

	[Fact]
	public void TheLanternCatchesAPlayerItSeesClose()
	{
		StartMain();
		// The first wait lets lantern.nextWP be set, so there is a waypoint to put the player on.
		Do("wait 1.5");
		Lantern lantern = Get<Lantern>(GameObject.Find("Lantern"));
		Player.transform.position = lantern.nextWP.myPosition;
		Do("wait 1");
		Assert.Equal("Main", Level);
		// The catch comes between 1 and 3 seconds after the player is placed, not at once.
		Do("wait 2");
		Assert.Equal("Caught", Level);
	}

	[Fact]
	public void TheChestWinsOnlyWithAllThreeSwords()
	{
		StartMain();
		Vector3 chest = GameObject.FindGameObjectWithTag("chest").transform.position;
		// The chest is shot before each sword is picked up, and the level must stay Main; each
		// sword is then moved to the pickup spot so that one shot at that spot takes it.
		foreach (string sword in new[] { "swordOne", "swordTwo", "swordThree" })
		{
			Shoot(chest);
			Assert.Equal("Main", Level);
			GameObject.FindGameObjectWithTag(sword).transform.position = new Vector3(2.5f, 1, 4.5f);
			Shoot(new Vector3(2.5f, 1, 4.5f));
		}
		Assert.True(Drew("sword1") && Drew("sword2") && Drew("sword3"));
		Do("key Escape");
		Shoot(chest);
		Assert.Equal("Victory", Level);
		Do("wait 3.1");
		Assert.Equal("Menu", Level);
	}

	[Fact]
	public void FiveEggHitsKillThePlayer()
	{
		StartMain();
		// Eggs at x 4.5 to 8.5 arrive at different times; five hits at 2 HP each take the player
		// from 10 to 0, so Dead follows between 0.5 and 1 second.
		for (int i = 0; i < 5; i++)
			Place(Egg, 4.5f + i, 1, 2.5f);
		Do("wait 0.5");
		Assert.Equal("Main", Level);
		Do("wait 0.5");
		Assert.Equal("Dead", Level);
	}

	[Fact]
	public void AnEndScreenGoesBackToTheMenuAfterThreeSeconds()
	{
		Host.Start();
		// Loads the end screen directly; the level must still be Caught at 2.9 s and must be Menu
		// by 3.1 s.
		Engine.Load("Caught");
		Do("wait 2.9");
		Assert.Equal("Caught", Level);
		Do("wait 0.2");
		Assert.Equal("Menu", Level);
	}
}
