/*
 * Base class for dialog screens. It holds the screen's interface, the owning GameMode and a
 * per-screen update category. Subclasses load an interface, bind callbacks, and optionally
 * register hover clips and enter/leave handlers on buttons. Enter and leave each play a sound and
 * a clip, then queue a follow-up clip in _bTA, delayed by the first clip's length. Dispose cancels
 * every timed action queued under the screen's category.
 */
using gui;
using input;
using up = update;
using state;
using sfx;
using UnityEngine;

namespace game.screens
{
	public class GameScreen : IInputInterface
	{
		protected Interface					_inter;
		protected GameMode					_mode;
		/// <summary>
		/// Holds only the most recent follow-up clip action; a new enter or leave replaces it.
		/// </summary>
		protected up.TimedAction			_bTA;
		/// <summary>
		/// Unique category from UpdateManager, so Dispose and IntroComic can stop exactly the timed
		/// actions this screen queued through AddTA.
		/// </summary>
		protected int						_sequenceCategory = -1;
		
		public GameScreen( GameMode mode )
		{
			_mode = mode;
			_sequenceCategory = up.UpdateManager.GetUniqueCat ();
		}
		
		protected void AddAnimsToButton( Interface inter, int id )
		{
			AddAnimsToGO( inter.GetChild( id ).GetGameObject(), 1.0f, 1.0f );
		}
		
		protected void AddAnimsToVisual( Interface inter, int id )
		{
			Visual v = (Visual)inter.GetChild( id );
			
			AddAnimsToGO( v.GetGameObject(), v.GetSize().x, v.GetSize().z );
		}
		
		/// <summary>
		/// Registers clips 6, 1, 3, 12 and 13 with the GUI manager. The enter handler uses 12 then
		/// 3, the leave handler uses 13 then 1, and IntroComic plays 6 as its in clip.
		/// </summary>
		protected void AddAnimsToGO( GameObject go, float w, float h )
		{
			AddAnimToGO( go, 6, w, h, false );
			AddAnimToGO( go, 1, w, h, false );
			AddAnimToGO( go, 3, w, h, false );
			AddAnimToGO( go, 12, w, h, false );
			// Only the last registration passes stop, so the GameObject's animation is stopped
			// once after all five clips are added.
			AddAnimToGO( go, 13, w, h, true );
		}
		
		protected void AddAnimToVisual( Visual v, int anim, bool stop )
		{   
			AddAnimToGO( v.GetGameObject(), anim, v.GetSize().x, v.GetSize().z, stop );
		}
		
		protected void AddAnimToGO( GameObject go, int anim, float w, float h, bool stop )
		{
			_mode.GetGUIManager().AddAnimToGO( go, anim, w, h );
			
			if( stop )
			{
				go.animation.Stop();
			}
		}
		
		protected void AddActionsToButton( Button b )
		{
			// Action 3 is bound to enter and action 2 to leave; each receives the button itself as
			// its single argument.
			b.SetOnAction( 3, new System.Action<Button>( OnButtonEnter ), new object[] { b } );
			b.SetOnAction( 2, new System.Action<Button>( OnButtonLeave ), new object[] { b } );
		}
		
		protected virtual void OnButtonEnter( Button b )
		{
			if( b.downSFX != null )
			{
				_mode.PlaySFX( b.downSFX );
			}
			else
			{
				_mode.PlaySFX( _mode.buttonDownArrowSFX );
			}
			
			// PlayAnim returns a duration used as the delay for the follow-up. For example, a
			// returned 0.3 starts clip 3 about 0.3 s later.
			float time = b.PlayAnim( _mode.GetGUIManager().GetClipName( 12 ) );
			
			// Cancels a pending follow-up from an earlier enter or leave. Otherwise a quick enter
			// then leave could let the stale clip start after the new one.
			StopBTA();
			
			// Start the selected animation
			_bTA = new up.TimedAction( new System.Func<string, float>( b.PlayAnim ), new object[] { _mode.GetGUIManager().GetClipName( 3 ) } );
			AddTA( _bTA, time );
		}
		
		protected virtual void OnButtonLeave( Button b )
		{
			// Buttons flagged leaveOnClick play the click sound (fallback buttonUpArrowSFX); other
			// buttons play the up sound (fallback buttonUpSFX).
			if( b.leaveOnClick )
			{
				if( b.clickSFX != null )
				{
					_mode.PlaySFX( b.clickSFX );
				}
				else 
				{
					_mode.PlaySFX( _mode.buttonUpArrowSFX );
				}
			}
			else
			{
				if( b.upSFX != null )
				{
					_mode.PlaySFX( b.upSFX );
				}
				else
				{
					_mode.PlaySFX( _mode.buttonUpSFX );
				}
			}
			
			float time = b.PlayAnim( _mode.GetGUIManager().GetClipName( 13 ) );
			
			StopBTA();
			
			// Start the idle animation
			_bTA = new up.TimedAction( new System.Func<string, float>( b.PlayAnim ), new object[] { _mode.GetGUIManager().GetClipName( 1 ) } );
			AddTA( _bTA, time );
		}
		
		private void StopBTA()
		{
			if( _bTA != null )
			{
				_mode.GetUpdateMgr().StopTimedAction( _bTA );
				_bTA = null;
			}
		}
		
		protected void ResumeAnimRandomPan( GameObject go, string anim )
		{
			go.animation.Play();
			// Restarts the animation, then moves its clip time to a random point between 0 and the
			// clip's length.
			go.animation[ anim ].time = UnityEngine.Random.Range( 0.0f, go.animation[ anim ].length );
		}
		
		// Virtual
		public virtual void Dispose()
		{
			// After this, _mode is null. Subclass Dispose overrides must call the GUI manager
			// before calling base.Dispose, as every screen here does.
			_mode.GetUpdateMgr().StopTimedActions( _sequenceCategory );
			_sequenceCategory = -1;
			
			_mode = null;
			
			if( _inter != null )
			{
				_inter.Dispose();
				_inter = null;
			}
		}
		
		protected void SetTransformScale( Transform t, float scale )
		{
			t.localScale = new Vector3( scale, scale, scale );
		}
		
		protected void AddTA( up.TimedAction ta, float t )
		{
			// Without an explicit category, the action goes under this screen's category, so
			// Dispose will cancel it.
			AddTA( ta, t, _sequenceCategory );
		}
		
		protected void AddTA( up.TimedAction ta, float t, int category )
		{
			_mode.GetUpdateMgr().AddTimedAction( ta, t, category );
		}
		
		// Virtual
		public virtual gui.Entity DoTouch( TouchPhase phase, int fId, Vector3 hitPoint, bool multiTouchBegan, ref bool hitEntity )
		{
			// A touch that starts a multi-touch is dropped here and never reaches the interface.
			if( multiTouchBegan )
			{
				return null;
			}
			
			return _inter.DoTouch( phase, fId, hitPoint, ref hitEntity );
		}
		
		// Virtual
		public virtual void SetPos( Vector3 pos )
		{
			_inter.SetPos( pos );
		}
		
		// Virtual
		public virtual void Show( params object[]args )
		{
			_inter.Show();
		}
		
		// Virtual
		public virtual void Hide()
		{
			_inter.Hide();
		}
	}
}
