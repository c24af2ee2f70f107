/*
 * Works out and lights the grid squares a battle unit can reach or target, and runs the timed
 * coroutines for camera moves, attack feedback and handing the turn on. RangeFinder starts at the
 * unit found by tag and works outward: the four adjacent squares, then two-step straight squares
 * and corners, then, for reasons other than movement, the far diagonals and knight-offset squares,
 * and last the plain perimeter rings at three and four steps. Each candidate goes through a
 * downward terrain raycast and TerrainHeightDif, then AnyObjects, sometimes a line-of-sight test
 * from InLOSRange, and a box limit around originalPosition before DrawBattleIcons lights it. Inner
 * results are kept in the shared canF/canB/canL/canR and corner flags, so each ring must be worked
 * out before the rings that read them. The coroutines mostly wait on a camera clip or a fixed
 * delay, then switch cameraMode, toggle icon drawing and call TurnChanger.
 */
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;

using UnityEngine;
using System.Collections;

public partial class BattleClass : MonoBehaviour 
{
    /// <summary>
    /// Lights each square the tagged unit may use for lightReason within pointsOrRange steps. When
    /// IgnoreTerrain is true the height checks are skipped, and only AnyObjects and the box limit
    /// decide. A lightReason of "Movement" narrows the result: corners appear only with two or more
    /// points, and the far diagonals, knight offsets and outer rings are never lit. For example,
    /// pointsOrRange 1 with "Movement" lights at most the four adjacent squares, while
    /// pointsOrRange 1 with any other reason also tries the four corners.
    /// </summary>
    private void RangeFinder(bool IgnoreTerrain, string myTag, int pointsOrRange, string lightReason)
    {
        // Clears every light first so squares lit by an earlier call don't linger; the rest of the
        // method only adds lights.
        playerChar.GetComponent<DrawBattleIcons>().ResetLights("all");
        // The unit is looked up by tag on each call. Every offset below starts from its current
        // position, while the bounds test uses originalPosition, so a unit that has already moved
        // has less room on one side.
        GameObject checkWhat = GameObject.FindWithTag(myTag);

        //forward
        Vector3 checkPos = checkWhat.transform.position;
        // canMove is the shared working flag for the square being tested; it is reset to true
        // before each square so a refusal doesn't carry over to the next one.
        canMove = true;
        // canF, canB, canL and canR record whether each adjacent square passed; the two-step and
        // corner passes below only try squares next to an open one.
        canF = true;

        checkPos = checkWhat.transform.position;
        // One gridSize along +z is the forward neighbour, grid offset (0, 1).
        checkPos.z += gridSize;

        if (!IgnoreTerrain)
        {
            // Casts straight down from y = 50 over a length of 100, so ground between y = 50 and y
            // = -50 on the MouseMask layers is found; the hit goes into the shared terrainHit
            // field.
            Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
            terrainHeight = terrainHit.point.y;
            // The height is written to the shared terrainHeight field just before TerrainHeightDif
            // runs, and its result replaces canMove rather than being combined with it.
            canMove = TerrainHeightDif("zPlus", myTag);
        }

        // AnyObjects gets the grid offset (x 0, z 1) and can clear canMove through the ref
        // parameter. It runs before the bounds test, so it also sees squares that are rejected
        // afterwards.
        AnyObjects(myTag, 0, 1, checkPos, ref canMove, lightReason);

        // Squares more than 5.3 units past originalPosition on an axis are refused, which makes
        // the limit a square box, not a circle. With originalPosition.z at 10, a square at z 15.5
        // fails and one at 15.2 passes.
        if (checkPos.z > originalPosition.z + 5.3f)
        {
            canMove = false;
        }

        // Saved after all three checks, so the later passes see the final verdict for this side.
        canF = canMove;

        if (canMove)
        {
            // The direction key tells DrawBattleIcons which square, relative to the unit, to
            // light.
            playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlus");
        }

        //back
        canMove = true;
        // Same sequence for the -z neighbour, grid offset (0, -1); the bound now checks the lower
        // side of the box.
        canB = true;
        checkPos = checkWhat.transform.position;
        checkPos.z -= gridSize;

        if (!IgnoreTerrain)
        {
            Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
            terrainHeight = terrainHit.point.y;
            canMove = TerrainHeightDif("zMinus", myTag);
        }

        AnyObjects(myTag, 0, -1, checkPos, ref canMove, lightReason);

        if (checkPos.z < originalPosition.z - 5.3f)
        {
            canMove = false;
        }

        canB = canMove;

        if (canMove)
        {
            playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinus");
        }

        //left
        canMove = true;
        // Same sequence for the -x neighbour, grid offset (-1, 0).
        canL = true;
        checkPos = checkWhat.transform.position;
        checkPos.x -= gridSize;

        if (!IgnoreTerrain)
        {
            Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
            terrainHeight = terrainHit.point.y;
            canMove = TerrainHeightDif("xMinus", myTag);
        }

        AnyObjects(myTag, -1, 0, checkPos, ref canMove, lightReason);

        if (checkPos.x < originalPosition.x - 5.3f)
        {
            canMove = false;
        }

        canL = canMove;

        if (canMove)
        {
            playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "xMinus");
        }

