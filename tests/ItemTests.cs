/*
 * Plays level S1L2 through typed commands, then checks the bomb and portal items, the blocks that
 * drop pickups, the hazards, and the effects each event leaves behind. Level writes the player
 * prefs the scene reads, loads the scene and keeps its _gameState. Move, DragItem and OnScreen
 * turn key presses and world positions into input commands. Assertions read the scene back by
 * object name: clones carry a "(Clone)" suffix. They also read the saved item counts and the
 * analytics events. The Harness base gives each test empty prefs and a fresh engine.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : Harness
{
	_gameState state;

	/// <summary>
	/// The prefs are written before Play, so the scene's scripts find them set when they wake.
	/// Harness has already cleared every other key.
	/// </summary>
	void Level(int bombs = 0, int portals = 0)
	{
		PlayerPrefs.SetInt("language", 1);
		PlayerPrefs.SetInt("itemBomb", bombs);
		PlayerPrefs.SetInt("itemTeleport", portals);
		PlayerPrefs.SetInt("DropRateUniques", 40);
		PlayerPrefs.SetInt("DropRateCoins", 10);
		Play("S1L2");
		state = Find<_gameState>();
		Do("wait 2.1");
	}

	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	/// <summary>
	/// Counts objects by exact name across all transforms, so each spawned effect is counted as
	/// "name(Clone)" once per live copy.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType(typeof(Transform)).Count(t => ((Transform)t).name == name);
	/// <summary>
	/// Each key gets 0.4 s of game time before the next one, so a roll can finish first.
	/// </summary>
	void Move(params string[] keys) { foreach (var k in keys) Do("key " + k, "wait 0.4"); }

	/// <summary>Where an object stands on the GUI screen (top-left origin).</summary>
	static Vector2 OnScreen(string name)
	{
		var p = Camera.main.WorldToScreenPoint(At(name));
		// WorldToScreenPoint counts y from the bottom and GUI rects count from the top. A point at
		// y 200 on the 720-high screen becomes 520.
		return new Vector2(p.x, Screen.height - p.y);
	}

	/// <summary>Drags an item icon so that its ray (one icon width left of the cursor) ends on the object.</summary>
	void DragItem(string icon, string target)
	{
		var from = Drawn(icon).rect;
		var to = OnScreen(target);
		Do($"drag {from.center.x} {from.center.y} {to.x + from.width} {to.y} 0.3");
	}

	[Fact]
	public void ABombDroppedOnABombableBlockDestroysIt()
	{
		Level(bombs: 2);
		DragItem("el_item_bomb", "bombable");
		Assert.Null(GameObject.Find("bombable"));
		Assert.Equal(1, Count("fx_bomb(Clone)"));
		Assert.Equal(1, Count("sound_bomb(Clone)"));
		// One of the two bombs is used up.
		Assert.Equal(1, PlayerPrefs.GetInt("itemBomb"));
		Assert.Contains("S1L2 A Bomb Has Been Used", Apsalar.Events);

		// A bomb dropped on an ordinary cube does nothing: the cube stays and the stored count
		// stays at 1.
		DragItem("el_item_bomb", "cubeBlue");
		Assert.NotNull(GameObject.Find("cubeBlue"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemBomb"));
	}

	[Fact]
	public void DraggingABombHighlightsTheBlockUnderItAndNeedsABomb()
	{
		Level(bombs: 1);
		var from = Drawn("el_item_bomb").rect;
		var to = OnScreen("bombableRandom");
		// The click grabs the icon. The mouse is then held down and moved over the block, one icon
		// width to the right, with a short wait for each move so a frame can react.
		Do($"click {from.center.x} {from.center.y}");
		Input.SetMouse(from.center.x, from.center.y, true);
		Do("wait 0.05");
		Input.SetMouse(to.x + from.width, to.y, true);
		Do("wait 0.05");
		Assert.StartsWith("highlight", GameObject.Find("bombableRandom").renderer.materials[0].name);
		Assert.NotNull(Drawn("el_item_bomb_using"));
		// Moving the held mouse near the bottom edge, away from the block, must give the block
		// back its own material.
		Input.SetMouse(640, 700, true);
		Do("wait 0.05");
		Assert.StartsWith("bombable", GameObject.Find("bombableRandom").renderer.materials[0].name);
		Input.SetMouse(640, 700, false);
		Do("wait 0.05");

		// With no bombs stored, the same drag leaves the block in place.
		PlayerPrefs.SetInt("itemBomb", 0);
		DragItem("el_item_bomb", "bombableRandom");
		Assert.NotNull(GameObject.Find("bombableRandom"));
	}

	[Fact]
	public void ATeleportMovesACubeToAFreeCheckpointOfItsColour()
	{
		Level(portals: 1);
		DragItem("el_item_portal", "cubeBlue");
		var teleport = Find<shopItemTeleport>();
		// State 2 means the portal has picked a cube and waits for a target checkpoint. It shows
		// one target marker on the free blue checkpoint.
		Assert.Equal(2, teleport.i_state);
		Assert.Equal(1, Count("fx_teleportTarget(Clone)"));
		Assert.Equal(At("checkpointBlue"), At("fx_teleportTarget(Clone)"));
		var goal = OnScreen("checkpointBlue");
		// The click lands on the checkpoint's own screen point, which is where the marker stands.
		Do($"click {goal.x} {goal.y}");
		Assert.Equal(At("checkpointBlue"), At("cubeBlue"));
		Assert.Equal(0, PlayerPrefs.GetInt("itemTeleport"));
		Assert.Equal(0, Count("fx_teleportTarget(Clone)"));
		Assert.Equal(2, Count("fx_teleport(Clone)"));
		Assert.Equal(1, Count("sound_teleportEnd(Clone)"));
		Assert.Contains("S1L2 A Portal Has Been Used", Apsalar.Events);
	}

	[Fact]
	public void AClickBesideTheCheckpointsCancelsAndANewTeleportWaitsForTheEffects()
	{
		Level(portals: 2);
		DragItem("el_item_portal", "cubeBlue");
		// The point (1000, 650) is away from any checkpoint. The cancel puts the state back to 0,
		// keeps both portals and leaves the cube where it was.
		Do("click 1000 650");
		var teleport = Find<shopItemTeleport>();
		Assert.Equal(0, teleport.i_state);
		Assert.Equal(2, PlayerPrefs.GetInt("itemTeleport"));
		Assert.Equal(new Vector3(-2.5f, 0.5f, 0.5f), At("cubeBlue"));
		// Right after the cancel a second drag does not start; the portal stays in state 0 until 2
		// s pass and no fx_teleport clone is left.
		DragItem("el_item_portal", "cubeBlue");
		Assert.Equal(0, teleport.i_state);
		Do("wait 2");
		Assert.Equal(0, Count("fx_teleport(Clone)"));
		DragItem("el_item_portal", "cubeBlue");
		Assert.Equal(2, teleport.i_state);
	}

	[Fact]
	public void RollingIntoABombableBlockDropsOneItemOnce()
	{
		Level();
		Move("UpArrow", "UpArrow", "RightArrow", "RightArrow");
		Assert.Equal(new Vector3(-2.5f, 0.5f, 2.5f), At("cubePlayer"));
		Assert.True(GameObject.Find("bombable").GetComponent<bombableDropItem>().go_effectHighlight == null);
		string[] items = { "itemCoin(Clone)", "itemRevert(Clone)", "itemTime(Clone)" };
		// Exactly one of the three pickups appears. A coin pays 10 coins and shows "+10";
		// otherwise the level's reverts or its time must show the bonus.
		Assert.Equal(1, items.Sum(Count));
		if (Count("itemCoin(Clone)") == 1)
		{
			Assert.Equal(10, PlayerPrefs.GetInt("CollectedCoinsIngame"));
			Assert.NotNull(Drawn("+10"));
		}
		else Assert.True(state.i_lvlReverts == 4 || state.f_lvlTime > 80);
		float y = At(items.First(i => Count(i) == 1)).y;
		Do("wait 0.3");
		// The pickup rises: after 0.3 s it stands higher than it did.
		Assert.True(At(items.First(i => Count(i) == 1)).y > y);
		// One more roll right collects the pickup and records a high-class drop. The block itself
		// stays at its square.
		Do("key RightArrow", "wait 1.5");
		Assert.Equal(0, items.Sum(Count));
		Assert.Equal(1, PlayerPrefs.GetInt("HighClassDrop"));
		Assert.Equal(new Vector3(-1.5f, 0.5f, 2.5f), At("bombable"));
	}

	[Fact]
	public void PastTheUniqueDropRateABlockDropsABombOrAPortal()
	{
		Level();
		// Set after loading, which overrides the 40 that Level wrote, so the block's drop goes to
		// the unique items instead.
		PlayerPrefs.SetInt("DropRateUniques", 0);
		Move("UpArrow", "UpArrow", "RightArrow", "RightArrow");
		Assert.Equal(1, Count("itemBomb(Clone)") + Count("itemPortal(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("itemBomb") + PlayerPrefs.GetInt("itemTeleport"));
		Assert.Equal(0, PlayerPrefs.GetInt("HighClassDrop"));
	}

	[Fact]
	public void ARandomBlockIsEmptyAboutHalfTheTime()
	{
		int empty = 0;
		// Forty fresh loads of the level; a random block that is marked as touched right after
		// loading counts as empty. With an even chance about 20 would be empty, and 8 to 32 leaves
		// a wide margin for chance.
		for (int i = 0; i < 40; i++)
		{
			Play("S1L2");
			Do("wait 0.02");
			if (Find<bombableHasItemRandom>().GetComponent<bombableDropItem>().b_hasBeenTouched) empty++;
		}
		Assert.InRange(empty, 8, 32);
	}

	[Fact]
	public void TheRevertPickupAddsARevertAndIsUsedUpByACube()
	{
		Level();
		// A large starting count makes any change to the reverts easy to see.
		state.i_lvlReverts = 99;
		Move("UpArrow", "RightArrow", "RightArrow", "RightArrow");
		Assert.NotNull(GameObject.Find("collectable"));
		Move("RightArrow");
		Assert.Null(GameObject.Find("collectable"));
		Assert.Equal(99, state.i_lvlReverts);
		Assert.Equal(1, Count("fx_collectable(Clone)"));
	}

	[Fact]
	public void ThePaintingStationRepaintsACubeOfAnotherColour()
	{
		Level();
		Move("UpArrow", "RightArrow", "DownArrow", "LeftArrow", "DownArrow", "RightArrow", "RightArrow", "RightArrow");
		Assert.Equal("CubeBlue", GameObject.Find("cubeBlue").tag);
		Move("RightArrow");
		var cube = GameObject.Find("cubeBlue");
		Assert.Equal("CubeOrange", cube.tag);
		Assert.Equal("jellyOrange", cube.renderer.sharedMaterial.name);
		Assert.Equal(1, Count("fx_repaint(Clone)"));
		Assert.Equal(1, Count("sound_paint(Clone)"));
		// R followed by a 1 s wait undoes the repaint, so the cube's colour tag is restored to
		// blue.
		Move("R");
		Do("wait 1");
		Assert.Equal("CubeBlue", cube.tag);
	}

	[Fact]
	public void HazardsSpawnTheirActions()
	{
		Level();
		var spawns = new[] { new Vector3(-3, 0.5f, 6), new Vector3(3, 0.5f, 6) };
		var spawned = new System.Collections.Generic.HashSet<Object>();
		// Sixty waits of 0.1 s watch 6 s of play. Each twister found standing at one of the two
		// spawn points joins the set once, so 3 to 13 counts the spawns in that time.
		for (int i = 0; i < 60; i++)
		{
			Do("wait 0.1");
			spawned.UnionWith(Object.FindObjectsOfType(typeof(enemieBombTwister)).Where(b => spawns.Contains(((Component)b).transform.position)));
		}
		Assert.InRange(spawned.Count, 3, 13);

		Move("DownArrow", "DownArrow", "RightArrow", "RightArrow", "RightArrow");
		Assert.Equal(1, Count("bats(Clone)"));
		// Stepping off and back onto the trigger must not spawn a second set of bats.
		Move("LeftArrow", "RightArrow");
		Assert.Equal(1, Count("bats(Clone)"));
		Move("RightArrow", "RightArrow", "RightArrow");
		Assert.Equal(1, Count("fx_explosion(Clone)"));
		Move("UpArrow", "DownArrow");
		// The explosion effect is gone after 1.2 s. After waiting 5.2 s, stepping back on sets off
		// a new one.
		Do("wait 1.2");
		Assert.Equal(0, Count("fx_explosion(Clone)"));
		Move("UpArrow");
		Do("wait 5.2");
		Move("DownArrow");
		Assert.Equal(1, Count("fx_explosion(Clone)"));
		// Rolling up destroys the kill wall and its trigger, leaving one wall-explosion effect,
		// and the next roll up reaches the square where the wall stood.
		Move("UpArrow", "UpArrow", "UpArrow");
		Assert.Null(GameObject.Find("killWall"));
		Assert.Null(GameObject.Find("killWallsTrigger"));
		Assert.Equal(1, Count("fx_wallExplosion(Clone)"));
		Move("UpArrow");
		Assert.Equal(new Vector3(2.5f, 0.5f, 2.5f), At("cubePlayer"));
	}

	[Fact]
	public void EffectsRunAndTidyUpAfterThemselves()
	{
		Level();
		// Checks on the loaded scene: the level bounds are not drawn, the player and the blue cube
		// do not share one material, the camera starts 0.1 to 5 units away from (0, 9, -7), and
		// the music plays.
		Assert.Null(GameObject.Find("LevelBounds").GetComponent<MeshRenderer>());
		Assert.NotSame(GameObject.Find("cubePlayer").renderer.sharedMaterial, GameObject.Find("cubeBlue").renderer.sharedMaterial);
		Assert.InRange(Vector3.Distance(new Vector3(0, 9, -7), At("Main Camera")), 0.1f, 5f);
		Assert.True(GameObject.Find("_audioMusic").GetComponent<AudioSource>().isPlaying);

		Move("RightArrow");
		var ring = GameObject.Find("ringUnlocked").transform;
		var turned = ring.rotation;
		Do("wait 0.5");
		Assert.NotEqual(turned.y, ring.rotation.y);
		var trail = Object.FindObjectsOfType(typeof(JellyDecal)).Cast<JellyDecal>().First();
		// While the game is paused the trail's alpha must not change; once unpaused it fades, and
		// within 3 more seconds every decal is gone.
		state.b_gamePaused = true;
		float alpha = trail.renderer.material.color.a;
		Do("wait 0.5");
		Assert.Equal(alpha, trail.renderer.material.color.a);
		state.b_gamePaused = false;
		Do("wait 0.5");
		Assert.True(trail.renderer.material.color.a < alpha);
		Do("wait 3");
		Assert.Empty(Object.FindObjectsOfType(typeof(JellyDecal)));
		Assert.True(Vector3.Distance(new Vector3(0, 9, -7), At("Main Camera")) < 0.1f);
		// At least two plays show that the ambient sound was started again after its clip ended.
		Assert.True(GameObject.Find("_audioAmbient").GetComponent<AudioSource>().playCount >= 2);
	}

	[Fact]
	public void ParticleEffectsRestartAfterAFrameAndCanOnlyDeactivate()
	{
		Level();
		var prefab = Find<shopItemBomb>().go_fx_BombEffect;
		// OnlyDeactivate is set on the prefab before cloning, so the clone takes it over.
		prefab.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		var fx = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		// Emission is off in the clone's first frame and back on after one short wait.
		Assert.False(fx.particleSystem.enableEmission);
		Do("wait 0.05");
		Assert.True(fx.particleSystem.enableEmission);
		Do("wait 1.6");
		Assert.False(fx.activeSelf);
		// After 1.6 s the effect is inactive but not destroyed; the bool conversion of a
		// UnityEngine.Object tests that it still exists.
		Assert.True(fx);
	}
}
