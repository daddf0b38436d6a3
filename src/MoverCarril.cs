/*
 * Moves an object along the nodes of a Carril rail one segment at a time. currentSeg picks a pair
 * of nodes, and transition runs from 0 to 1 between them. Each step is divided by the segment's
 * length, so speed stays the same in world units. At either end the mover stops, wraps to the
 * other end or, with pingPong, turns back, and the Carril supplies the position and rotation for
 * the current segment and fraction.
 */
using UnityEngine;

public class MoverCarril : MonoBehaviour {

    //Rail and movement control
    public Carril carril;
    public float speed = 2.5f;
    public PlayMode mode;
    public bool isReversed;
    /// <summary>
    /// isLooping keeps the mover running at the rail's ends; pingPong then chooses turning back
    /// over wrapping around.
    /// </summary>
    public bool isLooping;
    public bool pingPong;


    //working variables
    private int currentSeg;
    /// <summary>
    /// Fraction along segment currentSeg: 0 at its first node, 1 at the next node.
    /// </summary>
    private float transition;

    /// <summary>
    /// Once set, Update stops calling Play.
    /// </summary>
    private bool isCompleted;

    void Update()
    {
        if (!carril) return;

        if (!isCompleted)
        {
            // isReversed is read every frame, so when pingPong flips it the mover turns around.
            Play(!isReversed);
        }

    }

    void Play(bool forward = true)
    {
        //get the normalized unit to add on to the transition
        float segmentLength = (carril.nodes[currentSeg + 1].position - carril.nodes[currentSeg].position).magnitude;
        //movement per frame / distance of current segment * speed
        float unit = Time.deltaTime / segmentLength * speed;


        // A 5-unit segment at speed 2.5 with 0.02 s frames adds 0.01 per frame, so crossing it
        // takes 2 seconds.
        transition += forward ? unit : -unit;

        if (transition > 1)
        {
            //if past segment and reaching the end
            transition = 0;
            currentSeg++;
            // The last segment index is Length-2, so reaching Length-1 means the mover has run
            // past the end of the rail.
            if (currentSeg == carril.nodes.Length - 1)
            {
                if (isLooping)
                {
                    if (pingPong)
                    {
                        transition = 1;
                        // pingPong restarts at the far end of the last segment and flips the
                        // direction.
                        currentSeg = carril.nodes.Length - 2;
                        isReversed = !isReversed;
                    }
                    else
                    {
                        currentSeg = 0;
                    }
                }
                else
                {
                    isCompleted = true;
                    return;
                }
            }
        }
        else if (transition < 0)
        {
            //if past segment and reaching the end
            transition = 1;
            currentSeg--;
            // An index of -1 means the mover has run back past the first segment.
            if (currentSeg == -1)
            {
                if (isLooping)
                {
                    if (pingPong)
                    {
                        transition = 0;
                        currentSeg = 0;
                        isReversed = !isReversed;
                    }
                    else
                    {
                        currentSeg = carril.nodes.Length - 2;
                    }
                }
                else
                {
                    isCompleted = true;
                    return;
                }
            }

        }

        // The early returns skip this step, so a finished mover stays at its last position.
        transform.position = carril.PositionOnRail(currentSeg, transition, mode);
        transform.rotation = carril.Orientation(currentSeg, transition);
    }
}
