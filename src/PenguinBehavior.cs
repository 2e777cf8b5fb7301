/*
 * Animates the penguin's hops between grid cells. Move records the target cell, direction and
 * landing tile, and restarts a 0.25 s timer. Update plays the hop until the timer reaches
 * ANIMATIONTIME, then settles the penguin on the target at the landing tile's height. During a
 * hop, position still holds the start cell; it becomes newPosition only when the hop ends, and
 * that is what GetPosition gives Map.
 */
using UnityEngine;

public class PenguinBehavior : MonoBehaviour {


    private Vector2Int position;
    private Vector2Int newPosition;
    private Vector2Int direction;
    private float animation;
    private const float ANIMATIONTIME = 0.25f;
    private TileBehavior endTile;

    public void Init(Vector2Int position, TileBehavior startTile)
    {
        this.position = position;
        endTile = startTile;
        transform.position = new Vector3(position.x, 100, position.y);
        // The timer starts past 0.25 s, so the penguin counts as idle at once, and the first
        // Update drops it from height 100 onto the start tile.
        animation = 5f;
    }

    /// <summary>
    /// Changes only position, not newPosition. Map follows this at once with Move, which sets the
    /// target before the next Update copies it back.
    /// </summary>
    public void SetPosition(Vector2Int position)
    {
        this.position = position;
        transform.position = new Vector3(position.x, 0, position.y);

    }

    public Vector2Int GetPosition()
    {
        return position;
    }

    public void Move(Vector2Int newPosition, Vector2Int direction, TileBehavior oldTile, TileBehavior newTile)
    {
        endTile = newTile;
        this.direction = direction;
        this.newPosition = newPosition;
        animation = 0;

        oldTile.Bump();
    }

    public void Update()
    {
        animation += Time.deltaTime;
        if (!IsFinishedAnimation())
        {
            Animation();
        }
        else
        {
            position = newPosition;
            // The last frame of a wrapping hop can leave the scale below 1.
            transform.localScale = new Vector3(1, 1, 1);
            if (endTile != null)
            {
                transform.localPosition = new Vector3(newPosition.x, endTile.transform.localPosition.y, newPosition.y);
            }
            else
            {
                transform.localPosition = new Vector3(newPosition.x, 0, newPosition.y);
            }
            
        }
    }

    void Animation()
    {
        var normalizedAnimation = animation / ANIMATIONTIME;
        // For a wrapping hop, the first half leaves toward the start cell plus direction, and the
        // second half arrives from the cell before the landing cell. For example, going from x = 3
        // to x = 0 on a 4-wide grid heads toward 4, then runs from -1 to 0.
        var jump = Vector2.Lerp(position, position + direction, normalizedAnimation);
        if(JumpOver() && (animation/ANIMATIONTIME) > 0.5f)
        {
            jump = Vector2.Lerp(newPosition - direction, newPosition, normalizedAnimation);
        }

        if(JumpOver())
        {
            // On a wrapping hop, the scale dips to 0.3 at mid-hop (0 * 0.7 + 0.3) and returns to 1
            // at both ends.
            var bump = Mathf.Abs(normalizedAnimation * 2 - 1) * 0.7f + 0.3f;
            transform.localScale = new Vector3(bump, bump, bump);
        }
        // Bumps the landing tile on frames in the last tenth of the hop.
        if(normalizedAnimation > 0.9f && normalizedAnimation<1f && endTile != null)
        {
            endTile.Bump();
        }
        

        // The height arcs from 0 up to 0.5 at mid-hop and back down. The same value tilts the
        // facing direction in LookRotation.
        var jumpDown = Mathf.Sin(normalizedAnimation * Mathf.PI) * 0.5f;
        
        transform.localPosition = new Vector3(jump.x, jumpDown, jump.y);
        transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, jumpDown, direction.y));
    }

    bool JumpOver()
    {
        // A landing tile other than the one a step ahead means the hop wraps around the grid.
        return position + direction != newPosition;
    }

    public bool IsFinishedAnimation()
    {
        return animation >= ANIMATIONTIME;
    }
}
