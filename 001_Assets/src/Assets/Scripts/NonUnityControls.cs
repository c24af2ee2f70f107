using UnityEngine;

// Switched on for the player only (SceneDirector's Awake); nothing else reaches it.
public class NonUnityControls : MonoBehaviour {

}
