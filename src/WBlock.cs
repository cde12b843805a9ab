/*
 * Tags a block with a blocked flag, a floor number and a cube-or-cylinder shape.
 */
using UnityEngine;

public class WBlock : MonoBehaviour
{
    public enum BlockType
    { 
        eCube,
        eCylinder
    }

    public bool m_bIsBlocked;
    public int floor;

    public BlockType blockType;
}
