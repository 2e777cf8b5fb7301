/*
 * Animates the level caption. Show sets the text and moves the caption down from 300 units above
 * its scene position into place. Hide makes it fall below its place ever faster, offset by (t +
 * 0.1)^3 * 750.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowLevel : MonoBehaviour
{
    public Text Level;

    Vector3 showPosition;
    Vector3 stayPosition;
    float deltaTime;
    bool show;

    void Start()
    {
        stayPosition = transform.position;
        showPosition = transform.position + new Vector3(0, 300, 0);
        show = true;
        transform.position = showPosition;
    }

    public void Hide()
    {
        show = false;
        deltaTime = 0;
    }

    public void Show(int level)
    {
        show = true;
        deltaTime = 0;
        Level.text = "关卡" + (level + 1).ToString();
    }


    void Update()
    {
        deltaTime += Time.deltaTime;
        if(!show)
        {
            transform.position = stayPosition - new Vector3(0, Mathf.Pow(deltaTime + 0.1f, 3) * 750, 0);
            return;
        }


        // The clamp stops deltaTime from growing while the caption is shown. Because of the factor
        // 2.5, the Lerp reaches its end at deltaTime 0.4.
        deltaTime = Mathf.Clamp(deltaTime, 0, 1);
        transform.position = Vector3.Lerp(showPosition, stayPosition, deltaTime *2.5f);
       
    }
}
