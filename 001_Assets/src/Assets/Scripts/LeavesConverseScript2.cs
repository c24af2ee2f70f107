/*
 * Tells the object named SceneDirector when the player enters this trigger (code 3, false) or
 * leaves it (code 2, true). Objects with any other tag are only logged.
 */
using UnityEngine;

public class LeavesConverseScript2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit(Collider other)
    {
        Debug.Log("collided with " + other.gameObject);
        int con = 2;
        if (other.gameObject.tag == "Player")
        {
            // The director is looked up by name on every exit, so a scene without an object called
            // SceneDirector raises a null reference here.
            GameObject.Find("SceneDirector").GetComponent<SceneDirector>().LeavesConverse(con, true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("collided with " + other.gameObject);
        int con = 3;
        if (other.gameObject.tag == "Player")
        {
            GameObject.Find("SceneDirector").GetComponent<SceneDirector>().LeavesConverse(con, false);
        }
    }
}
