// The start: loads one hunting level on the engine stand-in, as the Unity host would load its scene
// (built in code, blank clips and textures), then plays it through the scripts' public calls.
using SWS;
using UnityEngine;
using _CustomUtilities;

// Makes an active object, parented only when a parent is given.
GameObject Obj(string name, Transform parent = null)
{
	var go = new GameObject(name);
	go.transform.SetParent(parent);
	return go;
}

// Added first because, on an active object, the stub engine runs Awake inside AddComponent, so
// _DataManager.Instance exists before any later script wakes.
Obj("Data").AddComponent<_DataManager>().Environment_Selected = (int)Enum_Environment_Selected.Winter;
var terrain = Obj("Terrain assigner").AddComponent<TerrainTextureAssigner>();
terrain.snowtextures = new[] { new Texture2D { name = "Snow" }, new Texture2D { name = "Ice" } };
terrain.grassTextures = new[] { new Texture2D { name = "Grass" }, new Texture2D { name = "Mud" } };
terrain.terraindata = new TerrainData();
terrain.terrainPosition = Obj("Terrain position").transform;

var controller = Obj("Controller").AddComponent<ControllerManager>();
controller.mainFpsPlayer = Obj("Main player");
(controller.fpsPlayer = Obj("FPS player")).AddComponent<FPSPlayer>();
controller.playerPositions = new[] { Obj("Spawn 1").transform, Obj("Spawn 2").transform };
controller.playerPositions[0].position = new Vector3(10, 0, 20);
controller.playerPositions[1].position = new Vector3(-30, 0, 5);

var manager = Obj("Level manager").AddComponent<LevelManager_ViewPresenter>();
(manager.levelCompletePanel = Obj("Level complete panel")).SetActive(false);
(manager.levelFailedPanel = Obj("Level failed panel")).SetActive(false);
foreach (var name in new[] { "Level 1", "Level 2" })
{
	var level = Obj(name);
	// Deactivated before Level is added. Level and everything later parented under it, checkpoints
	// and deer included, then wake only when the level is activated, after all their fields are
	// set.
	level.SetActive(false);
	manager.levels.Add(level.AddComponent<Level>());
}
var played = manager.levels[0];
played.animalsToKill = 1;
var checkpoints = Obj("Checkpoints", played.transform);
foreach (var name in new[] { "Checkpoint 1", "Checkpoint 2" })
{
	var checkpoint = Obj(name, checkpoints.transform);
	Obj("Waypoint", checkpoint.transform);
	checkpoint.AddComponent<Checkpoint>();
}
checkpoints.AddComponent<CheckpointManager_ViewPresenter>();
var deer = new AnimalAI[2];
for (int i = 0; i < deer.Length; i++)
{
	var go = Obj("Deer " + (i + 1), played.transform);
	Obj("Body", go.transform).AddComponent<Collider>();
	deer[i] = go.AddComponent<AnimalAI>();
	(deer[i].animationIdle, deer[i].animationWalk, deer[i].animationRun, deer[i].animationDeath) = ("Idle", "Walk", "Run", "Death");
	deer[i]._animalSoundClip = new AudioClip { name = "Deer call", length = 2 };
	deer[i].deathClip = new AudioClip { name = "Deer death", length = 1 };
	deer[i].healthbar = Obj("Health bar", go.transform).transform;
	go.GetComponent<splineMove>().speed = 1.5f;
}
Obj("Main camera").AddComponent<Camera>();
deer[0].healthbar.gameObject.AddComponent<CameraFacingBillboard>();

// No unlock count is saved, so it reads 0 and levels[0] is the level started, as the tests show
// for a count of 0.
Engine.Run(2);
Debug.Log("Player stands at " + controller.mainFpsPlayer.transform.position);
// The time scale is 0 here, as the tests find after a level start. At 0 the stub engine's frames
// add no time, so nothing moves or comes due until it is reset.
Time.timeScale = 1;
foreach (var animal in deer)
{
	animal.Shot_Fired();
}
// 40 then 60 is the same pair of hits that kills in the tests. The head shot's kill meets
// animalsToKill of 1, so Level completes the active checkpoint.
deer[0].Apply_Damage(40);
deer[0].Apply_Damage(60, ShotType.HeadShot);
Engine.Run(1);
Time.timeScale = 1;
deer[1].Play_Idle_Animation();
// Seven seconds cover the idle pause, which the tests find ends between 3.9 and 6.1 s, so deer[1]
// walks again at 1.5.
Engine.Run(7);
deer[1].Apply_Damage(100, ShotType.LungShot);

var player = controller.fpsPlayer.GetComponent<FPSPlayer>();
Debug.Log($"Levels unlocked: {_DataManager.Instance.LevelsUnlocked}; head shots: {player.headShots}; lung shots: {player.lungShots}");
// Both panels began inactive, so activeSelf tells whether the level ended and how.
Debug.Log(manager.levelCompletePanel.activeSelf ? "Level complete panel shows" : manager.levelFailedPanel.activeSelf ? "Level failed panel shows" : "No panel shows");
