/*
 * Runs the game scripts on the stub engine and checks them through the lines they log and the
 * state they leave. Each test begins with Engine.Clear, so behaviours, scheduled calls, time, the
 * main camera and PlayerPrefs start empty, and console output goes to a fresh writer. Animal and
 * Scene build objects in code, and Engine.Run then advances time in 0.02 s frames. Times add up
 * across Run calls within a test, so timing checks are cumulative engine seconds, and a time scale
 * of 0 freezes them.
 */
using System;
using System.IO;
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;
using _CustomUtilities;

// The engine stand-in has static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	const string Call = "Deer: AudioSource.PlayOneShot Call";
	readonly StringWriter log = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before each one. Clear comes first so
	/// that OnDisable output from the last scene goes to the old writer.
	/// </summary>
	public ScriptTests()
	{
		Engine.Clear();
		Console.SetOut(log);
	}

	int Count(string line) => log.ToString().Split('\n').Count(l => l == line);

	static GameObject Obj(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		return go;
	}

	/// <summary>
	/// The object is active at the root, so Awake and OnEnable run inside AddComponent before the
	/// fields below are set; Start waits for the first Run frame.
	/// </summary>
	static AnimalAI Animal(string name = "Deer", AnimalMode mode = AnimalMode.Level_Based)
	{
		var go = Obj(name);
		Obj("Body", go.transform).AddComponent<Collider>();
		var animal = go.AddComponent<AnimalAI>();
		animal.animalMode = mode;
		(animal.animationIdle, animal.animationWalk, animal.animationRun, animal.animationDeath) = ("Idle", "Walk", "Run", "Death");
		animal._animalSoundClip = new AudioClip { name = "Call", length = 1 };
		animal.deathClip = new AudioClip { name = "Dying" };
		animal.healthbar = Obj("Health bar", go.transform).transform;
		go.GetComponent<splineMove>().speed = 2;
		return animal;
	}

	// A spawn and an inactive level with two checkpoints per level; the level starts 1.25 s in.
	static LevelManager_ViewPresenter Scene(int levelCount, int levelsUnlocked)
	{
		PlayerPrefs.SetInt(Constants.lastLevelUnlock, levelsUnlocked);
		Obj("Data").AddComponent<_DataManager>();
		var controller = Obj("Controller").AddComponent<ControllerManager>();
		controller.mainFpsPlayer = Obj("Main player");
		(controller.fpsPlayer = Obj("FPS player")).AddComponent<FPSPlayer>();
		controller.playerPositions = new Transform[levelCount];
		var manager = Obj("Level manager").AddComponent<LevelManager_ViewPresenter>();
		(manager.levelCompletePanel = Obj("Level complete")).SetActive(false);
		(manager.levelFailedPanel = Obj("Level failed")).SetActive(false);
		for (int i = 0; i < levelCount; i++)
		{
			var spawn = controller.playerPositions[i] = Obj("Spawn").transform;
			(spawn.position, spawn.rotation) = (new Vector3(i, 0, 5), new Quaternion(0, 0.6f, 0, 0.8f));
			var level = Obj("Level");
			level.SetActive(false);
			manager.levels.Add(level.AddComponent<Level>());
			manager.levels[i].animalsToKill = 1;
			var checkpoints = Obj("Checkpoints", level.transform);
			for (int j = 0; j < 2; j++)
			{
				var checkpoint = Obj("Checkpoint", checkpoints.transform);
				Obj("Waypoint", checkpoint.transform);
				checkpoint.AddComponent<Checkpoint>();
			}
			checkpoints.AddComponent<CheckpointManager_ViewPresenter>();
		}
		return manager;
	}

	[Fact]
	public void Animal_start_walks_at_once_calls_on_its_timing_and_has_full_health()
	{
		var animal = Animal();
		animal.MAX_HEALTH = 50;
		// Runs add up: the checks fall at about 1.9, 4.0, 7.9 and 15.1 s of engine time. So the
		// first call lands between 1.9 and 4.0 s, and the second after 7.9 s.
		Engine.Run(1.9f);
		Assert.Equal((1, 0), (Count("Deer: Animation.Play Walk"), Count(Call)));
		Engine.Run(2.1f);
		Assert.Equal(1, Count(Call));
		Engine.Run(3.9f);
		Assert.Equal(1, Count(Call));
		Engine.Run(7.2f);
		Assert.True(Count(Call) >= 2);
		animal.Apply_Damage(10);
		// MAX_HEALTH was set after Awake, yet 10 damage is expected to leave 0.8, which is 40 of
		// 50.
		Assert.Equal(0.8f, animal.healthbar.localScale.x, 4);
	}

	[Fact]
	public void Level_animal_hit_runs_then_dies_once_and_completes_the_checkpoint()
	{
		var manager = Scene(2, 0);
		var animal = Animal();
		Engine.Run(2);
		animal.Apply_Damage(40);
		Assert.Equal(0.6f, animal.healthbar.localScale.x, 4);
		Assert.Equal(animal.runSpeedAmount, animal.GetComponent<splineMove>().speed);
		// The second head shot hits a dead animal and must add no sound, death, kill or tally.
		animal.Apply_Damage(60, ShotType.HeadShot);
		animal.Apply_Damage(60, ShotType.HeadShot);
		Assert.Equal((1, 1), (Count("Deer: AudioSource.PlayOneShot Dying"), Count("Deer: Animation.CrossFade Death")));
		Assert.False(animal.GetComponentsInChildren<Collider>()[0].enabled);
		Assert.Equal(1, ControllerManager.instance.fpsPlayer.GetComponent<FPSPlayer>().headShots);
		Assert.Equal(1, manager._active_Level.animalsKilled);
		// With animalsToKill 1, one kill completes checkpoint 0, and the next checkpoint, ID 1,
		// becomes active.
		Assert.Equal(1, CheckpointManager_ViewPresenter.Instance._current_active_checkpoint.ID);
		Engine.Run(1);
		// The time scale has been 0 since the level start, as the checkpoint test shows; it is
		// reset so the 15 s run really advances time.
		Time.timeScale = 1;
		var position = animal.transform.position;
		Engine.Run(15);
		Assert.Equal((position, 0), (animal.transform.position, Count(Call)));
	}

	[Fact]
	public void Jungle_animal_hit_dies_stops_and_fails_the_level()
	{
		var manager = Scene(2, 0);
		var animal = Animal("Boar", AnimalMode.Jungle);
		Engine.Run(1);
		// A single 10-damage hit is enough to kill a jungle animal and raise LevelFailed.
		animal.Apply_Damage(10);
		Assert.Equal(1, Count("Boar: Animation.CrossFade Death"));
		Assert.True(manager.levelFailedPanel.activeSelf);
		var position = animal.transform.position;
		// 0.2 s is ten frames, which would be 0.4 units at speed 2 had the spline kept moving.
		Engine.Run(0.2f);
		Assert.Equal(position, animal.transform.position);
	}

	[Fact]
	public void Idle_animal_pauses_then_walks_on_at_its_start_speed()
	{
		var animal = Animal();
		Engine.Run(1);
		animal.Shot_Fired();
		// Idle comes right after Shot_Fired, so the pause must override the run. There is no Scene
		// here, so the time scale stays 1.
		animal.Play_Idle_Animation();
		Assert.Equal(1, Count("Deer: Animation.CrossFade Idle"));
		var position = animal.transform.position;
		Engine.Run(3.9f);
		Assert.Equal(position, animal.transform.position);
		Engine.Run(2.2f);
		// At 7.1 s in total the walk resumes at 2, the start speed, not the run speed.
		Assert.Equal((1, 2f), (Count("Deer: Animation.CrossFade Walk"), animal.GetComponent<splineMove>().speed));
		Assert.NotEqual(position, animal.transform.position);
	}

	[Fact]
	public void Shot_fired_makes_a_live_animal_run_and_not_a_dead_one()
	{
		var live = Animal();
		var dead = Animal("Boar", AnimalMode.Jungle);
		Engine.Run(0.1f);
		dead.Apply_Damage(10);
		live.Shot_Fired();
		dead.Shot_Fired();
		Assert.Equal((1, live.runSpeedAmount), (Count("Deer: Animation.CrossFade Run"), live.GetComponent<splineMove>().speed));
		Assert.Equal(2, dead.GetComponent<splineMove>().speed);
	}

	[Fact]
	public void Checkpoints_advance_on_kills_until_the_level_passes_counting_lung_shots_and_not_body_shots()
	{
		var manager = Scene(2, 0);
		var animals = new[] { Animal(), Animal() };
		Engine.Run(1.5f);
		var checkpoints = manager.levels[0].GetComponentsInChildren<Checkpoint>();
		Assert.Equal(new[] { 0, 1 }, checkpoints.Select(c => c.ID));
		Assert.Equal(new[] { true, false }, checkpoints.Select(c => c.isActivated));
		Assert.Equal(1, Time.timeScale);
		Engine.Run(0.3f);
		// Between 1.5 and 1.8 s the time scale drops to 0. Apply_Damage below is a direct call, so
		// it still works, while Run adds no time.
		Assert.Equal(0, Time.timeScale);
		animals[0].Apply_Damage(100, ShotType.LungShot);
		Assert.Equal(new[] { false, true }, checkpoints.Select(c => c.isActivated));
		Engine.Run(0.1f);
		// The default shot type is a body shot: it kills and passes the level but adds to neither
		// tally.
		animals[1].Apply_Damage(100);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.lastLevelUnlock));
		Assert.True(manager.levelCompletePanel.activeSelf);
		var player = ControllerManager.instance.fpsPlayer.GetComponent<FPSPlayer>();
		Assert.Equal((0, 1), (player.headShots, player.lungShots));
	}

	[Fact]
	public void Level_start_puts_both_players_at_the_selected_spawn_and_activates_that_level()
	{
		// One unlocked level selects levels[1] and its spawn at (1, 0, 5).
		var manager = Scene(3, 1);
		Engine.Run(1.2f);
		// Clear set the timeout to 0, so NeverSleep here was set by the scene's scripts within 1.2
		// s.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.False(manager.levels[1].gameObject.activeSelf);
		Engine.Run(0.1f);
		var spawn = ControllerManager.instance.playerPositions[1];
		foreach (var player in new[] { ControllerManager.instance.mainFpsPlayer, ControllerManager.instance.fpsPlayer })
		{
			Assert.Equal((spawn.position, spawn.rotation), (player.transform.position, player.transform.rotation));
		}
		Assert.Same(manager.levels[1], manager._active_Level);
		Assert.True(manager.levels[1].gameObject.activeSelf);
	}

	[Fact]
	public void Level_start_at_the_last_spawn_picks_it_and_past_it_an_earlier_one()
	{
		var manager = Scene(3, 2);
		Engine.Run(1.3f);
		Assert.Same(manager.levels[2], manager._active_Level);
		Engine.Clear();
		manager = Scene(3, 3);
		Engine.Run(1.3f);
		int index = manager.levels.IndexOf(manager._active_Level);
		// An unlock count past the last spawn gives an earlier index, 0 or 1, whose spawn the
		// player is moved to.
		Assert.InRange(index, 0, 1);
		Assert.Equal(ControllerManager.instance.playerPositions[index].position, ControllerManager.instance.fpsPlayer.transform.position);
	}

	[Fact]
	public void Animation_names_of_null_play_nothing()
	{
		var animal = Animal();
		animal.animationWalk = animal.animationRun = animal.animationIdle = "null";
		Engine.Run(0.1f);
		animal.Apply_Damage(10);
		animal.Play_Idle_Animation();
		Assert.DoesNotContain("Animation.", log.ToString());
		// Speed also stays 2 after the hit, so with no run animation the run speed is not applied
		// either.
		Assert.Equal(2, animal.GetComponent<splineMove>().speed);
	}

	[Theory]
	[InlineData(Enum_Environment_Selected.Winter, "Snow")]
	[InlineData(Enum_Environment_Selected.Summer, "Grass")]
	public void Terrain_is_painted_for_the_season(Enum_Environment_Selected season, string texture)
	{
		Obj("Data").AddComponent<_DataManager>().Environment_Selected = (int)season;
		var assigner = Obj("Terrain assigner").AddComponent<TerrainTextureAssigner>();
		(assigner.snowtextures, assigner.grassTextures) = (new[] { new Texture2D { name = "Snow" } }, new[] { new Texture2D { name = "Grass" } });
		assigner.terraindata = new TerrainData();
		(assigner.terrainPosition = Obj("Terrain position").transform).position = new Vector3(10, 0, 20);
		// 0.05 s is three frames, at 0, 0.02 and 0.04, which is enough for Start.
		Engine.Run(0.05f);
		var layer = Assert.Single(assigner.terraindata.splatPrototypes);
		// Expects one splat layer from the season's single texture, tile size 1 by 1, with the
		// terrain placed at terrainPosition.
		Assert.Equal((texture, new Vector2(1, 1), new Vector3(10, 0, 20)), (layer.texture.name, layer.tileSize, assigner.terrain.transform.position));
	}

	[Fact]
	public void Billboards_face_the_way_their_camera_or_else_the_main_camera_faces()
	{
		var main = Obj("Main camera").AddComponent<Camera>();
		// (0, 0.7071, 0, 0.7071) is 90 degrees about y, turning forward (0, 0, 1) into (1, 0, 0).
		main.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
		var other = Obj("Other camera").AddComponent<Camera>();
		other.transform.rotation = new Quaternion(0.5f, 0, 0, 0.8660254f);
		var withCamera = Obj("Bar").AddComponent<CameraFacingBillboard>();
		// The second billboard has no camera and falls back to Camera.main, the first camera made.
		withCamera.active_camera = other;
		var withoutCamera = Obj("Bar").AddComponent<CameraFacingBillboard>();
		Engine.Run(0.05f);
		foreach (var (billboard, camera) in new[] { (withCamera, other), (withoutCamera, main) })
		{
			var facing = billboard.transform.rotation * Vector3.forward + camera.transform.rotation * Vector3.forward * -1;
			Assert.True(Math.Abs(facing.x) + Math.Abs(facing.y) + Math.Abs(facing.z) < 1e-4);
		}
	}

	[Fact]
	public void Gizmo_is_a_red_sphere_for_COM_and_a_yellow_wire_cube_otherwise()
	{
		// The shape is chosen by object name: COM gets the sphere, and any other name gets the
		// cube sized by its localScale.
		Obj("COM").AddComponent<Gizmo>();
		Obj("Wheel").AddComponent<Gizmo>();
		Engine.DrawGizmos();
		Assert.Equal(1, Count($"Gizmo sphere at {new Vector3()}, radius 0.01, {Color.red}"));
		Assert.Equal(1, Count($"Gizmo wire cube at {new Vector3()}, size {new Vector3(1, 1, 1)}, {Color.yellow}"));
	}

	[Fact]
	public void Menu_animal_calls_on_its_timing_and_not_without_a_clip()
	{
		const string MenuCall = "Menu deer: AudioSource.PlayOneShot Call";
		Obj("Menu deer").AddComponent<MenuAnimalAudioClip>().audioClipToPlay = new AudioClip { name = "Call", length = 1 };
		Obj("Silent deer").AddComponent<MenuAnimalAudioClip>();
		// Checks fall at 0.9, 3.9 and 7.1 s cumulative: no call before 0.9 s, one by 3.9 s,
		// another by 7.1 s.
		Engine.Run(0.9f);
		Assert.Equal(0, Count(MenuCall));
		Engine.Run(3);
		Assert.Equal(1, Count(MenuCall));
		Engine.Run(3.2f);
		Assert.True(Count(MenuCall) >= 2);
		Assert.DoesNotContain("Silent deer", log.ToString());
	}

	[Fact]
	public void Animation_events_play_their_clips_once()
	{
		var events = Obj("Gun").AddComponent<PlayAudioInAnimationEvent>();
		events._soundClipTopPlay = new AudioClip { name = "Shot" };
		events.lastEffect = new AudioClip { name = "Shell" };
		Engine.Run(0.05f);
		events.Play_AudioClip();
		events.Play_LastEffect();
		// The whole log must be these two lines; the empty last piece is what follows the final
		// newline.
		Assert.Equal(new[] { "Gun: AudioSource.PlayOneShot Shot", "Gun: AudioSource.PlayOneShot Shell", "" }, log.ToString().Split('\n'));
	}

	[Fact]
	public void Entering_an_animation_state_plays_its_clip_once_on_the_animators_source()
	{
		var go = Obj("Deer");
		go.AddComponent<AudioSource>();
		var state = new PlayAudio_AnimationState { audioClipToPlay = new AudioClip { name = "Snort" } };
		// A state behaviour is not a component, so the test calls OnStateEnter directly; the clip
		// plays on the AudioSource beside the Animator.
		state.OnStateEnter(go.AddComponent<Animator>(), new AnimatorStateInfo(), 0);
		Assert.Equal(1, Count("Deer: AudioSource.PlayOneShot Snort"));
	}
}
