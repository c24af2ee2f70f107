using UnityEngine;

// The player's free-roam controller: KeepStill and the battle switch it off to hold the player still;
// the scene directors read "enabled" as "the player is free to walk and talk".
public class BotControlScript : MonoBehaviour {

}
