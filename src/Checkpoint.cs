/*
 * Represents one step in a level's ordered checkpoint chain, held by
 * CheckpointManager_ViewPresenter, whose list index matches each checkpoint's ID. Enabling a
 * checkpoint marks it active and, 0.4 s later, sets Time.timeScale to 0. Completing it hands
 * control to the next checkpoint by ID, or passes the level when it is the last.
 */
using System;
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    [HideInInspector]
    public Transform waypoint_position;

    //checkpoints can have some objectives in the level.. like save a person..
    //in that case complete that objective and boom --- ready to move next checkpoint
    public GameObject Checkpoint_Objectives_GO;

    public bool isActivated;
    public bool isCompleted;
    [HideInInspector]
    public int ID;

    public string _checkpointObjective;

    //Private Refrences
    private CheckpointManager_ViewPresenter mCheckpointManager;

    private void Awake()
    {
        // The first child transform is taken as the waypoint, so every checkpoint needs at least
        // one child.
        waypoint_position = transform.GetChild(0);
    }

    private void Start()
    {
        mCheckpointManager = CheckpointManager_ViewPresenter.Instance;
    }
    private void OnEnable()
    {
        Initialize_Checkpoint();
        Invoke("CheckpointTimer", 0.4f);

    }
    private void OnDisable()
    {
        isActivated = false;
    }

    public void Update_Checkpoint()
    {
        Debug.Log("Update checkpoint called");
        // This only acts once isCompleted is already set; Checkpoint_Completed sets it itself.
        if (isCompleted)
        {
            Checkpoint_Completed();
        }
    }


    public void Initialize_Checkpoint()
    {
        isActivated = true;
    }



    public void Checkpoint_Completed()
    {
        Debug.Log("Checkpoint completed called");

        isCompleted = true;

        Get_Next_Checkpoint();
    }

    void Get_Next_Checkpoint()
    {
        // With three checkpoints, ID 1 advances to ID 2, while ID 2 fails the 3 < 3 test and
        // passes the level.
        if (ID + 1 < mCheckpointManager.checkpoints.Count)
        {
            mCheckpointManager.Update_CheckpointManager(ID + 1);
            Debug.Log("Getting Next checkopoint: " + mCheckpointManager.checkpoints[mCheckpointManager._current_active_checkpoint.ID].gameObject.name);
            Debug.Log("Next checkpoint id: " + mCheckpointManager._current_active_checkpoint.ID);
            // The next checkpoint is enabled before this one disables itself, which clears
            // isActivated through OnDisable.
            mCheckpointManager.checkpoints[mCheckpointManager._current_active_checkpoint.ID].gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("Level Completed");
            _EventManager.OnLevelPassed();
        }
    }
    private void CheckpointTimer()
    {
        Debug.Log("--- >>> Doing Timescale 0 :D");
        Time.timeScale = 0;
    }
}
