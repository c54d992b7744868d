/*
 * Collects this object's checkpoint children into an ordered list, hides them all, then reveals
 * only the first and tracks which one is current.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckpointManager_ViewPresenter : MonoBehaviour
{
    public static CheckpointManager_ViewPresenter Instance;
    public List<Checkpoint> checkpoints;

    public Checkpoint _current_active_checkpoint;

    private void Awake()
    {
        //DISABLE ALL CHECKPOINTS AT START AND GATHER ALL CHECKPOINTS IN CHILDREN
        Instance = this;
        
        Debug.Log("=-=-= Awake of CheckpointManager_ViewPresenter called =-=-=-");
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each child's ID is its sibling index, matching its list position, so Checkpoint can
            // find the next one by ID; every child must carry a Checkpoint.
            transform.GetChild(i).GetComponent<Checkpoint>().ID = i;
            checkpoints.Add(transform.GetChild(i).GetComponent<Checkpoint>());
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    private void OnEnable()
    {
        // Awake has already filled the list, so at least one child is required here.
        checkpoints[0].gameObject.SetActive(true);
        _current_active_checkpoint = checkpoints[0];
    }

    public void Update_CheckpointManager(int id)
    {
        _current_active_checkpoint = checkpoints[id];
    }
}
