/*
 * Reads swipes from the first touch for every level scene. A touch that moves at least
 * minSwipeDistance pixels between Began and Ended is a swipe toward the nearest CardinalDirection,
 * and the matching IsSwiping... call answers true until this script's next Update.
 */
using UnityEngine;

/// <summary>
/// Update rewrites the static swipeDirection every frame. It is set to zero first. Then, when the
/// first touch ends, it becomes the direction nearest to the vector from the position stored at
/// Began to the end position. The static IsSwiping queries only compare that field with one
/// CardinalDirection value, so scripts read it without a reference to this component. Whether they
/// see a swipe in a given frame depends on whether their Update runs after this one.
/// </summary>
public class SwipeManager : MonoBehaviour
{
    public float minSwipeDistance = 50f;

    private Vector2 touchStart;

    private static Vector2 swipeDirection;

    private void Update()
    {
        swipeDirection = Vector2.zero;

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                touchStart = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                Vector2 swipe = touch.position - touchStart;
                // The test is >=, so with the default 50 a move from (0, 0) to (30, 40), exactly
                // 50 long, counts; a shorter move leaves swipeDirection at zero for this frame.
                if (swipe.magnitude >= minSwipeDistance)
                {
                    swipeDirection = NearestDirection(swipe.normalized);
                }
            }
        }
    }

    private static Vector2 NearestDirection(Vector2 swipe)
    {
        Vector2[] directions = { CardinalDirection.Up, CardinalDirection.Down, CardinalDirection.Right, CardinalDirection.Left,
            CardinalDirection.UpRight, CardinalDirection.UpLeft, CardinalDirection.DownRight, CardinalDirection.DownLeft };
        Vector2 nearest = directions[0];
        foreach (Vector2 direction in directions)
        {
            // Both sides are normalized, so the largest dot product marks the smallest angle
            // whatever length a listed direction has; the strict > keeps the earlier listed
            // direction on a tie, so Up wins any tie it is part of.
            if (Vector2.Dot(swipe, direction.normalized) > Vector2.Dot(swipe, nearest.normalized))
            {
                nearest = direction;
            }
        }
        return nearest;
    }

    public static bool IsSwipingUp()
    {
        return swipeDirection == CardinalDirection.Up;
    }

    public static bool IsSwipingDown()
    {
        return swipeDirection == CardinalDirection.Down;
    }

    public static bool IsSwipingRight()
    {
        return swipeDirection == CardinalDirection.Right;
    }

    public static bool IsSwipingLeft()
    {
        return swipeDirection == CardinalDirection.Left;
    }

    public static bool IsSwipingUpRight()
    {
        return swipeDirection == CardinalDirection.UpRight;
    }

    public static bool IsSwipingUpLeft()
    {
        return swipeDirection == CardinalDirection.UpLeft;
    }

    public static bool IsSwipingDownRight()
    {
        return swipeDirection == CardinalDirection.DownRight;
    }

    public static bool IsSwipingDownLeft()
    {
        return swipeDirection == CardinalDirection.DownLeft;
    }
}
