/*
 * One touch step: phase, finger, point, multi-touch start, hit flag.
 */
using UnityEngine;

namespace input
{
	public interface IInputInterface
	{
		gui.Entity DoTouch( TouchPhase phase, int fId, Vector3 hitPoint, bool multiTouchBegan, ref bool hitEntity );
	}
}
