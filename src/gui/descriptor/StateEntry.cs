/*
 * Declares StateEntry, an empty class with no members.
 */
namespace gui.descriptor
{
	public class StateEntry
	{
	}
}
