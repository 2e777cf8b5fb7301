/*
 * Slides a help text panel between its scene position and a spot 600 units above it. ShowMessage
 * sets the text only for levels that have an entry in Levels.HelpText, so other levels leave the
 * panel where it is. Update moves deltaTime up or down at three units per second, and Vector3.Lerp
 * clamps it to the two positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPanelBehavior : MonoBehaviour
{
    public Text HelpMessage;

    Vector3 showPosition;
    Vector3 hidePosition;
    float deltaTime;
    bool show;

    public void Start()
    {
        showPosition = transform.position;
        hidePosition = transform.position + new Vector3(0, 600, 0);
        deltaTime = 0;
        transform.position = hidePosition;
    }

    public void ShowMessage(int level)
    {

        if (Levels.HelpText.ContainsKey(level))
        {
            HelpMessage.text = Levels.HelpText[level];
            show = true;
            deltaTime = 0;
        }
    }

    public void HideMessage()
    {
        if(show)
        {
            show = false;
            deltaTime = 1f;
        }
    }

    public void Update()
    {
        if(show)
        {
            deltaTime += Time.deltaTime * 3;
        }
        else
        {
            deltaTime -= Time.deltaTime * 3;
        }
        Mathf.Clamp(deltaTime, 0, 1f);
        transform.position = Vector3.Lerp(hidePosition, showPosition, deltaTime);
    }
}
