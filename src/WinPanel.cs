/*
 * Hides a win panel 800 units above its scene position and slides it back down once Show is
 * called; its button loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinPanel : MonoBehaviour
{
    private Vector3 showPosition, stayPosition;

    private float deltaTime;
    private bool show;

    public Button BackButton;

    void Start()
    {
        showPosition = transform.position;
        stayPosition = transform.position + new Vector3(0.0f, 800.0f, 0.0f);

        transform.position = stayPosition;
        show = false;

        BackButton.onClick.AddListener(() => { SceneManager.LoadScene("Menu"); });
    }

    public void Show()
    {
        // Repeated calls do not restart the slide.
        if (show == false)
        {
            show = true;
            deltaTime = 0.0f;
            Debug.Log("won the game!!!!");
        }
    }

    void Update()
    {
        // At 1.5 per second, the slide finishes in about 0.67 s; before Show this counter keeps
        // growing, but Show resets it.
        deltaTime += Time.deltaTime * 1.5f;

        if (show)
        {
            deltaTime = Mathf.Clamp(deltaTime, 0.0f, 1.0f);

            // The quarter sine eases out, so the panel moves fastest at the start.
            float t = Mathf.Sin(deltaTime * (Mathf.PI / 2.0f));

            transform.position = Vector3.Lerp(stayPosition, showPosition, t);
        }
    }
}
