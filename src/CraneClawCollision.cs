/*
 * Handles the crane claw's contacts. Touching an object named Right or Left blocks further motion
 * that way and hides that button on the CraneMovement two levels up. An empty claw touching a
 * Container carries it, and a loaded claw touching ContainerPositionObj drops it at a fixed spot.
 * The first drop uses one spot, while any later drop uses a second spot, stops all crane motion
 * and shows level success after two seconds.
 */
using UnityEngine;
using System.Collections;

public class CraneClawCollision : MonoBehaviour {

    private CraneMovement Parent;
    private bool isLoaded;
    private int count;
    private GameObject container;
	// Use this for initialization
	void Start () {
        // The claw must sit exactly two levels under the CraneMovement object.
        Parent = gameObject.transform.parent.parent.GetComponent<CraneMovement>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnCollisionEnter(Collision ColObj)
    {
        print (ColObj.gameObject.name);
        if (ColObj.gameObject.name == "Right")
        {
            Parent.canMoveRight = false;
            Parent.canMoveLeft = true;
            Parent.turnRightBtn.SetActive(false);
            Parent.turnRight = false;
        }
        if (ColObj.gameObject.name == "Left")
        {
            Parent.canMoveLeft = false;
            Parent.canMoveRight = true;
            Parent.turnLeftBtn.SetActive(false);
            Parent.turnLeft = false;
        }

        if (ColObj.gameObject.name == "Container" && !isLoaded)
        {
            isLoaded = true; 
            count++;
            container = ColObj.gameObject;
            // Parenting makes the container follow the claw at a local offset of -92.7 on z and a
            // roll of -90.
            ColObj.transform.parent = gameObject.transform;
            ColObj.transform.localPosition = new Vector3(0, 0, -92.7f);
            container.transform.localEulerAngles = new Vector3(0,0, -90);
        }
        if (ColObj.gameObject.name == "ContainerPositionObj" && isLoaded)
        {
            container.transform.parent = null;
            if (count == 1)
            {
                container.transform.position = new Vector3(-1873.5f, 5.1f, 22.4f);
                container.transform.eulerAngles = new Vector3(-90, -89.1601f, 0);
            }
            else
            {
                container.transform.position = new Vector3(-1881.64f, 5.1f, 22.4f);
                container.transform.eulerAngles = new Vector3(-90, -89.1601f, 0);
                Parent.GetComponent<CraneMovement>().moveRight = false;
                Parent.GetComponent<CraneMovement>().moveLeft = false;
                Parent.GetComponent<CraneMovement>().turnLeft = false;
                Parent.GetComponent<CraneMovement>().turnRight = false;
                Parent.GetComponent<CraneMovement>().clawup = false;
                Parent.GetComponent<CraneMovement>().clawdown = false;
                StartCoroutine("CallLevelSuccess");
            }  
            // Clearing isLoaded lets the claw pick up another container.
            isLoaded = false;
        }

    }


    IEnumerator CallLevelSuccess()
    {
        // UnlockedLevel is set to 6 before the two-second wait, so it is stored even if the scene
        // changes during the wait.
        PlayerPrefs.SetInt ("UnlockedLevel",6);
        yield return new WaitForSeconds(2f);
        GameObject.Find("GameManager").GetComponent<ShipGameManager>().ShowLevelSuccess();
    }
}
