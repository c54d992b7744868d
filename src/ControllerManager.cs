using UnityEngine;

public class ControllerManager : MonoBehaviour
{
    public Transform[]    playerPositions;
    public GameObject  fpsPlayer;
    public GameObject   mainFpsPlayer;
    public GameObject[] animalPositions;

    public static ControllerManager instance;
    // Use this for initialization
    void Start ()
    {
        instance = this;
        Debug.Log("start of controllerManager called");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The delay gives other objects time to initialise before the level starts.
        Invoke("StartTheLevel", 1.25f);


    }
    void StartTheLevel()
    {
        ResetPlayer();
        LevelManager_ViewPresenter.Instance._active_Level = LevelManager_ViewPresenter.Instance.levels[Constants.levelSelected];
        LevelManager_ViewPresenter.Instance._active_Level.gameObject.SetActive(true);
    }
    public void ResetPlayer()
    {
        Constants.levelSelected = _DataManager.Instance.LevelsUnlocked;
        // Once the unlocked index passes the last level, a random earlier spawn is used instead.
        // With 5 levels, an index of 5 or more picks from 0 to 3, since the integer Random.Range
        // excludes its maximum.
        if (Constants.levelSelected > LevelManager_ViewPresenter.Instance.levels.Count-1)
        {
            Constants.levelSelected = Random.Range(0, LevelManager_ViewPresenter.Instance.levels.Count - 1);
        }
        // playerPositions must have an entry for every chosen index, or this throws.
        mainFpsPlayer.transform.position = playerPositions[Constants.levelSelected].transform.position;
        mainFpsPlayer.transform.rotation = playerPositions[Constants.levelSelected].transform.rotation;
        fpsPlayer.transform.position =playerPositions[Constants.levelSelected].transform.position;
        fpsPlayer.transform.rotation = playerPositions[Constants.levelSelected].transform.rotation;
        Debug.Log("reset");
    }
}
