/*
 * Builds the scene objects for a map: an empty container at a given position, plus tile and
 * penguin prefabs parented to it. Passing false to SetParent makes each child take on the
 * container's position and scale. Awake sets Instance to the latest instance, so that instance
 * must have woken before any map is built.
 */
using UnityEngine;

public class InstantiateManager : MonoBehaviour {

    public static InstantiateManager Instance
    {
        get;
        private set;
    }

    public GameObject TilePrefab;
    public GameObject ElectronPrefab;

    public void Awake()
    {
        Instance = this;
    }

    public GameObject CreateGameContainer(Vector3 position)
    {
        var container = new GameObject("GameContainer");
        container.transform.position = position;
        return container;
    }

    public TileBehavior CreateTile(Vector2Int position, char code, GameObject container)
    {
        var tile = Instantiate(TilePrefab);
        tile.transform.SetParent(container.transform, false);
        var tileBehavior = tile.GetComponent<TileBehavior>();
        tileBehavior.Init(position, code);
        return tileBehavior;
    }

    public PenguinBehavior CreateElectron(Vector2Int position, GameObject container)
    {
        var electron = Instantiate(ElectronPrefab);
        electron.transform.SetParent(container.transform, false);
        return electron.GetComponent<PenguinBehavior>();
    }
}
