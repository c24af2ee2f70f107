/*
 * Two lookup tables keyed by spell name: one holds three numbers per spell, the other an
 * effect-type word. Both hold the same thirteen keys, so a name valid in one is valid in the
 * other. A new spell needs an entry in each.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SpellList : MonoBehaviour 
{
	/// <summary>
	/// Keys must match exactly, including case, spaces and spelling such as "Cumbustible Tango".
	/// Burden and Poison carry a negative second value.
	/// </summary>
	private Dictionary<string, int[]> spellDictionary = new Dictionary<string, int[]>()
	{
			// spellPower (string => weaponVal2, 2 com), fighter weapons
			// damage (string => weaponVal1, 1 str), caster weapons
		// weapon type (0), weapon damage(1), stamina (2)
		{"Burden", 		new int[]{	0, 		-10, 	10	}},
		{"Strength", 	new int[]{	0,		10, 	10	}},
		{"Small Heal",	new int[]{	0, 		20, 	10	}},
		{"Poison", 		new int[]{	0, 		-10, 	10	}},
		{"Antidote", 	new int[]{	0,		 0, 	15	}},
		{"Sedate",		new int[]{	0, 		 4, 	20	}},
		{"Resuscitate",	new int[]{	0, 		20, 	40	}},
		{"Borrow", 		new int[]{	2, 		 0, 	20	}},
		{"Speed", 		new int[]{	0, 		10, 	10	}},
		{"Cumbustible Tango", new int[]{2, 30, 40}},
		{"Amplify", 	new int[]{	0, 		 2, 	20	}},
		{"Harmony", 	new int[]{	0, 		 2, 	20	}},
		{"Radiant Operata", new int[]{4, 	 10, 	20}}
	};
		
#region Weapon Effect Type
	
	private Dictionary<string, string> spellEffectType = new Dictionary<string, string>()
	{
		{"Burden", 		"strength"},
		{"Strength", 	"strength"},
		{"Small Heal", 	"hp"},
		{"Poison", 		"poison"},
		{"Antidote", 	"curative"},
		{"Sedate", 		"stop"},
		{"Resuscitate", 	"resurrect"},
		{"Borrow", 		"steal"},
		{"Speed", 		"speed"},
		{"Cumbustible Tango", "hp"},
		{"Amplify", 	"increase"},
		{"Harmony", 	"personality"},
		{"Radiant Operata", 	"hp"}			
	};
#endregion
	
	
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// Must!!! Be public
	public int[] GetSpellInfo(string spellName)
	{
		// The Dictionary indexer throws KeyNotFoundException for an unknown name. The stored array
		// itself is returned, so writing into it changes the table for later callers.
		return spellDictionary[spellName];
	}

	public string GetSpellEffectInfo(string spellName)
	{
		// Throws KeyNotFoundException for a name not in the table.
		return spellEffectType[spellName];
	}	
}
