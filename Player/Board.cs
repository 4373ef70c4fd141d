/*
 * Builds the one level scene through Level, using the Obj, Add and Prefab helpers from the other
 * part of Scenes. Level first fills a game-state object with rules, HUD and shop scripts. It then
 * adds audio sources, a camera rig and the four bound walls, and places the cubes, checkpoint,
 * bombable blocks, pickup, painting station and hazard triggers at cell centres given by Cell. The
 * small helpers here each attach a fixed set of components and return the object, so calls can be
 * nested. Effects, dropped items and sound objects are inactive prefabs, kept as templates for
 * cloning rather than live objects.
 */
using UnityEngine;

/// <summary>
/// The level board, the same small map for every level name. Cells are one unit, centred on half
/// units; cubes stand at y 0.5. Seen from the camera (x right, z up):
///
///   z  2.5   .  .  X  .  .  X  W     P player cube      B blue cube     C its checkpoint
///      1.5   .  .  .  .  +  .  K     X bombable blocks (the right one may be empty)
///      0.5   P  B  .  C  .  .  .     + revert pickup    O orange painting station
///     -0.5   .  .  .  .  .  O  .     W wall that K's trigger blows away
///     -1.5   .  .  .  V  .  .  E     V bats trigger     E explosion trigger
///          -3.5       -0.5       2.5 (x)
///
/// Two pushes to the right put B on C. LevelBounds walls close the map on all four sides.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Cubes, the checkpoint and bombable blocks all get this layer, so changing it here moves all
	/// of them together.
	/// </summary>
	const int CubeLayer = 11;

	/// <summary>
	/// Every board position goes through here: x and z are cell centres and y is fixed at 0.5, e.g.
	/// Cell(-3.5f, 0.5f) gives (-3.5, 0.5, 0.5), the player's start.
	/// </summary>
	static Vector3 Cell(float x, float z) => new Vector3(x, 0.5f, z);

	/// <summary>
	/// Makes a cube-shaped collider with edge size; triggers pass 0.6 so they cover only the middle
	/// of a one-unit cell. The collider is returned so a caller can replace the size, as the bound
	/// walls do.
	/// </summary>
	static BoxCollider Box(GameObject go, bool trigger = false, float size = 1f)
	{
		var box = Add<BoxCollider>(go);
		box.isTrigger = trigger;
		box.size = Vector3.one * size;
		return box;
	}

	/// <summary>
	/// Each call creates a new Material from the name, so no two objects share one; the object
	/// itself is returned for chaining.
	/// </summary>
	static GameObject Mesh(GameObject go, string material)
	{
		Add<MeshFilter>(go);
		Add<MeshRenderer>(go).material = new Material(material);
		return go;
	}

	/// <summary>A particle effect that restarts after a frame and removes itself when done.</summary>
	static GameObject Effect(string name)
	{
		var fx = Prefab(name);
		Add<ParticleSystem>(fx);
		Add<CFX_AutoDestructShuriken>(fx);
		Add<CFX_ShurikenThreadFix>(fx);
		return fx;
	}

	/// <summary>A dropped item: it rises, shows its label, faces the camera and vanishes.</summary>
	static GameObject Item(string name, string text, bool coins = false)
	{
		var item = Prefab(name);
		Add<itemRiseToHeight>(item);
		var label = Add<bombableDropItemText>(item);
		label.guiSkin = Skin();
		label.s_text = text;
		label.b_coins = coins;
		Add<destroyAfterSeconds>(item).f_seconds = 1.5f;
		Add<_lookAtCamera>(item);
		return item;
	}

	static GameObject Trigger(string name, float x, float z)
	{
		// Trigger cells start untagged on the default layer; callers set a tag or layer afterwards
		// where one is needed, as the checkpoint does.
		var go = Obj(name, "Untagged", null, Cell(x, z));
		Box(go, true, 0.6f);
		return go;
	}

	static void Cube(GameObject cube, _cubeBehavior.listCubeType type)
	{
		cube.layer = CubeLayer;
		// The material depends on the tag, so the object must already carry it; both callers set
		// it through Obj before calling Cube. A Player tag gives jellyPlayer, any other tag
		// jellyBlue.
		Mesh(cube, cube.tag == "Player" ? "jellyPlayer" : "jellyBlue");
		Box(cube);
		Add<RubberEffect>(cube);
		Add<_duplicateMaterial>(cube);
		var behaviour = Add<_cubeBehavior>(cube);
		behaviour.cubeType = type;
		// Pivot and shadow are separate root objects at the origin, not children of the cube,
		// named after it, e.g. cubePlayerPivot.
		behaviour.tr_pivot = Obj(cube.name + "Pivot").transform;
		behaviour.tr_shadow = Obj(cube.name + "Shadow").transform;
		// The trail is an inactive prefab with its own material, handed to the cube script as a
		// template.
		var trail = Mesh(Prefab("trail"), "trail");
		Add<JellyDecal>(trail);
		behaviour.tr_trails = trail.transform;
	}

	/// <summary>
	/// The level name matters in only two places: an S3 prefix changes the blue cube's type and
	/// S1L1 adds the tutorial; every other level gets exactly the same objects.
	/// </summary>
	static void Level(string name)
	{
		var state = Obj("_gameState", "GameState");
		var rules = Add<_gameState>(state);
		// Two is the least the map needs: B starts at x -2.5 and C sits at x -0.5, two one-unit
		// pushes apart.
		rules.i_lvlIdealPushes = 2;
		rules.i_lvlReverts = 3;
		rules.go_soundRevert = SoundPrefab("sound_revert");
		Add<_inputCentral>(state);
		Add<guiIngameHUD>(state).guiSkin = Skin();
		Add<guiIngamePause>(state).guiSkin = Skin();
		var loser = Add<guiLooserRequester>(state);
		loser.guiSkin = Skin();
		loser.tex_textDialog = Tex("el_looser_text");
		loser.tex_butReplay = Tex("but_looser_replay");
		loser.tex_butHome = Tex("but_looser_home");
		loser.go_looserSound = SoundPrefab("sound_looser", 1f);
		var bomb = Add<shopItemBomb>(state);
		bomb.guiSkin = Skin();
		bomb.tex_bombSymbol = Tex("el_item_bomb");
		bomb.tex_bombSymbolUsing = Tex("el_item_bomb_using");
		bomb.go_fx_BombEffect = Effect("fx_bomb");
		bomb.mat_highlight = new Material("highlight");
		bomb.go_bombSound = SoundPrefab("sound_bomb");
		// The teleport item uses the same field names as the bomb item for its symbol textures,
		// filled here with portal images.
		var teleport = Add<shopItemTeleport>(state);
		teleport.guiSkin = Skin();
		teleport.tex_bombSymbol = Tex("el_item_portal");
		teleport.tex_bombSymbolUsing = Tex("el_item_portal_using");
		teleport.mat_highlight = new Material("highlight");
		teleport.go_teleportFX = Effect("fx_teleport");
		// This target effect is a plain Prefab, not Effect, so it gets a looping particle system
		// and a rotator but none of the self-removal components.
		teleport.go_teleportTargetFX = Prefab("fx_teleportTarget");
		Add<ParticleSystem>(teleport.go_teleportTargetFX).loop = true;
		Add<CFX2_AutoRotate>(teleport.go_teleportTargetFX);
		teleport.go_teleportSoundInit = SoundPrefab("sound_teleportInit");
		teleport.go_teleportSoundEnd = SoundPrefab("sound_teleportEnd");
		Add<guiTextLocalisazion>(state);
		Add<apsalarLogicIngame>(state);
		Add<guiIngameManager>(state);

		AudioMaster();
		// Each of these sources gets a 0.5 second clip named after its object and doesn't play on
		// awake; the music below plays on awake with a 60 second clip.
		foreach (var sound in new[] { "_audioCube", "_audioWall", "_audioCheckpointSuccess", "_audioCheckpointFail", "_audioGameEnd" })
			Source(Obj(sound), sound, 0.5f, false, _audioSourceVolume.whoAmI.sfx);
		Source(Obj("_audioMusic"), "music_level", 60f, true, _audioSourceVolume.whoAmI.music);
		var ambient = Obj("_audioAmbient");
		Source(ambient, "ambient", 2f, false, _audioSourceVolume.whoAmI.sfx);
		Add<_playSoundRandomTime>(ambient);
		Add<_audioEnableLoopsIngame>(Obj("audioLoops"));
		ButtonSounds();

		var rig = Obj("camRig");
		Add<_camTwister>(rig);
		// The camera is a child of the rig, so turning the rig swings it around; it sits 9 up and
		// 7 back, tilted 50 degrees down. The MainCamera tag is what Camera.main finds.
		var cam = Obj("Main Camera", "MainCamera", rig.transform, new Vector3(0, 9, -7));
		cam.transform.localRotation = Quaternion.Euler(50, 0, 0);
		Add<Camera>(cam);
		Add<CameraController>(cam);

		Add<_gizmoWireframe>(Obj("board"));
		// Each tuple is centre x, centre z, width, depth. The cells span x -4 to 3 and z -2 to 3;
		// the top and bottom walls, 9 wide at x -0.5, cover x -5 to 4, and the side walls at x
		// -4.5 and 3.5, 5 deep, cover z -2 to 3, so the corners are closed too.
		foreach (var (x, z, sx, sz) in new[] { (-0.5f, 3.5f, 9f, 1f), (-0.5f, -2.5f, 9f, 1f), (-4.5f, 0.5f, 1f, 5f), (3.5f, 0.5f, 1f, 5f) })
		{
			var wall = Mesh(Obj("LevelBounds", "Untagged", null, Cell(x, z)), "wall");
			// Box returns the collider, whose unit size is then replaced by the wall's extent,
			// with height 1.
			Box(wall).size = new Vector3(sx, 1, sz);
			Add<DisableMeshRendererOnStart>(wall);
			Add<_gizmoDrawBoxCollider>(wall);
		}

		Cube(Obj("cubePlayer", "Player", null, Cell(-3.5f, 0.5f)), _cubeBehavior.listCubeType.playerCube);
		Add<cubeJumpingTwist>(GameObject.Find("cubePlayer"));
		var blue = Obj("cubeBlue", "CubeBlue", null, Cell(-2.5f, 0.5f));
		// Only S3 levels, S3L1 to S3L18 by the name check in Build, get the endless pushable type.
		Cube(blue, name.StartsWith("S3") ? _cubeBehavior.listCubeType.pushableCubeEndless : _cubeBehavior.listCubeType.pushableCube);
		Add<_cubeTrapDetection>(blue);

		var checkpoint = Trigger("checkpointBlue", -0.5f, 0.5f);
		// The checkpoint shares the cube layer; s_matchTag below is the same string as the blue
		// cube's tag set above.
		checkpoint.tag = "Checkpoint";
		checkpoint.layer = CubeLayer;
		var goal = Add<_checkPoint>(checkpoint);
		goal.s_matchTag = "CubeBlue";
		// The ray and the three rings are children at the checkpoint's origin; only the unlocked
		// ring gets a spin, about y. The firework sits 2 units above, at world y 2.5.
		goal.tr_checkpointRay = Obj("checkpointRay", "Untagged", checkpoint.transform).transform;
		goal.tr_checkpointUnlocked = Obj("ringUnlocked", "Untagged", checkpoint.transform).transform;
		goal.tr_checkpointLocked_1 = Obj("ringLockedInner", "Untagged", checkpoint.transform).transform;
		goal.tr_checkpointLocked_2 = Obj("ringLockedOuter", "Untagged", checkpoint.transform).transform;
		Add<_smoothRotation>(goal.tr_checkpointUnlocked.gameObject).rotation = _smoothRotation.rotationSence.yAxis;
		goal.go_firework = Obj("firework", "Untagged", checkpoint.transform, new Vector3(0, 2, 0));
		Add<ParticleEmitter>(goal.go_firework);
		goal.go_checkpointMatch = Effect("fx_checkpointMatch");

		Bombable("bombable", -1.5f, 2.5f);
		// Only the right block gets the random-item script.
		Add<bombableHasItemRandom>(Bombable("bombableRandom", 1.5f, 2.5f));

		var pickup = Trigger("collectable", 0.5f, 1.5f);
		var collectable = Add<_collectableTrigger>(pickup);
		collectable.go_boxDestruction = Effect("fx_boxDestruction");
		collectable.go_collectableEffect = Effect("fx_collectable");

		var paint = Add<cubePaintingStation>(Trigger("paintingStationOrange", 1.5f, -0.5f));
		paint.paintColor = cubePaintingStation.paintColors.paintOrange;
		paint.mat_newColor = new Material("jellyOrange");
		paint.go_repaintParticleEffect = Effect("fx_repaint");
		paint.go_paintStationSound = SoundPrefab("sound_paint");

		// The hazard handler sits at z 6, beyond the top wall; its two spawn points at local x -3
		// and 3 end up at world (-3, 0.5, 6) and (3, 0.5, 6).
		var hazards = Obj("enemieHandlerRnd", "Untagged", null, new Vector3(0, 0, 6));
		var action = Prefab("enemieBomb");
		Add<enemieBombTwister>(action);
		Add<destroyAfterSeconds>(action).f_seconds = 1f;
		Add<enemieHandlerRnd>(hazards).go_actions = new[] { action };
		foreach (var x in new[] { -3f, 3f })
			Add<enemieActionRndGizmo>(Obj("spawnPoint", "Untagged", hazards.transform, new Vector3(x, 0.5f, 0)));

		var explosion = Trigger("explosionTrigger", 2.5f, -1.5f);
		Add<enemieActionTriggerExplosion>(explosion).go_action = Effect("fx_explosion");
		Add<enemieActionTriggerGizmo>(explosion);

		// The kill wall is a solid, untagged box on the W cell; its trigger is the cell just
		// below, at z 1.5, and the array names only this wall.
		var killWall = Mesh(Obj("killWall", "Untagged", null, Cell(2.5f, 2.5f)), "wall");
		Box(killWall);
		var kill = Add<enemieActionTriggerKillWalls>(Trigger("killWallsTrigger", 2.5f, 1.5f));
		kill.go_wallsToKill = new[] { killWall };
		kill.go_effectToUse = Effect("fx_wallExplosion");
		kill.go_bombSound = SoundPrefab("sound_wallBomb");

		var bats = Trigger("batsTrigger", -0.5f, -1.5f);
		var candy = Add<eyeCandyTrigger_bats>(bats);
		var flock = Prefab("bats");
		Add<destroyAfterSeconds>(flock).f_seconds = 2f;
		candy.go_bats = flock;
		// The spawn point is 2.5 above the trigger, which itself stands at y 0.5, so it lies at
		// world (-0.5, 3, -1.5).
		candy.tr_spawnPosition = Obj("batsSpawn", "Untagged", bats.transform, new Vector3(0, 2.5f, 0)).transform;

		if (name == "S1L1")
		{
			var tutorial = Add<ShowTutorial>(Obj("tutorial"));
			tutorial.guiSkin = Skin();
			tutorial.tex_comicStrip = new[] { Tex("tutorial_page1"), Tex("tutorial_page2"), Tex("tutorial_page3") };
			tutorial.tex_arrowForward = Tex("tutorial_arrowForward");
			tutorial.tex_arrowSkip = Tex("tutorial_arrowSkip");
			tutorial.tex_bgBlack = Tex("tutorial_bgBlack");
		}
	}

	/// <summary>
	/// Builds one bombable block: tagged Bombable, on the cube layer, with a solid box and a hit
	/// sound that doesn't play on awake. Each call makes its own five item prefabs, so the two
	/// blocks in a level give ten.
	/// </summary>
	static GameObject Bombable(string name, float x, float z)
	{
		var block = Mesh(Obj(name, "Bombable", null, Cell(x, z)), "bombable");
		block.layer = CubeLayer;
		Box(block);
		Add<AudioSource>(block).clip = Clip("bombableHit");
		block.GetComponent<AudioSource>().playOnAwake = false;
		Add<cubeJump>(block);
		var drop = Add<bombableDropItem>(block);
		// The highlight is a child at the block's centre.
		drop.go_effectHighlight = Obj("highlight", "Untagged", block.transform);
		// Coins get an empty label with the coin flag set; the other items show their amount, +1,
		// or +30 for time.
		drop.go_effectCoin = Item("itemCoin", "", true);
		drop.go_effectRevert = Item("itemRevert", "+1");
		drop.go_effectTime = Item("itemTime", "+30");
		drop.go_effectBomb = Item("itemBomb", "+1");
		drop.go_effectPortal = Item("itemPortal", "+1");
		return block;
	}
}
