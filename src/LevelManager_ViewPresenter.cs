using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the levels and shows the level-complete or level-failed panel when a level ends.
/// </summary>
public class LevelManager_ViewPresenter : MonoBehaviour
{
	public static LevelManager_ViewPresenter Instance;
	public List<Level> levels;
	public Level _active_Level;

	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;

	private void Awake()
	{
		Instance = this;
	}

	private void OnEnable()
	{
		_EventManager.LevelPassed += Level_Passed;
		_EventManager.LevelFailed += Level_Failed;
	}

	private void OnDisable()
	{
		_EventManager.LevelPassed -= Level_Passed;
		_EventManager.LevelFailed -= Level_Failed;
	}

	void Level_Passed()
	{
		_DataManager.Instance.LevelsUnlocked++;
		levelCompletePanel.SetActive(true);
	}

	void Level_Failed()
	{
		levelFailedPanel.SetActive(true);
	}
}
