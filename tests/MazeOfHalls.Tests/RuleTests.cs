/*
 * Edge cases of the same game, run with the shared helpers of the partial GameTests class: ammo
 * overflow and reload, the health cap, the spider's damage range, what stops an egg, the lantern's
 * sight at middle range, and how long crates and packs last.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public partial class GameTests
{
	[Fact]
	public void AmmoOverflowsIntoExtraAndReloadsFromIt()
	{
		StartMain();
		Place(WallTile, 2.5f, 0, 7);
		// A shot with an empty clip, before any pickup; the counts below show that it took
		// nothing.
		Do("click 0 0");
		// The first crate fills the clip to 10; the second finds it full, so all 10 go to extra.
		PickAmmo();
		PickAmmo();
		Assert.True(Bullets == 10 && Drew("Extra Ammo: x10"));
		// Three shots leave 7; Mouse1 refills the clip to 10 and takes 3 from extra, which leaves
		// 7.
		Do("click 0 0", "click 0 0", "click 0 0", "key Mouse1");
		Assert.True(Bullets == 10 && Drew("Extra Ammo: x7"));
		Assert.Equal("reload", Sound());
		// Eight more shots leave 2; the reload can add only the 7 left in extra, which gives 9 and
		// x0.
		for (int i = 0; i < 8; i++)
			Do("click 0 0");
		Do("key Mouse1");
		Assert.True(Bullets == 9 && Drew("Extra Ammo: x0"));
		// With extra empty, Mouse1 changes nothing: 9 - 1 = 8 rounds, and the last sound is still
		// fire, not reload.
		Do("click 0 0", "key Mouse1");
		Assert.Equal(8, Bullets);
		Assert.Equal("fire", Sound());
	}

	[Fact]
	public void AHealthPackGivesTwoHpUpToTen()
	{
		StartMain();
		// The egg takes HP to 8, the first pack brings it back to 10, and the second leaves it at
		// 10.
		Place(Egg, 5.5f, 1, 2.5f);
		Do("wait 0.5");
		Shoot(Place(Manager.heal, 2.5f, 1, 4.5f).transform.position);
		Assert.True(Drew("HP: 10"));
		Shoot(Place(Manager.heal, 2.5f, 1, 4.5f).transform.position);
		Assert.True(Drew("HP: 10"));
	}

	[Fact]
	public void ASpiderIsHurtOnlyByLoadedShotsFromWithinFifteen()
	{
		StartMain();
		GameObject spider = Place(Manager.spider, 8.5f, 0, 2.5f);
		Do("wait 1");
		// A shot before any pickup; the clip reads 10 after one crate, so the empty shot spent
		// nothing.
		Shoot(spider.transform.position);
		PickAmmo();
		Assert.Equal(10, Bullets);
		// Four hits, one short of the five that kill, leave the spider alive.
		Shoot(spider.transform.position, 4);
		Do("wait 2.1");
		Assert.True(InScene(spider));
		// Moved ten units further along x; this shot spends a round (10 - 4 - 1 = 5) but does not
		// kill the spider, though it would be the fifth hit.
		spider.transform.position = new Vector3(18.5f, 0, 2.5f);
		Do("wait 1");
		Shoot(spider.transform.position);
		Assert.Equal(5, Bullets);
		Do("wait 2.1");
		Assert.True(InScene(spider));
	}

	[Fact]
	public void AnEggIsStoppedByAWallByTwoShotsAndByThePlayerWalkingIntoIt()
	{
		StartMain();
		PickAmmo();
		// The wall at z 5.5 lies in the egg's way: the egg is gone by 0.6 s and HP stays at 10.
		Place(WallTile, 2.5f, 0, 5.5f);
		GameObject egg = Place(Egg, 2.5f, 1, 8);
		Do("wait 0.6");
		Assert.False(InScene(egg));
		Assert.True(Drew("HP: 10"));
		egg = Place(Egg, 7.5f, 1, 2.5f);
		// The first shot leaves the egg in the scene, and the second removes it.
		Shoot(egg.transform.position);
		Assert.True(InScene(egg));
		Shoot(egg.transform.position);
		Assert.False(InScene(egg));
		egg = Place(Egg, 4, 1, 2.5f);
		// Walking toward the egg at x 4 removes it; the player's x stays at 2.5, and the hit shows
		// as HP 8 only after the next frame.
		Do("move 1 0");
		Assert.False(InScene(egg));
		Assert.Equal(2.5f, Player.transform.position.x);
		Do("wait 0.02");
		Assert.True(Drew("HP: 8"));
	}

	[Fact]
	public void TheLanternSeesAPlayerBetweenTenAndFifteenOnlyByTheFlashlight()
	{
		StartMain();
		GameObject wall;
		while ((wall = GameObject.FindGameObjectWithTag("wall")) != null)
			Object.Destroy(wall);
		Do("wait 1.5");
		Lantern lantern = Get<Lantern>(GameObject.Find("Lantern"));
		Vector3 way = Vector3.Normalize(lantern.nextWP.myPosition - lantern.currWP.myPosition);
		// (way.z, 0, -way.x) is at right angles to the lantern's heading in the xz plane, so the
		// player stands 12 units to its side, between 10 and 15.
		Player.transform.position = lantern.transform.position + new Vector3(way.z, 0, -way.x) * 12;
		// With the flashlight off, the lantern is not staring down after 2 s; with it back on, the
		// lantern catches the player within 2.5 s.
		Do("key Tab", "wait 2");
		Assert.NotEqual(Lantern.LanternState.STARE_DOWN, lantern.lState);
		Do("key Tab", "wait 2.5");
		Assert.Equal("Caught", Level);
	}

	[Fact]
	public void CratesAndPacksVanishAfterTwoMinutes()
	{
		StartMain();
		// The player is moved far away so that it does not reach the items during the wait.
		Player.transform.position = new Vector3(500, 1, 500);
		GameObject crate = Place(Manager.ammo, 2.5f, 0.2f, 7.5f), pack = Place(Manager.heal, 7.5f, 0.2f, 2.5f);
		// Both items are still present at 119.9 s and gone by 120.1 s.
		Do("wait 119.9");
		Assert.True(InScene(crate) && InScene(pack));
		Do("wait 0.2");
		Assert.False(InScene(crate) || InScene(pack));
	}
}
