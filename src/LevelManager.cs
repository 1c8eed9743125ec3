/*
 * Loads the saved level, shows only that level, places the player and sets their health, then
 * checks kill counts every frame to decide when the level is won. Awake reads or seeds the saved
 * level and weapon before Start uses CurrentLevel to position the player and hide that level's
 * listed objects and missions. Update compares TotalEnemyDie, which nothing in this class
 * increments, with the level's target. Pickup-mission levels first reveal the mission and then
 * wait for IsMissionCompleated.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    
    public static LevelManager instance;
    public Transform Player;
    public GameObject RewardStatusPanel;
    public Text RewardStatus;

    public Slider HealthSlider;
    public Transform[] PlayerPositions;
    /// <summary>
    /// Index shared by every per-level array below, so each array needs an entry for every saved
    /// level.
    /// </summary>
    int CurrentLevel;
    public int[] PlayerHealth;
    public GameObject[] Levels;
    public int[] DeadEnemyCount;
    public bool[] HideGameplayUI;
    public bool[] HasPickupMission;
    public GameObject[] Missions;
    public bool IsMissionCompleated;
    [Header("Levels Objects To Hide")]
    public NestedLevelArray[] LevelObjects;

    public int TotalEnemyDie;
    /// <summary>
    /// Stops the mission reveal in Update from repeating; MissionsEnabelDisable(true) clears it.
    /// </summary>
    bool once = true;

    void Awake () {
        instance = this;
        // Seeds defaults on first run so the GetInt below always finds a stored level.
        if (!PlayerPrefs.HasKey("current_level"))
        {
            PlayerPrefs.SetInt("current_level", 0);
        }
        if (!PlayerPrefs.HasKey("selected_weapon"))
        {
            PlayerPrefs.SetInt("selected_weapon", 18);
        }
        CurrentLevel = PlayerPrefs.GetInt("current_level");
        RewardStatusPanel.SetActive(false);
        for (int i = 0; i < Levels.Length; i++)
        {
            if (i == CurrentLevel)
            {
                Levels[i].SetActive(true);
            }
            else
            {
                Levels[i].SetActive(false);
            }
        }

    }
    
    void Start()
    {
        // Start runs after Awake, so CurrentLevel is already loaded here.
        Player.position = PlayerPositions[CurrentLevel].position;
        FPSPlayer.instance.hitPoints = PlayerHealth[CurrentLevel];
        
        HealthSlider.maxValue = PlayerHealth[CurrentLevel];

        for (int i = 0; i < LevelObjects[CurrentLevel].LevelElement.Length; i++)
        {
            LevelObjects[CurrentLevel].LevelElement[i].SetActive(false);
        }

        MissionsEnabelDisable(false);
    }

	void Update ()
    {
	    if(HasPickupMission[CurrentLevel])
        {
            // Uses equality, so the mission appears only when the kill count matches the target
            // exactly.
            if (TotalEnemyDie == DeadEnemyCount[CurrentLevel] && once)
            {
                MissionsEnabelDisable(true);
            }
            if (IsMissionCompleated)
            {
                // Reached again on every frame while the condition holds, and each pass schedules
                // another GameWin.
                Invoke("GameWin", 1.5f);
            }
        }
        else
        {
            if (TotalEnemyDie == DeadEnemyCount[CurrentLevel])
            {
                Invoke("GameWin", 1.5f);
            }
        }
        
        HealthSlider.value = FPSPlayer.instance.hitPoints;
	}

    void GameWin()
    {
        GamePlayManager.IsWin = true;
       
    }

    public void MissionsEnabelDisable(bool isEnable)
    {
        // Enabling activates only the current level's mission and turns off every other one.
        if(isEnable)
        {
            for (int i = 0; i < Missions.Length; i++)
            {
                if (i == CurrentLevel)
                {
                    Missions[i].SetActive(true);
                }
                else
                {
                    Missions[i].SetActive(false);
                }
            }
            once = false;
        }
        else
        {
            for (int i = 0; i < Missions.Length; i++)
            {
                Missions[i].SetActive(false);
            }
        }
    }

    public void SoldierActive()
    {
        // For these three level indices, turns on the elements from index 3 onward, while the
        // first three stay hidden from Start.
        if(CurrentLevel == 8 || CurrentLevel == 10||CurrentLevel==14)
        {
            for (int i = 3; i < LevelObjects[CurrentLevel].LevelElement.Length; i++)
            {
                LevelObjects[CurrentLevel].LevelElement[i].SetActive(true);
            }
        }
    }

    public void GiveHealthReward(string status)
    {
        switch(status)
        {
            case "yes":
                RewardStatus.text = "you have Successfully Received Health";
                // Adds half the level's maximum health, capped at the maximum. With a maximum of
                // 100, 70 becomes 100 and 30 becomes 80.
                if (FPSPlayer.instance.hitPoints + PlayerHealth[CurrentLevel] / 2 >= PlayerHealth[CurrentLevel])
                {
                    FPSPlayer.instance.hitPoints = PlayerHealth[CurrentLevel];
                }
                else
                {
                    FPSPlayer.instance.hitPoints = FPSPlayer.instance.hitPoints + PlayerHealth[CurrentLevel] / 2;
                }
                RewardStatusPanel.SetActive(true);
                break;
            case "no":
                RewardStatus.text = "Failed to load your Reward";
                // Only the "no" branch restores time here; after "yes", time resumes when
                // RewardClose runs.
                Time.timeScale = 1;
                RewardStatusPanel.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Hides the reward panel and resumes normal time scale.
    /// </summary>
    public void RewardClose()
    {
        RewardStatusPanel.SetActive(false);
        Time.timeScale = 1f;
    }


    
}
