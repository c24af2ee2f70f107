/*
 * Holds two fixed lookup tables keyed by item name. One gives a type code and an amount, and the
 * other gives an effect category. Both getters index the dictionary directly, so an unknown name
 * throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemList : MonoBehaviour {

    // create a dictionary of items
    // type: 1-Stat Boost
    //       2-Sustained Effect
    private Dictionary<string, int[]> itemDictionary = new Dictionary<string, int[]>
    {
        { "Healing Bandages", new int[] { 1, 30 } },
        { "Healing Potion", new int[] { 2, 20 } },
        { "Poison Spray", new int[] { 2, -10 } },
        { "Poison Potion", new int[] { 2, -10 } },
        { "Antidote Infusion", new int[] { 1, 0 } },
        { "Antidote Potion", new int[] { 1, 0 } },
        { "Sleeping Tablets", new int[] { 1, 4} }
    };

    /// <summary>
    /// The keys must match those in itemDictionary, since callers are expected to look up the same
    /// name in both.
    /// </summary>
    private Dictionary<string, string> itemEffectType = new Dictionary<string, string>
    {
        { "Healing Bandages", "hp" },
        { "Healing Potion", "hp" },
        { "Poison Spray", "poison" },
        { "Poison Potion", "poison" },
        { "Antidote Infusion", "curative" },
        { "Antidote Potion", "curative" },
        { "Sleeping Tablets", "stop" }
    };

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The stored array itself is returned, so a caller that changes its elements changes the table
    /// for every later lookup.
    /// </summary>
    public int[] GetItemInfo(string itemName)
    {
        return itemDictionary[itemName];
    }

    public string GetItemEffectInfo(string itemName)
    {
        return itemEffectType[itemName];
    }
}
