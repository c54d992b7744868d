using UnityEngine;

/// <summary>
/// Shared settings; the unlocked level count is saved with PlayerPrefs.
/// </summary>
public class _DataManager : MonoBehaviour
{
	public static _DataManager Instance;

	public int Environment_Selected;

	public int LevelsUnlocked
	{
		get { return PlayerPrefs.GetInt(Constants.lastLevelUnlock); }
		set { PlayerPrefs.SetInt(Constants.lastLevelUnlock, value); }
	}

	private void Awake()
	{
		Instance = this;
	}
}
