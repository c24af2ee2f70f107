/*
 * Keeps test values in four lists that are read back by matching a reference name, an NPC name and
 * a stimulus name. A lookup walks the lists by shared index and returns the first match, or five
 * -1 values when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestDataStorage : MonoBehaviour {
	
	// For passing text cord vars
	private List<string> listRef = new List<string>();
	private List<string> listNPC = new List<string>();
	private List<string> listStim = new List<string>();
	private List<float[]> listValues = new List<float[]>();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// listRef grows separately from the other three lists. Each AddListRef must pair with one
	/// AddToLists, or the shared index in ReturnTestValues goes out of range.
	/// </summary>
	public void AddListRef(string refName)
	{
		listRef.Add(refName);
	}
	
	public void AddToLists(string NPCName, string stimName, float[] valArray)
	{
		listNPC.Add(NPCName);
		listStim.Add(stimName);
		listValues.Add(valArray);
		// Reads indexes 0 to 4, so valArray needs at least five elements.
		Debug.Log(NPCName + stimName + valArray[0] + " " + valArray[1] + " " + valArray[2] + " " + valArray[3] + " " + valArray[4]);
	}
	
	public float[] ReturnTestValues(string refName, string NPCName, string stimName)
	{
		int nInd = -1;
		
		for (int i = 0; i < listRef.Count; i++)
		{
			Debug.Log(listRef[i] + listNPC[i] + listStim[i]);
			// Only the first match is returned; later entries with the same three names are never
			// reached.
			if ((listRef[i] == refName) &&(listNPC[i] == NPCName) && (listStim[i] == stimName))
			{
				nInd = i;
				break;
			}
		}
		
		if (nInd != -1)
		{
			return listValues[nInd];
		}
		
		// else either no Note or incorrect inputs
		float[] tempValueArr = {-1, -1, -1, -1, -1};
		return tempValueArr;
	}
}
