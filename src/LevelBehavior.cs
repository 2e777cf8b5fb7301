/*
 * Drives one button of a level selection grid. Init labels it with the one-based level number,
 * places it on the XZ plane, and picks its material and text colour by completion. It shows the
 * connector only for the next level. Selected raises the button while it is called each frame for
 * a completed or next level, and Update lowers it at half that speed.
 */
using UnityEngine;

public class LevelBehavior : MonoBehaviour
{

    public int Level { get; private set; }

    public TextMesh Text;
    public MeshRenderer MeshRenderer;
    public GameObject Connector;
    public Material Active;
    public Material Passive;
    public GameObject Container;

    bool isComplete;
    bool isNext;
    float height;
    Vector2 position;


    public void Init(Vector2 position, int level, bool isComplete, bool isNext)
    {
        Level = level;
        this.isComplete = isComplete;
        this.position = position;
        this.isNext = isNext;

        Text.text = (level + 1).ToString();
        transform.position = new Vector3(position.x, 0, position.y);
        if (isComplete)
        {
            MeshRenderer.sharedMaterial = Active;
            Text.color = new Color(248f / 255, 186f / 255, 17f / 255);
        }
        else
        {
            MeshRenderer.sharedMaterial = Passive;
            Text.color = new Color(229f / 255, 213f / 255, 172f / 255);
        }
        Connector.SetActive(isNext);
    }

    /// <summary>
    /// Adds 4 per second to the height, capped at 0.2, so a steady call nets +2 per second after
    /// Update's drop. It also returns whether the level can be picked.
    /// </summary>
    public bool Selected()
    {
        if(isComplete || isNext)
        {

            height += Time.deltaTime * 4;
            if (height > 0.2f)
            {
                height = 0.2f;
            }
            return true;
        }
        return false;
    }

    void Update()
    {
        height -= Time.deltaTime * 2;
        if(height<0)
        {
            height = 0;
        }
        if(height > 0.175f)
        {
            Container.transform.localPosition = new Vector3(0,0.2f, 0);
        }
        else
        {
            Container.transform.localPosition = new Vector3(0,height, 0);
        }
    }

    
}
