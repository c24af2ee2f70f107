/*
 * Polls input every frame and runs a one-time pass that records initial personality data. Each
 * frame, Update records whether Space went down on this frame and, while startArrowFlash is set,
 * whether the left mouse button was clicked. While initTestRetrieved is false, it reads the name
 * of the object tagged Player. For each of the four party characters whose name differs from that
 * name, it records four personality checks, each under an "initial" list reference. It then sets
 * the flag so the pass does not repeat.
 */
using UnityEngine;

public partial class SceneDirector : MonoBehaviour {

    // Update is called once per frame
    void Update()
    {

        // GetKeyDown is true only on the frame the key goes down, so pressedSpace is a one-frame
        // pulse that the else branch clears on the next frame.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            pressedSpace = true;
        }
        else
        {
            pressedSpace = false;
        }

        //for testing purposes
        if(startArrowFlash)
        {
            //check for mouse
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("clicked left mouse button");
                // clickedMouse is only set here and never cleared in this method, so after the
                // first click it stays true until other code resets it.
                clickedMouse = true;
            }
        }

        //read in data:
        if(!initTestRetrieved)
        {
            //get initial data!!!
            string testTag = GameObject.FindWithTag("Player").name;
            Debug.Log("GOT TO DATA INPUT!");
            //Fighter initial data listing
            if (testTag != "fighter")
            {
                // Each CheckPersonality call follows its own AddListRef("initial") call on the
                // storage component, so keep the two together in pairs when adding or removing
                // checks.
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFAnger", false, "pFighter", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFLike", false, "pFighter", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFTrust", false, "pFighter", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFHelpful", false, "pFighter", true, true);
                Debug.Log("Fighter initial data listed!");
            }
            // Each comparison is exact and case-sensitive against the Player object's name; for
            // example, a player named "Healer" skips only this block, and the other three blocks
            // run for 12 check calls in total.
            if (testTag != "Healer")
            {
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFAnger", false, "pHealer", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFLike", false, "pHealer", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFTrust", false, "pHealer", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFHelpful", false, "pHealer", true, true);
                Debug.Log("Healer initial data listed!");
            }
            if (testTag != "Bard")
            {
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFAnger", false, "pBard", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFLike", false, "pBard", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFTrust", false, "pBard", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFHelpful", false, "pBard", true, true);
                Debug.Log("Bard initial data listed!");
            }
            if (testTag != "Thief")
            {
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFAnger", false, "pThief", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFLike", false, "pThief", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFTrust", false, "pThief", true, true);
                testData.GetComponent<TestDataStorage>().AddListRef("initial");
                CheckPersonality("checFHelpful", false, "pThief", true, true);
                Debug.Log("Thief initial data listed!");
            }

            // Setting the flag after all the blocks keeps the pass to one frame; without it, the
            // list references and checks would be added again every frame.
            initTestRetrieved = true;
        }
    }
}
