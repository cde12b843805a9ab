/*
 * Holds a stage number, block type and time limit behind plain get/set properties; no other code
 * in this class reads or changes them.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
    private int currentStage;
    private int blockType;
    private int limitTime;
    private string mission;

    public int CurrentStage
    {
        get
        {
            return currentStage;
        }

        set
        {
            currentStage = value;
        }
    }

    public int BlockType
    {
        get
        {
            return blockType;
        }

        set
        {
            blockType = value;
        }
    }

    public int LimitTime
    {
        get
        {
            return limitTime;
        }

        set
        {
            limitTime = value;
        }
    }


    void Start()
    {
    }

    void Update()
    {
    }
}
