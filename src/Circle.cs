/*
 * Builds a ring of mesh segments that can be colored and can spin. On Awake it wraps every child
 * transform below the root in a CirclePart. GameManager.CreateLevel then calls FillCircleColor to
 * show and tint those segments in one CircleType pattern, and calls SetTurning to pick the spin
 * state and direction. GameManager.Update, not Unity's own Update, calls MyUpdate each frame on
 * the active circles to apply the spin. Circles are pooled and reused, so each fill must rewrite
 * every segment it relies on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Circle : MonoBehaviour
{
    public CircleType denemeType;
    public List<CirclePart> parts;

    private CircleType circleType;

    /// <summary>
    /// Public, so it can be set in the inspector; if it is set true without SetTurning, direction
    /// stays 0 and MyUpdate rotates by zero.
    /// </summary>
    public bool isTurning;
    /// <summary>
    /// Holds +1 or -1 once SetTurning has run, and 0 before that.
    /// </summary>
    private int direction;

    /// <summary>
    /// Unity runs Awake during Instantiate for an active object, so a freshly spawned circle has
    /// its parts list before GameManager calls FillCircleColor on it.
    /// </summary>
    private void Awake()
    {
        // Replaces any list assigned in the inspector, so the list always comes from the current
        // hierarchy.
        parts = new List<CirclePart>();
        Transform[] _parts = GetComponentsInChildren<Transform>();

        // GetComponentsInChildren puts this object's own transform at index 0, so starting at 1
        // keeps only descendants. Every descendant must have a MeshRenderer, or the material
        // lookup below throws.
        for (int i = 1; i < _parts.Length; i++)
        {
            CirclePart tempPart = new CirclePart();
            tempPart.go = _parts[i].gameObject;
            // Renderer.material returns a per-renderer material instance, so tinting one part
            // leaves other parts that share the same asset untouched.
            tempPart.material = _parts[i].GetComponent<MeshRenderer>().material;
            tempPart._renderer = _parts[i].GetComponent<MeshRenderer>();
            parts.Add(tempPart);
        }
    }

    /// <summary>
    /// Segment indexes below are fixed at 0 to 35, so every pattern except single assumes 36 parts
    /// in child order, and any extra parts keep their old state. Every case sets enabled for all 36
    /// indexes. This matters because a pooled circle still carries the hidden segments of its
    /// previous pattern. An enum member with no case would leave the circle unchanged.
    /// </summary>
    public void FillCircleColor(CircleType _type)
    {
        // Placeholder that single, part3is66and0 and part4is75and0 overwrite with one random
        // color.
        Color tempColor =Color.red;
        List<Color> tempColorPool = new List<Color>();
        circleType = _type;

        switch (circleType)
        {
            // Loops over parts.Count rather than 36, so this pattern works with any number of
            // parts.
            case CircleType.single:

                tempColor = GameManager.instance.GetRandomColor();

                for (int i = 0; i < parts.Count; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColor;
                }

                break;

            case CircleType.part2is50and50:

                tempColorPool.Clear();
                // Get3Color returns three entries at distinct indexes of the colors pool, which
                // needs at least four entries. Two-color patterns read only the first two.
                tempColorPool = GameManager.instance.Get3Color();

                // 18 of 36 parts gives the even split.
                for (int i = 0; i < 18; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 18; i < 36; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                break;

            // Two visible arcs of 13 parts each (2 to 14 and 20 to 32), with hidden runs at 0 to
            // 1, 15 to 19 and 33 to 35.
            case CircleType.part2isBracket:

                for (int i = 0; i < 2; i++)
                {
                    parts[i]._renderer.enabled = false;
                }
                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                for (int i = 2; i < 15; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 15; i < 20; i++)
                {
                    parts[i]._renderer.enabled = false;
                }

                for (int i = 20; i < 33; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                for (int i = 33; i < 36; i++)
                {
                    parts[i]._renderer.enabled = false;
                }

                break;

            case CircleType.part2is60and40:

                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                // 22 of 36 is about 61%, the rounding behind the 60/40 split.
                for (int i = 0; i < 22; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 22; i < 36; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                break;


            case CircleType.part3is33and33and0:

                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                // 12 parts is one third of 36; the last third is hidden in this pattern.
                for (int i = 0; i < 12; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 12; i < 24; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                for (int i = 24; i < 36; i++)
                {
                    parts[i]._renderer.enabled = false;
                }

                break;

            case CircleType.part3is33and33and33:

                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                for (int i = 0; i < 12; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 12; i < 24; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                for (int i = 24; i < 36; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[2];
                }

                break;

            case CircleType.part3is66and0:

                tempColor = GameManager.instance.GetRandomColor();

                // 24 of 36 parts is two thirds, all in one random color.
                for (int i = 0; i < 24; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColor;
                }

                for (int i = 24; i < 36; i++)
                {
                    parts[i]._renderer.enabled = false;
                }

                break;
            case CircleType.part3is66and33:

                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                for (int i = 0; i < 24; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 24; i < 36; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                break;


            case CircleType.part4is50and25and25:

                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                // 9 parts is a quarter of 36, giving 18 + 9 + 9.
                for (int i = 0; i < 18; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 18; i < 27; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                for (int i = 27; i < 36; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[2];
                }

                break;

            case CircleType.part4is75and0:

                tempColor = GameManager.instance.GetRandomColor();

                // 27 parts is three quarters; the last quarter is hidden.
                for (int i = 0; i < 27; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColor;
                }

                for (int i = 27; i < 36; i++)
                {
                    parts[i]._renderer.enabled = false;
                }

                break;


            case CircleType.part4is75and25:

                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                for (int i = 0; i < 27; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 27; i < 36; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                break;

            case CircleType.part4is50and25and0:

                tempColorPool.Clear();
                tempColorPool = GameManager.instance.Get3Color();

                for (int i = 0; i < 18; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 18; i < 27; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                for (int i = 27; i < 36; i++)
                {
                    parts[i]._renderer.enabled = false;
                }

                break;

            case CircleType.part4is25and25and25and25:

                tempColorPool.Clear();
                // Get4Color draws four entries at distinct indexes from the whole pool, so the
                // colors list needs at least four entries.
                tempColorPool = GameManager.instance.Get4Color();

                for (int i = 0; i < 9; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[0];
                }

                for (int i = 9; i < 18; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[1];
                }

                for (int i = 18; i < 27; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[2];
                }

                for (int i = 27; i < 36; i++)
                {
                    parts[i]._renderer.enabled = true;
                    parts[i].material.color = tempColorPool[3];
                }

                break;


        }


    }

    /// <summary>
    /// Spins at 25 degrees per second about Vector3.down in local space, with the sign taken from
    /// direction. At 60 fps that is about 0.42 degrees per frame.
    /// </summary>
    public void MyUpdate()
    {
        if (isTurning)
        {
            transform.Rotate(Vector3.down * Time.deltaTime * 25f * direction);
        }
    }

    /// <summary>
    /// Direction is chosen even when isTurn is false. With ints, Random.Range(0, 100) returns 0 to
    /// 99, so 0 to 49 give +1: an even split.
    /// </summary>
    public void SetTurning(bool isTurn)
    {
        if (Random.Range(0, 100) < 50)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
        isTurning = isTurn;
    }
}

/// <summary>
/// Unity stores enum fields such as Level.typePool entries by their integer value, so inserting or
/// reordering members changes which type existing level data selects.
/// </summary>
public enum CircleType
{
    single,
    part2is50and50,
    part2is60and40,
    part2isBracket,

    part3is66and33,
    part3is66and0,
    part3is33and33and0,
    part3is33and33and33,

    part4is75and0,
    part4is75and25,
    part4is50and25and25,
    part4is50and25and0,
    part4is25and25and25and25


}

/// <summary>
/// Serializable so the parts list shows in the inspector, though Awake rebuilds its contents
/// anyway.
/// </summary>
[System.Serializable]
public class CirclePart 
{
    public GameObject go;
    public Material material;
    public MeshRenderer _renderer;
}
