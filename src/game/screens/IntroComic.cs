/*
 * Intro comic screen. Show starts a timed script of sound effects and, around 10 s in, enables and
 * animates the Next button (child 1), which starts flagged and at scale 0. Clicks or taps that
 * miss interface entities are counted, and the third one skips ahead: it enables the button, plays
 * its idle clip, jumps the comic clip to 12 s and cancels all queued actions. Next runs a level
 * transition whose callback unloads the comic, shows level select and hides the comic.
 */
using gui;
using input;
using UnityEngine;
using up = update;
using state;
using sfx;

namespace game.screens
{
	public class IntroComic : GameScreen
	{
		/// <summary>
		/// The skip check is an equality test against 3. After OnAnimFinished sets the count to 3,
		/// the next tap makes 4, so a skip can no longer happen.
		/// </summary>
		int _numClicks = 0;
		
		public IntroComic( GameMode mode ) : base( mode )
		{
			_inter = _mode.GetGUIManager().GetInterface( "models/gui/interface/introcomic" );
			_inter.AddCallBack( 1, OnPlayClicked );
			
			AddAnimsToButton( _inter, 1 );
			
			AddActionsToButton( (Button)_inter.GetChild( 1 ) );
		}
		
		public override void Dispose()
		{
			_mode.GetGUIManager().RemoveInterface( "models/gui/interface/introcomic" );
			_inter.Dispose();
			_inter = null;
			
			base.Dispose();
		}
		
		public override void Show( params object[] args )
		{
			_inter.Show();
			
			Button nextButton = (Button)_inter.GetChild( 1 );
			
			// Sets flag 1, the flag Exit uses to make a button inactive; EnableNextButton clears
			// it at 9.9 s or on a skip.
			nextButton.SetFlag( 1 );
			SetTransformScale( nextButton.GetGameObject().transform, 0.0f );
			
			_mode.PlaySFX( _mode.introComicSleepingSFX );
			
			AddTA( new up.TimedAction( new System.Func<sfx.lookup.SFXEvent, sfx.playback.Channel>( _mode.PlaySFX ),
				new object[] { _mode.introComicSinisterSneakSFX } ), 2.6f );
			AddTA( new up.TimedAction( new System.Func<sfx.lookup.SFXEvent, sfx.playback.Channel>( _mode.PlaySFX ),
				new object[] { _mode.introComicTractorBeamButtonSFX } ), 5.55f );
			AddTA( new up.TimedAction( new System.Func<sfx.lookup.SFXEvent, sfx.playback.Channel>( _mode.PlaySFX ),
				new object[] { _mode.introComicTractorBeamSFX } ), 5.75f );
			AddTA( new up.TimedAction( new System.Func<sfx.lookup.SFXEvent, sfx.playback.Channel>( _mode.PlaySFX ),
				new object[] { _mode.introComicEvilLaughSFX } ), 6.6f );
			AddTA( new up.TimedAction( new System.Func<sfx.lookup.SFXEvent, sfx.playback.Channel>( _mode.PlaySFX ),
				new object[] { _mode.introComicFlyAwaySFX } ), 7.75f );
			
			string inAnim = _mode.GetGUIManager().GetClipName( 6 );
			string idleAnim = _mode.GetGUIManager().GetClipName( 1 );
			
			// Timeline from this value: button enabled at 9.9 s, in clip and spawn sound at 10.0
			// s, count forced to 3 at 10.4 s, idle clip at 10.8 s.
			float timeToAnimEnd = 10.0f;
			
			AddTA( new up.TimedAction( EnableNextButton ), timeToAnimEnd - 0.1f );
			AddTA( new up.TimedAction( new System.Func<string, float>( nextButton.PlayAnim ), new object[] { inAnim } ), timeToAnimEnd );
			
			AddTA( new up.TimedAction( new System.Func<sfx.lookup.SFXEvent, sfx.playback.Channel>( _mode.PlaySFX ), new object[] { _mode.spawnerSpawnSFX } ), timeToAnimEnd ); 
			AddTA( new up.TimedAction( new System.Func<string, float>( nextButton.PlayAnim ), new object[] { idleAnim } ), timeToAnimEnd + 0.8f );
			// Queued before the 10.8 s idle clip but fires earlier at 10.4 s; from then on taps
			// only go to the interface.
			AddTA( new up.TimedAction( OnAnimFinished ), timeToAnimEnd + 0.4f );
		}
		
		private void OnAnimFinished()
		{
			_numClicks = 3;
		}
		
		private void EnableNextButton()
		{
			Button nextButton = (Button)_inter.GetChild( 1 );
			
			nextButton.ClearFlag( 1 );
		}
		
		public bool Click( Vector3 hitPoint )
		{
			// Click and DoTouch share the same skip logic, and both add to one counter. A click
			// here and a tap in DoTouch together count toward the third.
			_numClicks++;
			
			if( _numClicks == 3 )
			{
				EnableNextButton();
				
				Button nextButton = (Button)_inter.GetChild( 1 );
				string idleAnim = _mode.GetGUIManager().GetClipName( 1 );
				
				nextButton.PlayAnim( idleAnim );
				
				// Jumps the comic clip past the end of the 10 s script.
				_inter.GetChild( 0 ).GetGameObject().animation[ "intro_comic_in" ].time = 12.0f;
				
				// Cancels every remaining queued sound and button action, including the in clip
				// and OnAnimFinished.
				_mode.GetUpdateMgr().StopTimedActions( _sequenceCategory );
				
				// A skipping click is reported as handled and is not passed to the interface.
				return true;
			}
			
			return _inter.Click( hitPoint );
		}
		
		// Virtual
		public override gui.Entity DoTouch( TouchPhase phase, int fId, Vector3 hitPoint, bool multiTouchBegan, ref bool hitEntity )
		{
			// Base returns null for a multi-touch start or when no entity was hit. Only then does
			// a Began phase count toward the skip.
			Entity e = base.DoTouch( phase, fId, hitPoint, multiTouchBegan, ref hitEntity );
			
			if( e != null )
			{
				return e;
			}

			if( phase == TouchPhase.Began )
			{
				_numClicks++;
				
				if( _numClicks == 3 )
				{
					EnableNextButton();
					
					Button nextButton = (Button)_inter.GetChild( 1 );
					string idleAnim = _mode.GetGUIManager().GetClipName( 1 );
					
					nextButton.PlayAnim( idleAnim );
					
					_inter.GetChild( 0 ).GetGameObject().animation[ "intro_comic_in" ].time = 12.0f;
					
					_mode.GetUpdateMgr().StopTimedActions( _sequenceCategory );
				}
			}
			
			return null;
		}
		
		private void OnPlayClicked()
		{
			// The level transition runs DoOnPlayClicked as its completion action, so unloading
			// happens inside the transition, not on the click itself.
			_mode.DoLevelTransitionIn( _mode.levelTransCircle, new Vector3( 302.0f, 700.0f, 151.0f ), new up.TimedAction( DoOnPlayClicked ) );
		}
		
		private void DoOnPlayClicked()
		{
			// Unloads the assets first, then shows level select, then hides the comic.
			_mode.UnloadIntroComicAssets();
			_mode.ShowLevelSelect();
			_mode.HideIntroComic();
			
			Debug.Log( "DoOnPlayClicked" );
		}

		public void UnloadAssets( gui.Manager mgr )
		{
			_inter.UnloadAssets( mgr );
		}
	}
}
