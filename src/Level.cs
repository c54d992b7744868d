using UnityEngine;

/// <summary>
/// Counts the kills of a level; reaching the target completes the active checkpoint.
/// </summary>
public class Level : MonoBehaviour
{
	public int animalsKilled;
	public int animalsToKill;

	public void Update_Level_Objectives()
	{
		if (animalsKilled >= animalsToKill)
		{
			Checkpoint checkpoint = CheckpointManager_ViewPresenter.Instance._current_active_checkpoint;
			checkpoint.isCompleted = true;
			checkpoint.Update_Checkpoint();
		}
	}
}
