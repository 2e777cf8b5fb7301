using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one level at a time. It reads swipes and keys, feeds the current Map, and on completion or
/// reset keeps the old map as lastMap until the new one is built and shown.
/// </summary>
public class GameManager : MonoBehaviour {

    public Map currentMap;
    public Map lastMap;
    int currentLevel;
    bool Trigger;
    float FirstShow;
    public HelpPanelBehavior HelpPanel;
    public ShowLevel ShowLevel;

    /// <summary>
    /// -1 means no old map is pending. Setting it to 0.01 starts the count, since only values above
    /// 0 advance. At 1.5 s help and banner appear; at 3 s lastMap is destroyed.
    /// </summary>
    float timeBeforDelete = -1;
    public WinPanel WinPanel;

    public Button BackButton;
    public Button ResetButton;
    bool end;

    public AudioSource Win;

    Vector3 fp;   //First touch position
    Vector3 lp;   //Last touch position    
    float dragDistance;  //minimum distance for a swipe to be registered
    void Awake()
    {
        Levels.CreateLevels();
    }
	// Use this for initialization
	void Start () {
        currentLevel = PlayerPrefs.GetInt("Level", 0);
        Trigger = false;
        FirstShow = 0;
        end = false;
        // Integer arithmetic: a 1920-pixel-high screen gives 96 pixels, a 1080-pixel one gives 54.
        dragDistance = Screen.height * 5 / 100; //dragDistance is 5% height of the screen
        BackButton.onClick.AddListener(() =>
        {
            SceneManager.LoadScene("Menu");
        });
        ResetButton.onClick.AddListener(() =>
        {
            // Reset is ignored while an old map is still pending or after the last level, so
            // lastMap is never overwritten before it is destroyed.
            if (timeBeforDelete < 0 && !end)
            {
                // Starts the fall animation on the abandoned map; its objects are removed only
                // when the 3 s delay runs out.
                currentMap.TriggerEnd();
                lastMap = currentMap;
                CreateNewMap(currentLevel);
                timeBeforDelete = 0.01f;
                HelpPanel.HideMessage();
                Trigger = false;
                ShowLevel.Hide();
            }
        });
        CreateNewMap(currentLevel);
        ShowLevel.Show(currentLevel);
    }

    void CreateNewMap(int level)
    {
        GameObject container = InstantiateManager.Instance.CreateGameContainer(new Vector3(0, 0, 0));
        PenguinBehavior electron = InstantiateManager.Instance.CreateElectron(Vector2Int.zero, container);
        currentMap = new Map(Levels.LevelStrings[currentLevel], electron, container);
    }
	
	// Update is called once per frame
	void Update () {

        FirstShow += Time.deltaTime;
        // The first help message appears once, between 1.5 and 1.8 s after the scene starts; later
        // ones come through timeBeforDelete.
        if(FirstShow>1.5f && FirstShow<1.8f && !Trigger)
        {
            Trigger = true;
            HelpPanel.ShowMessage(currentLevel);
        }
        int vertical = 0;
        int horisontal = 0;
        //SWIPE INPUT #########################
        if (Input.touchCount == 1) // user is touching the screen with a single touch
        {
            Touch touch = Input.GetTouch(0); // get the touch
            if (touch.phase == TouchPhase.Began) //check for the first touch
            {
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended) //check if the finger is removed from the screen
            {
                lp = touch.position;  //last touch position
                //Check if drag distance is greater than the minimum swipe distance
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe
                            Debug.Log("Right Swipe");
                            horisontal = 1;
                        }
                        else
                        {   //Left swipe
                            Debug.Log("Left Swipe");
                            horisontal = -1;
                        }
                    }
                    else
                    {   //the vertical movement is greater than the horizontal movement
                        if (lp.y > fp.y)  //If the movement was up
                        {   //Up swipe
                            vertical = 1;
                            
                        }
                        else
                        {   //Down swipe
                            vertical = -1;
                            
                        }
                    }
                }
                else
                {
                    Debug.Log("Tap");
                }
            }
        }
        //KEY INPUT #########################
        
        if (Input.GetKey("w")||  Input.GetKey(KeyCode.UpArrow))
        {
            vertical = 1;
        }
        if (Input.GetKey("s") || Input.GetKey(KeyCode.DownArrow))
        {
            vertical = -1;
        }
        if (Input.GetKey("a") || Input.GetKey(KeyCode.LeftArrow))
        {
            horisontal = -1;
        }
        if (Input.GetKey("d") || Input.GetKey(KeyCode.RightArrow))
        {
            horisontal = 1;
        }
        currentMap.SetInput(horisontal, vertical);
        currentMap.Update();

        // Complete turns true only half a second after the loop closes, while the tiles start to
        // fall. After the last level the map stays complete, so end keeps this to one run.
        if(currentMap.Complete() && !end)
        {
            // A level won within 3 s of the last transition: the map still pending goes now.
            if (lastMap != null)
            {
                lastMap.Destroy();
            }
            lastMap = currentMap;
            Utility.SaveMaxLevel(currentLevel);
            // Progress is saved before the bounds check, so after the last level the stored value
            // equals LevelStrings.Count.
            PlayerPrefs.SetInt("Level",currentLevel + 1);
            currentLevel++;
            Win.Play();

            if (currentLevel < Levels.LevelStrings.Count)
            {
                CreateNewMap(currentLevel);
                timeBeforDelete = 0.01f;
                HelpPanel.HideMessage();
                Trigger = false;
                ShowLevel.Hide();
            }
            else
            {
                end = true;
                WinPanel.Show();
            }
            
        }

        if(timeBeforDelete>0)
        {
            timeBeforDelete += Time.deltaTime;
        }
        // Trigger was cleared when the new map was created, so this fires once per transition.
        if(timeBeforDelete >1.5f && !Trigger)
        {
            Trigger = true;
            HelpPanel.ShowMessage(currentLevel);
            ShowLevel.Show(currentLevel);
        }
        if(timeBeforDelete>3)
        {
            lastMap.Destroy();
            lastMap = null;
            timeBeforDelete = -1;
        }

    }

    


}
