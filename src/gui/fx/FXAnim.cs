/*
 * Holds an integer effect type plus an optional wait time and animation name, chosen by
 * constructor.
 */
namespace gui.fx
{
	public class FXAnim
	{
		public FXAnim(int theType)
		{
			type = theType;
		}
		
		public FXAnim(int theType,float theWaitTime)
		{
			type = theType;
			waitTime = theWaitTime;
		}

		public FXAnim(int theType,string theAnim)
		{
			type = theType;
			anim = theAnim;
		}

		public FXAnim(int theType,string theAnim, float playbackOffset)
		{
			type = theType;
			anim = theAnim;
			// The playback offset shares the waitTime field.
			waitTime = playbackOffset;
		}
		public int type;
		public float waitTime;
		public string anim;
	}
}