        //right
        canMove = true;
        // Same sequence for the +x neighbour, grid offset (1, 0).
        canR = true;
        checkPos = checkWhat.transform.position;
        checkPos.x += gridSize;

        if (!IgnoreTerrain)
        {
            Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
            terrainHeight = terrainHit.point.y;
            canMove = TerrainHeightDif("xPlus", myTag);
        }

        AnyObjects(myTag, 1, 0, checkPos, ref canMove, lightReason);

        if (checkPos.x > originalPosition.x + 5.3f)
        {
            canMove = false;
        }

        canR = canMove;

        if (canMove)
        {
            playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "xPlus");
        }


        // we've done the basic 1x1, now if we have 2+, do the 2 in the direction

        if (pointsOrRange >= 2)
        {

            //forward
        
            if (canF)
            {
                // A two-step square is tried only when the square between it and the unit passed,
                // so a wall or drop one step away also blocks the square behind it.
                canMove = true;
                checkPos = checkWhat.transform.position;
                // Two gridSize steps forward, matching the grid offset (0, 2) passed to
                // AnyObjects.
                checkPos.z += 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusPlus", myTag);
                }

                AnyObjects(myTag, 0, 2, checkPos, ref canMove, lightReason);

                if (checkPos.z > originalPosition.z + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlusPlus");
                }
            }

            //back
            if (canB)
            {
                // Two steps back, tried only when canB held.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusMinus", myTag);
                }

                AnyObjects(myTag, 0, -2, checkPos, ref canMove, lightReason);

                if (checkPos.z < originalPosition.z - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinusMinus");
                }
            }

            //left
            if (canL)
            {
                // Two steps left, tried only when canL held.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.x -= 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("xMinusMinus", myTag);
                }

                AnyObjects(myTag, -2, 0, checkPos, ref canMove, lightReason);

                if (checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "xMinusMinus");
                }
            }

            //right
            if (canR)
            {
                // Two steps right, tried only when canR held.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.x += 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("xPlusPlus", myTag);
                }

                AnyObjects(myTag, 2, 0, checkPos, ref canMove, lightReason);

                if (checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "xPlusPlus");
                }
            }
        }

        // Corners are tried with at least two points, or with one point for any reason other than
        // "Movement". Each corner needs only one of its two neighbouring straight squares open, so
        // a corner can still be reached past one blocked side.
        if (pointsOrRange >= 2 || lightReason != "Movement")
        {
            //we'll also do the 4 corners
            //forward left
            if (canF || canL)
            {
                // Forward-left corner, grid offset (-1, 1).
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += gridSize;
                checkPos.x -= gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusxMinus", myTag);
                }

                AnyObjects(myTag, -1, 1, checkPos, ref canMove, lightReason);

                // A corner must stay inside the box on both axes it moves along.
                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                // canDFL and the other corner flags are written here and read by the far-diagonal
                // pass below.
                canDFL = canMove;

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlusxMinus");
                }

            }

            //forward right
            if (canF || canR)
            {
                // Forward-right corner, grid offset (1, 1).
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += gridSize;
                checkPos.x += gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusxPlus", myTag);
                }

                AnyObjects(myTag, 1, 1, checkPos, ref canMove, lightReason);

                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                canDFR = canMove;

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlusxPlus");
                }
            }

            //back left
            if (canB || canL)
            {
                // Back-left corner, grid offset (-1, -1).
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= gridSize;
                checkPos.x -= gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxMinus", myTag);
                }

                AnyObjects(myTag, -1, -1, checkPos, ref canMove, lightReason);

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                canDBL = canMove;

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinusxMinus");
                }

            }

            //back right
            if (canB || canR)
            {
                // Back-right corner, grid offset (1, -1).
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= gridSize;
                checkPos.x += gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxPlus", myTag);
                }

                AnyObjects(myTag, 1, -1, checkPos, ref canMove, lightReason);

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                canDBR = canMove;

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinusxPlus");
                }
            }
        }

        // For targeting reasons with range two or more, this fills the rest of the 5 x 5 square:
        // the four far diagonals at (±2, ±2) and the eight knight-offset squares at (±1, ±2) and
        // (±2, ±1). These squares also need line of sight, which is checked only after terrain and
        // objects have allowed them.
        if (pointsOrRange >= 2 && lightReason != "Movement")
        {
            Debug.Log("points or range: " + pointsOrRange);

            //now we do the corners radiating outwards

            //forward left (two)
            if (canDFL)
            {
                // The far diagonal depends on the one-step corner in the same direction having
                // passed.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += 2 * gridSize;
                checkPos.x -= 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    // TerrainHeightDif gets the one-step corner key here, while the light below
                    // uses its own key ending in 2.
                    canMove = TerrainHeightDif("zPlusxMinus", myTag);
                }

                AnyObjects(myTag, -2, 2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    // The sight test uses a ray length of 2 world units.
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlusxMinus2");
                }

            }

            //forward right (two)
            if (canDFR)
            {
                // Far forward-right diagonal, gated on canDFR.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += 2 * gridSize;
                checkPos.x += 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusxPlus", myTag);
                }

                AnyObjects(myTag, 2, 2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlusxPlus2");
                }
            }

            //back left (two)
            if (canDBL)
            {
                // Far back-left diagonal, gated on canDBL.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= 2 * gridSize;
                checkPos.x -= 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxMinus", myTag);
                }

                AnyObjects(myTag, -2, -2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinusxMinus2");
                }
            }

            //back right (two)
            if (canDBR)
            {
                // Far back-right diagonal, gated on canDBR.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= 2 * gridSize;
                checkPos.x += 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxPlus", myTag);
                }

                AnyObjects(myTag, 2, -2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinusxPlus2");
                }
            }

            //forward forward left
            if (canF || canL)
            {
                // Knight-offset squares depend on the straight flags, not on the corner flags, and
                // either of the two neighbouring sides being open is enough.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += 2 * gridSize;
                checkPos.x -= gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusxMinus", myTag);
                }

                AnyObjects(myTag, -1, 2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    // The light key spells out the offsets: z +2, x -1.
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlus2xMinus1");
                }
            }

            //forward forward right

            if (canF || canR)
            {
                // Grid offset (1, 2): z +2, x +1.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += 2 * gridSize;
                checkPos.x += gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusxPlus", myTag);
                }

                AnyObjects(myTag, 1, 2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlus2xPlus1");
                }
            }



            //back back left
            if (canB || canL)
            {
                // Grid offset (-1, -2): z -2, x -1.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= 2 * gridSize;
                checkPos.x -= gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxMinus", myTag);
                }

                AnyObjects(myTag, -1, -2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinus2xMinus1");
                }
            }

            //back back right
            if (canB || canR)
            {
                // Grid offset (1, -2): z -2, x +1.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= 2 * gridSize;
                checkPos.x += gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxPlus", myTag);
                }

                AnyObjects(myTag, 1, -2, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinus2xPlus1");
                }
            }

            //forward left left

            if (canF || canL)
            {
                // Grid offset (-2, 1): z +1, x -2.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += gridSize;
                checkPos.x -= 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusxMinus", myTag);
                }

                AnyObjects(myTag, -2, 1, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlus1xMinus2");
                }
            }

            //forward right right

            if (canF || canR)
            {
                // Grid offset (2, 1): z +1, x +2.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z += gridSize;
                checkPos.x += 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zPlusxPlus", myTag);
                }

                AnyObjects(myTag, 2, 1, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z > originalPosition.z + 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zPlus1xPlus2");
                }
            }

            //back left left

            if (canB || canL)
            {
                // Grid offset (-2, -1): z -1, x -2.
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= gridSize;
                checkPos.x -= 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxMinus", myTag);
                }

                AnyObjects(myTag, -2, -1, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x < originalPosition.x - 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinus1xMinus2");
                }
            }

            // Back-right-right square, grid offset (2, -1): z -1, x +2.
            if (canB || canR)
            {
                canMove = true;
                checkPos = checkWhat.transform.position;
                checkPos.z -= gridSize;
                checkPos.x += 2 * gridSize;

                if (!IgnoreTerrain)
                {
                    Physics.Raycast(new Vector3(checkPos.x, 50f, checkPos.z), Vector3.down, out terrainHit, 100f, MouseMask);
                    terrainHeight = terrainHit.point.y;
                    canMove = TerrainHeightDif("zMinusxPlus", myTag);
                }

                AnyObjects(myTag, 2, -1, checkPos, ref canMove, lightReason);

                if (canMove)
                {
                    canMove = InLOSRange(myTag, checkPos, 2);
                }

                if (checkPos.z < originalPosition.z - 5.3f || checkPos.x > originalPosition.x + 5.3f)
                {
                    canMove = false;
                }

                if (canMove)
                {
                    playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare(myTag, lightReason, "zMinus1xPlus2");
                }
            }
        }

        // From range three up, whole perimeter rings are lit with only the box limit, with no
        // terrain, object or sight test. k is the x offset and j the z offset. The ring at 3 has
        // 24 squares (7 x 7 minus the inner 5 x 5).
        if (pointsOrRange >= 3 && lightReason != "Movement")
        {
            Debug.Log("got to three");
            for (int k = -3; k <= 3; k++)
            {
                for (int j = -3; j <= 3; j++)
                {
                    // Keeps only the outer edge of the square, since the inner squares were
                    // handled by the earlier passes.
                    if (k == -3 || k == 3 || j == 3 || j == -3)
                    {
                        canMove = true;
                        Debug.Log("got to lightchecking");
                        checkPos = checkWhat.transform.position;
                        checkPos.z += j * gridSize;
                        checkPos.x += k * gridSize;



                        // With gridSize 1 and both the unit and originalPosition at x 0, k = 3
                        // gives x 3, inside ±5.3, so the square is lit. If the unit had already
                        // moved to x 3, the same k reaches x 6 and the square is dropped.
                        if (checkPos.z > originalPosition.z + 5.3f || checkPos.x < originalPosition.x - 5.3f ||
                            checkPos.z < originalPosition.z - 5.3f || checkPos.x > originalPosition.x + 5.3f)
                        {
                            canMove = false;
                        }

                        if (canMove)
                        {
                            // ShowLightOnSquare3Plus takes the z offset j before the x offset k.
                            playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare3Plus(myTag, lightReason, j, k);
                        }

                    }
                }
            }
        }

        // The ring at 4 adds 32 squares (9 x 9 minus 7 x 7). Range above 4 lights nothing further,
        // since no ring beyond 4 is built.
        if (pointsOrRange >= 4 && lightReason != "Movement")
        {
            Debug.Log("got to four");
            for (int k = -4; k <= 4; k++)
            {
                for (int j = -4; j <= 4; j++)
                {
                    if (k == -4 || k == 4 || j == 4 || j == -4)
                    {
                        canMove = true;
                        Debug.Log("got to lightchecking");
                        checkPos = checkWhat.transform.position;
                        checkPos.z += j * gridSize;
                        checkPos.x += k * gridSize;



                        if (checkPos.z > originalPosition.z + 5.3f || checkPos.x < originalPosition.x - 5.3f ||
                            checkPos.z < originalPosition.z - 5.3f || checkPos.x > originalPosition.x + 5.3f)
                        {
                            canMove = false;
                        }

                        if (canMove)
                        {
                            playerChar.GetComponent<DrawBattleIcons>().ShowLightOnSquare3Plus(myTag, lightReason, j, k);
                        }
                    }
                }
            }
        }



    }

    /// <summary>
    /// Returns false only when the ray toward terrainPos first hits a collider named "Cube" or
    /// "tree". No hit, a hit on "Land", or a hit on any other object counts as clear. range is the
    /// ray length in world units, so obstacles farther away than that never block.
    /// </summary>
    private bool InLOSRange(string myTag, Vector3 terrainPos, int range)
    {
        GameObject checkWhat = GameObject.FindWithTag(myTag);
        bool canMove = true;

        // The aim point is raised on the unit: by half the capsule height when the tag is
        // "Player", by the capsule radius for any other tag. Both cases need a CapsuleCollider on
        // the object.
        if (myTag == "Player")
        {
            rayDirection = terrainPos - new Vector3(checkWhat.transform.position.x, 
                checkWhat.transform.position.y + (.5f * checkWhat.GetComponent<CapsuleCollider>().height), 
                checkWhat.transform.position.z);
        }
        else
        {
            rayDirection = terrainPos - new Vector3(checkWhat.transform.position.x,
                checkWhat.transform.position.y + checkWhat.GetComponent<CapsuleCollider>().radius,
                checkWhat.transform.position.z);
        }

        RaycastHit losHit;

        // The ray starts at transform.position itself, while its direction was taken from the
        // raised point. It uses the default raycast layers since no mask is given, and only the
        // first collider hit is examined.
        if (Physics.Raycast(checkWhat.transform.position, rayDirection, out losHit, range))
        {
            if (losHit.collider.gameObject.name != "Land")
            {
                if (losHit.collider.gameObject.name == "Cube")
                {
                    canMove = false;
                    Debug.Log("no line of sight!--cube hit");
                }

                if (losHit.collider.gameObject.name == "tree")
                {
                    canMove = false;
                    Debug.Log("no line of sight!--tree hit");
                }
            }
        }

        return canMove;
    }

    /// <summary>
    /// Passes the keyTurnArray entry at myTurn to TakeTurns while myTurnPoints is above zero; with
    /// zero or fewer points nothing happens.
    /// </summary>
    public void ShowMovementRange()
    {
        if (myTurnPoints > 0) TakeTurns(keyTurnArray[myTurn]);
    }

    /// <summary>
    /// Plays the battle camera clip on the legacy Animation component, waits out its length, then
    /// switches to the close "personal" view.
    /// </summary>
    System.Collections.IEnumerator PauseForAni()
    {
        battleCam1.animation.Play("BattleCamAni");
        yield return new WaitForSeconds(battleCam1.animation["BattleCamAni"].length);

        // The mode and icon changes wait until the clip has finished, so the view switch lines up
        // with the camera's end pose.
        cameraMode = "personal";
        playerChar.GetComponent<DrawBattleIcons>().FarAway(false);
        playerChar.GetComponent<DrawBattleIcons>().CloseIn(true);
        
    }
    /// <summary>
    /// Reverses PauseForAni: hides the icons before playing the same clip, then returns to
    /// "overview" and draws the icons again. Only whoSent 1 hands the turn on through
    /// TurnChanger(0); other values just restore the view.
    /// </summary>
    System.Collections.IEnumerator PauseForOrigAni(int whoSent)
    {
        playerChar.GetComponent<DrawBattleIcons>().DrawIcon(false);
        playerChar.GetComponent<DrawBattleIcons>().CloseIn(false);
        battleCam1.animation.Play("BattleCamAni");
        yield return new WaitForSeconds(battleCam1.animation["BattleCamAni"].length);

        cameraMode = "overview";
        playerChar.GetComponent<DrawBattleIcons>().FarAway(true);
        playerChar.GetComponent<DrawBattleIcons>().DrawIcon(true);

        if (whoSent == 1)
        {
            TurnChanger(0);
        }
    }

    /// <summary>
    /// Glides thisTransform from startPos/startRot to endPos/endRot over time seconds, shows the
    /// battle-start texture, waits five seconds, then returns to the overview view. moving stays
    /// true for the whole glide.
    /// </summary>
    System.Collections.IEnumerator PauseForOrigAni2(int whoSent, Transform thisTransform, Vector3 startPos, 
        Vector3 endPos, Quaternion startRot, Quaternion endRot, float time, string beginBtlType)
    {
        playerChar.GetComponent<DrawBattleIcons>().DrawIcon(false);
        playerChar.GetComponent<DrawBattleIcons>().CloseIn(false);

        moving = true;
        float t = 0;
        // t runs from 0 to 1 at 1/time per second; with time 2 that is 0.5 per second, about 120
        // frames at 60 fps. The last step may push t past 1, but Lerp and Slerp clamp it, so the
        // transform ends exactly on the end pose.
        float rate = 1f / time;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, t);
            thisTransform.rotation = Quaternion.Slerp(startRot, endRot, t);
            // Yielding 0 waits one frame before the next step.
            yield return 0;
        }
        moving = false;

        // An empty battle type falls back to "ENCOUNTER" before it is drawn.
        if (beginBtlType == string.Empty)
        {
            beginBtlType = "ENCOUNTER";
        }
        // Looks up the object named "TextureTools" on each call and draws texture 3 with
        // battleWith and the battle type.
        GameObject.Find("TextureTools").GetComponent<TextureText>().DrawTexture(3, true, battleWith, beginBtlType);

        // Leaves the texture on screen for five seconds before the view changes.
        yield return new WaitForSeconds(5f);

        cameraMode = "overview";
        playerChar.GetComponent<DrawBattleIcons>().FarAway(true);
        playerChar.GetComponent<DrawBattleIcons>().DrawIcon(true);

        if (whoSent == 1)
        {
            TurnChanger(0);
        }
    }

    /// <summary>
    /// Gives the player time to see an attack before the turn moves on. After an attack it plays
    /// particles and a sound at enemyTag, stops the small attack icon after 1.5 s and waits 0.5 s
    /// more; without an attack it only waits 0.5 s. Both paths end in TurnChanger(myTurn).
    /// </summary>
    System.Collections.IEnumerator PauseForHumanSake(bool hasAttacked, string enemyTag = "", string playerTag = "")
    {
        string gameSound = String.Empty;
        if (hasAttacked)
        {
            Debug.Log("I am: " + playerTag + enemyTag);
            // Chooses by the first four characters of the attacker's name, and a name shorter than
            // four characters makes Substring throw. The "wolf" case and the default run the same
            // effects.
            switch (GameObject.FindWithTag(playerTag).name.Substring(0, 4))
            {
                case "wolf":
                    PlayParticleAnimation(defaultAttackParticles, enemyTag, string.Empty);
                    gameSound = "sndBardAttack";
                    GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(gameSound, true);
                    break;
                default:
                    PlayParticleAnimation(defaultAttackParticles, enemyTag, string.Empty);
                    gameSound = "sndBardAttack";
                    GlobalAudio.GetComponent<GlobalSounds>().PlaySounds(gameSound, true);
                    break;
            }
            // The icon stops 1.5 s in, and the turn changes 2 s after the attack began.
            yield return new WaitForSeconds(1.5f);
            playerChar.GetComponent<DrawBattleIcons>().StopTinyAttack();
            yield return new WaitForSeconds(.5f);
        }
        else
        {
            yield return new WaitForSeconds(.5f);

        }


        // Runs on both paths after the delay, so the next turn starts only once the feedback has
        // played.
        TurnChanger(myTurn);
    }

    /// <summary>
    /// Waits 1.5 s, then stops the small attack icon; unlike PauseForHumanSake, no turn change
    /// follows.
    /// </summary>
    System.Collections.IEnumerator PauseForMessage()
    {
        Debug.Log("paused for message");
        yield return new WaitForSeconds(1.5f);

        playerChar.GetComponent<DrawBattleIcons>().StopTinyAttack();
    }
}
