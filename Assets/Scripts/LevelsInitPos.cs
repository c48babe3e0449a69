/*
 * Places the truck at the start point for the selected level. It turns on the matching child of
 * "LevelsPositions" (index level minus one) and moves Truck to the object named "CubeLevel" plus
 * the level number, such as CubeLevel4 for level 4.
 */
using UnityEngine;

public class LevelsInitPos : MonoBehaviour
{

    public GameObject Truck;
    public GameObject[] BackWheels;
    public GameObject[] Tyres;
    private int levelNumber;
    // Use this for initialization
    void Start()
    {
        levelNumber = PlayerPrefs.GetInt("Selected Level");
        GameObject.Find("LevelsPositions").transform.GetChild(levelNumber - 1).gameObject.SetActive(true);
        print("selected Level is ?? " + levelNumber);
        Truck.transform.position = GameObject.Find("CubeLevel" + levelNumber).transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
