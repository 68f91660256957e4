/*
 * Holds a clip name that Channel.Play hands to its AudioSource.
 */
namespace sfx.lookup
{
	public class SFXEvent
	{
		public string						clip;
		
		public SFXEvent( string clip )
		{
			this.clip = clip;
		}
	}
}
