/*
 * Builds a tower of random height at scene start: 10 to 16 floors of three blocks, laid out as in
 * MainScene but starting at y = 4. Every block uses zengaMat, or a randomly drawn colourful
 * material when zengaMat is named "Chrome_A". Blocks are named "Zenga" plus their index.
 */
using UnityEngine;

public class RandomCreateBlock : MonoBehaviour
{
    Variable manager;
    public GameObject zenga;
    public GameObject[] zengaSet;
    public Material zengaMat;
    public Material[] zengaMatSet;
    public PhysicMaterial[] physicMat;
    public Material[] jengaColorFulMat;
    public GameObject jengaSet;
    private int height = 4;
    private bool evenNumber;
    private int curZengaCnt;

    void Start()
    {
        manager = GetComponent<Variable>();

        // Integer Range excludes 17, so ran is 10 to 16 and the tower has 30 to 48 blocks, within
        // the 60 slots made below.
        int ran = Random.Range(10, 17);

        curZengaCnt = 3 * ran;

        evenNumber = false;
        zengaSet = new GameObject[60];

        // Set on the template before cloning, so every clone's collider gets physicMat[2].
        zenga.GetComponent<BoxCollider>().material = physicMat[2];

        for (int i = 0; i < curZengaCnt; i++)
        {
            zengaSet[i] = (GameObject)Instantiate(zenga);
            zengaSet[i].transform.parent = jengaSet.transform;
            zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = zengaMat;

            // Random.Range(0, 8) gives 0 to 7, so jengaColorFulMat needs eight entries.
            if (zengaMat.name == "Chrome_A")
            {
                int num = Random.Range(0, 8);
                zengaSet[i].transform.gameObject.GetComponent<MeshRenderer>().material = jengaColorFulMat[num];

                zengaSet[i].transform.gameObject.GetComponent<BoxCollider>().material = physicMat[2];
            }
            
                
            // Example: with ran = 12 there are 36 blocks; the top floor, floor 11, sits at y = 4 +
            // 11 * 3 = 37, at z = -3, 0, 3, because evenNumber flips on every floor.
            if (i % 3 == 0)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, -3);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(-3, height, 0);
                }

                zengaSet[i].gameObject.name = "Zenga" + i.ToString();
            }
            if (i % 3 == 1)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 0);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 0);
                }

                zengaSet[i].gameObject.name = "Zenga" + i.ToString();
            }
            if (i % 3 == 2)
            {
                if (evenNumber)
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(0, height, 3);
                    zengaSet[i].gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
                }
                else
                {
                    zengaSet[i].gameObject.transform.position = new Vector3(3, height, 0);
                }

                zengaSet[i].gameObject.name = "Zenga" + i.ToString();

                height += 3;
                evenNumber = !evenNumber;

            }
        }
    }
}
