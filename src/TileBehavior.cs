/*
 * Drives one board tile: Init reads a one-character code that sets the tile's allowed openings,
 * its model and its cooler or teleport role, then drops the tile into place from a random height.
 * A path is recorded on the tile through SetStepFrom and SetStepTo. Each change redraws the
 * connection mesh and recolours the random component. IsAvaible, ValidOutDirection and IsBackStep
 * let outside code check moves against the openings and the stored steps. Update animates, in
 * order, the falling-in drop, a later fall away after WaitAndFall, and a damped bump started by
 * Bump.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileBehavior : MonoBehaviour
{
    public TileBehavior TeleportPair { get; private set; }

    /// <summary>
    /// Openings the path may use through this tile; an empty list means the tile does not restrict
    /// direction.
    /// </summary>
    private List<Vector2Int> predefinedDrirections;
    /// <summary>
    /// Seconds since the last Bump; Init sets it to 100 so no bump plays until Bump resets it to 0.
    /// </summary>
    private float animation;
    private const float ANIMATIONTIME = 0.85f;
    private bool startPosition;

    public Vector2Int Position;
    /// <summary>
    /// Direction vectors of the path step into and out of this tile; the zero vector means no step
    /// is set.
    /// </summary>
    private Vector2Int from = new Vector2Int(), to = new Vector2Int();

    // state: fall or not
    // < 0.0 - tile doesn't fall
    // > 0.0 - waiting time before the tile falls
    private float fallTime;

    // deltaFall < 0 - waterfall falls and goes to tile position
    private float deltaFallTime;

    // cooler
    private bool isCooler;
    private bool isTeleport;

    public MeshFilter TileMeshFilter, ConnectionMeshFilter;
    public MeshRenderer TileMeshRenderer, ConnectionMeshRenderer;
    public Material ActiveTile, PassiveTile;
    public Mesh EmptyTile, LineTile, CornerTile, Cooler, Teleport, Connection, ConnectionLine, ConnectionCorner;
    public GameObject SelectedRandomComponent;

    public ParticleSystem TeleportParticle;

    public void Init(Vector2Int position, char code)
    {
        startPosition = false;

        // tile
        Position = position;
        isCooler = false;
        isTeleport = false;

        // connections
        from = new Vector2Int();
        to = new Vector2Int();
        // Cleared before SetPredifinedCondition runs, so re-initialising a tile never keeps
        // openings from a previous code.
        predefinedDrirections = new List<Vector2Int>(2);
        ConnectionMeshRenderer.sharedMaterial = PassiveTile;

        // animation
        animation = 100.0f;

        // four tile's codes
        SetPredifinedCondition(code);

        // load animation
        fallTime = -1.0f;
        // Starts between -12 and -6, so the tile spawns 6 to 12 units above its slot, because y is
        // set to -deltaFallTime.
        deltaFallTime = -(6.0f + Random.Range(0.0f, 6.0f));
        transform.position = new Vector3(position.x, -deltaFallTime, position.y);
    }

    public bool IsTeleport()
    {
        return isTeleport;
    }

    public void SetTeleportPair(TileBehavior teleportPair)
    {
        this.TeleportPair = teleportPair;
    }

    /// <summary>
    /// Turns the random component by one of four quarter turns around the vertical axis.
    /// </summary>
    private void ChooseRandom()
    {
        int r = Random.Range(0, 4);
        
        SelectedRandomComponent.transform.localRotation = Quaternion.Euler(0.0f, r * 90.0f, 0.0f);
    }

    private void SetActiveRandomComponent(bool isActive)
    {
        if (SelectedRandomComponent != null)
        {
            foreach (Transform child in SelectedRandomComponent.transform)
            {
                // Takes the first grandchild's renderer under each direct child of the random
                // component.
                MeshRenderer meshRenderer = child.GetChild(0).GetComponent<MeshRenderer>();
                if (meshRenderer != null)
                {
                    if (isActive)
                    {
                        meshRenderer.sharedMaterial = ActiveTile;
                    }
                    else
                    {
                        meshRenderer.sharedMaterial = PassiveTile;
                    }
                }
            }
        }
    }

    public void SetStartPosition()
    {
        SetActiveRandomComponent(true);
        startPosition = true;
    }

    public bool IsStartTile()
    {
        return startPosition;
    }

    public void WaitAndFall(float time)
    {
        fallTime = time;
    }

    /// <summary>
    /// Exact comparison works because Update writes exactly 0.0f once the drop-in ends; after
    /// WaitAndFall, deltaFallTime grows again and this turns false.
    /// </summary>
    public bool IsReady()
    {
        return deltaFallTime == 0.0f;
    }

    public void SetConnectionActive(bool isActive)
    {
        if (isActive)
        {
            ConnectionMeshRenderer.sharedMaterial = ActiveTile;
        }
        else
        {
            ConnectionMeshRenderer.sharedMaterial = PassiveTile;
        }
    }

    public bool ValidOutDirection(Vector2Int direction)
    {
        // A tile without openings accepts any outgoing direction.
        if (predefinedDrirections.Count == 0)
        {
            return true;
        }

        foreach(var d in predefinedDrirections)
        {
            if (d == direction)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// For a tile with openings, the incoming direction must be the reverse of one of them: with
    /// openings (0,1) and (1,0), only (0,-1) or (-1,0) pass.
    /// </summary>
    public bool IsAvaible(Vector2Int direction)
    {
        if (isCooler)
        {
            return false;
        }

        if (predefinedDrirections.Count == 0)
        {
            // A free tile accepts only when no step has entered it yet, and never when it is a
            // teleport that already counts as active.
            return from == Vector2Int.zero && (!IsActive() || !IsTeleport());
        }

        foreach (var d in predefinedDrirections)
        {
            if (Utility.Reverse(d) == direction)
            {
                return true;
            }
        }

        return false;
    }

    public void Bump()
    {
        animation = 0.0f;
        if (IsTeleport())
        {
            TeleportParticle.Play();
        }
    }

    public void Update()
    {
        // tile is falling
        if (fallTime > 0.0f)
        {
            deltaFallTime += Time.deltaTime;
            if (deltaFallTime > fallTime)
            {
                // The drop grows quadratically: 0.4 s past the delay gives y = -(0.4 * 2.5)^2 =
                // -1.
                transform.localPosition = new Vector3(Position.x, -Mathf.Pow((deltaFallTime - fallTime) * 2.5f, 2.0f), Position.y);
                return;
            }
        }
        else
        {
            // show water fall
            if (deltaFallTime < -0.01f)
            {
                // Closes the gap at 7 units per second, so a tile 7 units up takes about one
                // second to land.
                deltaFallTime += Time.deltaTime * 7.0f;
                transform.localPosition = new Vector3(Position.x, -deltaFallTime, Position.y);
                return;
            }
            else
            {
                // Snapping to exactly zero is what makes IsReady return true.
                deltaFallTime = 0.0f;
                transform.localPosition = new Vector3(Position.x, 0.0f, Position.y);
            }
        }

        // bump animation
        animation += Time.deltaTime;
        if (animation <= ANIMATIONTIME)
        {
            // A sine wave damped by 1/(1 + 55t) and scaled by a quarter: at t = 0.1, y = -sin(2) /
            // 6.5 / 4, about -0.035.
            float yPosition = -Mathf.Sin(animation * 20.0f) * (1.0f / (1 + animation * 55)) / 4.0f;
            transform.localPosition = new Vector3(Position.x, yPosition, Position.y);
        }
        else
        {
            // Past ANIMATIONTIME the tile rests at height 0.
            transform.localPosition = new Vector3(Position.x, 0.0f, Position.y);
        }
    }

    public bool IsActive()
    {
        // A cooler always counts as active, and a teleport counts as active as soon as a step has
        // entered it, even with no outgoing step.
        return to != new Vector2Int() || isCooler || (isTeleport && from != new Vector2Int());
    }

    public void SetStepTo(Vector2Int direction)
    {
        to = direction;
        SetConnections();
    }

    public void SetStepFrom(Vector2Int direction)
    {
        from = direction;
        SetConnections();
    }

    public Vector2Int GetStepFrom()
    {
        return from;
    }

    public Vector2Int GetStepTo()
    {
        return to;
    }

    public bool IsBackStep(Vector2Int direction)
    {
        // Only a set incoming direction can match, so a zero direction never counts as a back
        // step.
        return from == direction && from != new Vector2Int();
    }

    private void SetConnections()
    {
        // Indices follow Utility: 0 is (0,1), 1 is (1,0), 2 is (0,-1), 3 is (-1,0), and -1 means
        // unset.
        int start = Utility.DirectionVectorToDirection(from);
        int end = Utility.DirectionVectorToDirection(to);

        // no direction
        if (start == -1 && end == -1)
        {
            this.ConnectionMeshFilter.mesh = null;
            this.SetActiveRandomComponent(false);
        }
        else
        {
            this.SetActiveRandomComponent(true);

            // line
            if (end == -1)
            {
                this.ConnectionMeshFilter.mesh = Connection;
                RotateConnection(start);
            }
            else if (start == -1)
            {
                this.ConnectionMeshFilter.mesh = Connection;
                RotateConnection(end);
            }
            else if (Mathf.Abs(start - end) == 2)
            {
                this.ConnectionMeshFilter.mesh = ConnectionLine;
                if (start == 0 || start == 2)
                {
                    RotateConnection(0);
                }
                else
                {
                    RotateConnection(1);
                }
            }
            else
            {
                this.ConnectionMeshFilter.mesh = ConnectionCorner;
                // A corner turns by its lower index; for example, from (0,1) to (1,0) gives
                // indices 0 and 1 and rotation 0.
                RotateConnection(Mathf.Min(start, end));

                // The 0 and 3 pair wraps around, so its corner needs rotation 3 in place of the
                // minimum, 0.
                if (Mathf.Min(start, end) == 0 && Mathf.Max(start, end) == 3)
                {
                    RotateConnection(3);
                }
            }
        }
    }

    private void SetPredifinedCondition(char code)
    {
        // Codes '0' to '3' make a corner open on sides k and k+1 (mod 4), turned k quarter turns.
        // 'H' opens 1 and 3, and 'V' opens 0 and 2. Any code not listed keeps the default model
        // and has no openings.
        switch (code)
        {
            case '0':
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(0));
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(1));
                NormalCube.SetActive(false);
                CornerCube.SetActive(true);
                RotateTile(0, CornerCube);
                break;
            case '1':
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(1));
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(2));
                NormalCube.SetActive(false);
                CornerCube.SetActive(true);
                RotateTile(1, CornerCube);
                break;
            case '2':
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(2));
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(3));
                NormalCube.SetActive(false);
                CornerCube.SetActive(true);
                RotateTile(2, CornerCube);
                break;
            case '3':
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(3));
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(0));
                NormalCube.SetActive(false);
                CornerCube.SetActive(true);
                RotateTile(3, CornerCube);
                break;
            case 'H':
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(1));
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(3));
                NormalCube.SetActive(false);
                LineCube.SetActive(true);
                RotateTile(1, LineCube);
                break;
            // A cooler gets no openings; IsAvaible rejects it regardless.
            case 'C':
                NormalCube.SetActive(false);
                PolarBear.SetActive(true);
                RotateTile(0, PolarBear);
                isCooler = true;
                break;
            case 'V':
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(0));
                predefinedDrirections.Add(Utility.DirctionToDirectionVector(2));
                NormalCube.SetActive(false);
                LineCube.SetActive(true);
                RotateTile(0, LineCube);
                break;
            case 'T':
                NormalCube.SetActive(false);
                TeleportCube.SetActive(true);
                RotateTile(0, TeleportCube);
                isTeleport = true;
                break;
            case '_':
                // Only the tile mesh changes here; the child models are left as they are.
                TileMeshFilter.mesh = EmptyTile;
                break;
        }
    }

    private void RotateTile(int rotation, GameObject cube)
    {
        cube.transform.rotation = Quaternion.Euler(0.0f, rotation * 90.0f, 0.0f);
    }


    private void RotateConnection(int rotation)
    {
        ConnectionMeshFilter.transform.rotation = Quaternion.Euler(0.0f, rotation * 90.0f, 0.0f);
    }

    public GameObject NormalCube, SimpleCube, LineCube, CornerCube, PolarBear, TeleportCube;
}
