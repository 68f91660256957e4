/*
 * Runs the game mode: Start loads the transition circle and shows the intro comic. Each Update
 * first advances the timed actions, then opens the exit dialog on Escape, routes touches and
 * clicks, and logs the coin and starcake counts once if they were marked dirty. Dialogs form a
 * stack, and touches go only to the top dialog, or to the intro comic when the stack is empty.
 * Screens call back in to open or close dialogs, play sounds and schedule work on the shared
 * UpdateManager.
 */
using System.Collections.Generic;
using game.screens;
using gui;
using sfx.lookup;
using sfx.playback;
using state;
using UnityEngine;
using up = update;

namespace game
{
	public class GameMode : MonoBehaviour
	{
		public User							user = new User();
		public Exit							exitDialog;
		public Visual						levelTransCircle;
		public SFXEvent						buttonDownArrowSFX = new SFXEvent( "button_down_arrow" );
		public SFXEvent						buttonUpArrowSFX = new SFXEvent( "button_up_arrow" );
		public SFXEvent						buttonUpSFX = new SFXEvent( "button_up" );
		public SFXEvent						introComicSleepingSFX = new SFXEvent( "intro_comic_sleeping" );
		public SFXEvent						introComicSinisterSneakSFX = new SFXEvent( "intro_comic_sinister_sneak" );
		public SFXEvent						introComicTractorBeamButtonSFX = new SFXEvent( "intro_comic_tractor_beam_button" );
		public SFXEvent						introComicTractorBeamSFX = new SFXEvent( "intro_comic_tractor_beam" );
		public SFXEvent						introComicEvilLaughSFX = new SFXEvent( "intro_comic_evil_laugh" );
		public SFXEvent						introComicFlyAwaySFX = new SFXEvent( "intro_comic_fly_away" );
		public SFXEvent						spawnerSpawnSFX = new SFXEvent( "spawner_spawn" );
		private Manager						_guiMgr = new Manager();
		private up.UpdateManager			_updateMgr = new up.UpdateManager();
		private Channel						_channel = new Channel();
		private IntroComic					_introComic;
		private List<GameScreen>			_dialogs = new List<GameScreen>();	// the last is on top
		private bool						_topGUIDirty;
		
		public void Start()
		{
			levelTransCircle = (Visual)_guiMgr.GetEntity( "models/gui/fx/levelTransCircle" );
			// AddAnimToGO also plays the clip at once, so the circle's object starts its in clip
			// here.
			_guiMgr.AddAnimToGO( levelTransCircle.GetGameObject(), 6, levelTransCircle.GetSize().x, levelTransCircle.GetSize().z );
			
			_introComic = new IntroComic( this );
			_introComic.Show();
		}
		
		public void Update()
		{
			// Timed actions run before any input of this frame, so an action due now sees the
			// dialog stack as the previous frame left it.
			_updateMgr.Update( Time.deltaTime );
			
			if( Input.GetKeyDown( KeyCode.Escape ) && exitDialog == null )
			{
				exitDialog = new Exit( this );
				ShowDialog( exitDialog );
			}
			
			foreach( Touch t in Input.touches )
			{
				// The top is picked again for each touch, so if one touch closes a dialog, the
				// next touch in the same frame goes to the one beneath.
				GameScreen top = _dialogs.Count > 0 ? _dialogs[ _dialogs.Count - 1 ] : _introComic;
				bool hitEntity = false;
				
				if( top != null )
				{
					// multiTouchBegan is true only for a Began touch in a frame with two or more
					// touches; hitEntity is reset for each touch and not read afterwards.
					top.DoTouch( t.phase, t.fingerId, t.position, t.phase == TouchPhase.Began && Input.touches.Length > 1, ref hitEntity );
				}
			}
			
			if( Input.GetMouseButtonDown( 0 ) )
			{
				if( exitDialog != null )
				{
					exitDialog.Click( Input.mousePosition );
				}
				else if( _introComic != null )
				{
					_introComic.Click( Input.mousePosition );
				}
			}
			
			if( _topGUIDirty )
			{
				_topGUIDirty = false;
				Debug.Log( "top GUI: " + user.coins + " coins, " + user.starcakes + " starcakes" );
			}
		}
		
		public Manager GetGUIManager()
		{
			return _guiMgr;
		}
		
		public up.UpdateManager GetUpdateMgr()
		{
			return _updateMgr;
		}
		
		public Channel PlaySFX( SFXEvent e )
		{
			return _channel.Play( e );
		}
		
		public void MarkTopGUIDirty()
		{
			_topGUIDirty = true;
		}
		
		// The screen is 320 x 480 with y up; a smaller z is nearer.
		public void ShowDialog( GameScreen dialog, params object[] args )
		{
			// Show runs before SetPos, and the dialog joins the stack last, which makes it the top
			// for touches.
			dialog.Show( args );
			dialog.SetPos( new Vector3( 160.0f, 240.0f, 200.0f ) );
			_dialogs.Add( dialog );
		}
		
		public void ShowGetCoinsDialog()
		{
			ShowDialog( new CoinStore( this ) );
		}
		
		public void ShowStoreDialog()
		{
			ShowDialog( new CoinStore( this ) );
		}
		
		public void CloseDialog( GameScreen dialog )
		{
			_dialogs.Remove( dialog );
			dialog.Dispose();
		}
		
		public void ExitApplication()
		{
			Application.Quit();
		}
		
		// The circle's in clip covers the screen; then the action runs and the circle goes away.
		// Category 0 is the mode's own: GetUniqueCat never gives it to a screen.
		public void DoLevelTransitionIn( Visual circle, Vector3 pos, up.TimedAction ta )
		{
			circle.SetPos( pos );
			circle.Show();
			
			float t = circle.PlayAnim( _guiMgr.GetClipName( 6 ) );
			
			// Both actions are due at the same time t, and UpdateManager's stable ordering runs ta
			// before the hide because ta was added first.
			_updateMgr.AddTimedAction( ta, t, 0 );
			_updateMgr.AddTimedAction( new up.TimedAction( circle.Hide ), t, 0 );
		}
		
		public void UnloadIntroComicAssets()
		{
			// Must run before HideIntroComic, which sets _introComic to null.
			_introComic.UnloadAssets( _guiMgr );
		}
		
		public void ShowLevelSelect()
		{
			_guiMgr.GetInterface( "models/gui/interface/levelselect" ).Show();
		}
		
		public void HideIntroComic()
		{
			// With _introComic null, touches with no dialog open and clicks with no exit dialog go
			// nowhere.
			_introComic.Hide();
			_introComic.Dispose();
			_introComic = null;
		}
	}
}
