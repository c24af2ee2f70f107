using UnityEngine;

public class KeepStill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeMotion(bool stayStill)
    {
        if (stayStill == true)
        {
            // Speed drops to 0 before the controller is disabled, so the animator stops walking.
            // When re-enabled, BotControlScript drives Speed again.
            this.GetComponent<Animator>().SetFloat("Speed", 0f);
            this.GetComponent<BotControlScript>().enabled = false;
        }
        else
        {
            this.GetComponent<BotControlScript>().enabled = true;
        }
    }
}
