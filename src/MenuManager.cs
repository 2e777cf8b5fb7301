using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level select. Lays out one tile per level in rows of four, moves the selection by keys or swipes
/// and opens the selected level when it responds to Selected.
/// </summary>
public class MenuManager : MonoBehaviour {

    public GameObject LevelPrefab;

    List<LevelBehavior> levels;
    int selected;
    int maxLevel;

    Vector2 fp;   //First touch position
    float dragDistance;  //minimum distance for a swipe to be registered

	// Use this for initialization
	void Start () {
        Levels.CreateLevels();
        maxLevel = Utility.LoadMaxLevel();
        dragDistance = Screen.height * 5 / 100; //dragDistance is 5% height of the screen
        levels = new List<LevelBehavior>();
        for (int i = 0; i < Levels.LevelStrings.Count; i++)
        {
            var level = Instantiate(LevelPrefab);
            level.transform.SetParent(transform, false);
            var levelBehavior = level.GetComponent<LevelBehavior>();
            // Rows of four, the first row on top.
            levelBehavior.Init(new Vector2(i % 4, -(i / 4)), i, i <= maxLevel, i == maxLevel + 1);
            levels.Add(levelBehavior);
        }
        // The selection starts on the next level.
        Select(maxLevel + 1);
    }

    void Select(int level)
    {
        selected = Mathf.Max(0, Mathf.Min(level, levels.Count - 1));
        Debug.Log("Level " + (selected + 1) + (selected <= maxLevel ? " done" : selected == maxLevel + 1 ? " next" : " locked"));
    }

	// Update is called once per frame
	void Update () {
        int move = 0;
        bool tap = false;
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                fp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                Vector2 drag = touch.position - fp;
                if (Mathf.Abs(drag.x) <= dragDistance && Mathf.Abs(drag.y) <= dragDistance)
                {
                    tap = true;
                }
                else if (Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
                {
                    move = drag.x > 0 ? 1 : -1;
                }
                else
                {
                    // Rows run downward, so swiping up goes to the row above.
                    move = drag.y > 0 ? -4 : 4;
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            move = -4;
        }
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            move = 4;
        }
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            move = -1;
        }
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            move = 1;
        }
        if (move != 0)
        {
            Select(selected + move);
        }

        // A locked level can be selected but does not respond, so it does not open.
        if (levels[selected].Selected() && (tap || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)))
        {
            PlayerPrefs.SetInt("Level", levels[selected].Level);
            SceneManager.LoadScene("Game");
        }
    }
}
