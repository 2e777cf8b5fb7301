// The engine host's part: what each scene would hold, built in code, with blank placeholder meshes
// and materials.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registration order sets the build indices: Splash 0, Menu 1, Game 2, and Host.Start loads
    /// index 0.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("Splash", Splash);
        SceneManager.AddScene("Menu", Menu);
        SceneManager.AddScene("Game", Game);
    }

    static void Splash()
    {
        Add<Splash>("Splash");
        Add<AndroidInterface>("AndroidInterface");
    }

    static void Menu()
    {
        // Marking the root as a prefab keeps it and its children out of Awake, Start and Update;
        // MenuManager only uses it as the original for Instantiate, whose copies are not prefabs.
        var level = new GameObject("Level") { isPrefab = true };
        var tile = level.AddComponent<LevelBehavior>();
        tile.Text = Add<TextMesh>("Text", level);
        tile.MeshRenderer = Add<MeshRenderer>("Platform", level);
        tile.Connector = Child("Connector", level);
        tile.Container = Child("Container", level);
        tile.Active = new Material();
        tile.Passive = new Material();
        // AddComponent runs Awake before LevelPrefab is assigned, but Start comes only in the next
        // frame, so MenuManager.Start already sees the prefab.
        Add<MenuManager>("MenuManager").LevelPrefab = level;
    }

    static void Game()
    {
        var game = Add<GameManager>("GameManager");
        var instantiate = Add<InstantiateManager>("InstantiateManager");
        instantiate.TilePrefab = TilePrefab();
        // The penguin prefab is a separate root with no children; only its behaviour is needed for
        // copies.
        instantiate.ElectronPrefab = new GameObject("Penguin") { isPrefab = true };
        instantiate.ElectronPrefab.AddComponent<PenguinBehavior>();
        game.HelpPanel = Add<HelpPanelBehavior>("HelpPanel");
        // Passing a parent makes HelpMessage a child of HelpPanel, so hiding the panel also hides
        // the text from Find.
        game.HelpPanel.HelpMessage = Add<Text>("HelpMessage", game.HelpPanel.gameObject);
        game.ShowLevel = Add<ShowLevel>("ShowLevel");
        game.ShowLevel.Level = Add<Text>("Level", game.ShowLevel.gameObject);
        game.WinPanel = Add<WinPanel>("WinPanel");
        game.WinPanel.BackButton = Add<Button>("WinBackButton", game.WinPanel.gameObject);
        game.BackButton = Add<Button>("BackButton");
        game.ResetButton = Add<Button>("ResetButton");
        game.Win = Add<AudioSource>("Win");
    }

    static GameObject TilePrefab()
    {
        var prefab = new GameObject("Tile") { isPrefab = true };
        var tile = prefab.AddComponent<TileBehavior>();
        tile.TileMeshFilter = Add<MeshFilter>("TileMesh", prefab);
        // The renderer goes on the filter's own object, so each mesh and its material sit together
        // under one child.
        tile.TileMeshRenderer = tile.TileMeshFilter.gameObject.AddComponent<MeshRenderer>();
        tile.ConnectionMeshFilter = Add<MeshFilter>("ConnectionMesh", prefab);
        tile.ConnectionMeshRenderer = tile.ConnectionMeshFilter.gameObject.AddComponent<MeshRenderer>();
        // Meshes and materials are blank shared assets: Instantiate only remaps references into
        // the copied hierarchy, so every tile copy points at these same objects.
        tile.ActiveTile = new Material();
        tile.PassiveTile = new Material();
        tile.EmptyTile = new Mesh();
        tile.LineTile = new Mesh();
        tile.CornerTile = new Mesh();
        tile.Cooler = new Mesh();
        tile.Teleport = new Mesh();
        tile.Connection = new Mesh();
        tile.ConnectionLine = new Mesh();
        tile.ConnectionCorner = new Mesh();
        tile.NormalCube = Child("NormalCube", prefab);
        tile.SimpleCube = Child("SimpleCube", prefab);
        tile.LineCube = Child("LineCube", prefab);
        tile.CornerCube = Child("CornerCube", prefab);
        tile.PolarBear = Child("PolarBear", prefab);
        tile.TeleportCube = Child("TeleportCube", prefab);
        // NormalCube stays active; the other cube variants start hidden.
        foreach (var cube in new[] { tile.SimpleCube, tile.LineCube, tile.CornerCube, tile.PolarBear, tile.TeleportCube })
        {
            cube.SetActive(false);
        }
        tile.SelectedRandomComponent = Child("SelectedRandomComponent", prefab);
        // Builds Side0 to Side3, each holding one child named Mesh with a MeshRenderer.
        for (int side = 0; side < 4; side++)
        {
            Add<MeshRenderer>("Mesh", Child("Side" + side, tile.SelectedRandomComponent));
        }
        tile.TeleportParticle = Add<ParticleSystem>("TeleportParticle", prefab);
        return prefab;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // With worldPositionStays false the child keeps its default local position rather than
        // being moved to match the parent.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        // A null parent makes a root object; otherwise the new object is created as a child of the
        // parent.
        var gameObject = parent == null ? new GameObject(name) : Child(name, parent);
        return gameObject.AddComponent<T>();
    }
}
