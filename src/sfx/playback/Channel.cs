/*
 * Plays each event's clip on one AudioSource and returns itself.
 */
using sfx.lookup;
using UnityEngine;

namespace sfx.playback
{
	public class Channel
	{
		private AudioSource					_source = new AudioSource();
		
		public Channel Play( SFXEvent e )
		{
			_source.clip = e.clip;
			_source.Play();
			return this;
		}
	}
}
