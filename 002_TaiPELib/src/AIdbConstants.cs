namespace TaiPE_Build
{
	// Constants of the personality database build; AICharInfo holds one.
	public class AIdbConstants
	{
	}
}
