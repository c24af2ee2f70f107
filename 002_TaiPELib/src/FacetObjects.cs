/*
 * Class defines several facets (traits) for a character.
 */

public class FacetObjects {
	/// <summary>
	/// Reads "none" until a name is assigned.
	/// </summary>
	public string fName = "none"; //name (doesn't have to be single word)
	public int fNumber; //database number is formally a trait index
	/// <summary>
	/// Uses the 0 to 100 scale that tblValues updates are clamped to.
	/// </summary>
	public float fValue; //empirical value (0-100)
	
	public float fCorrelationModifier; //how much another facet of opposite valence is impacted
	public float fElasticity; //controls how hard it might be for random effects to impact this value
	public bool fPosNeg; //true if correlates with positive values, false if with negatives (opposites attract)
	
}
