/*
 * Quit-confirmation dialog. Yes marks the screen as quitting, hides and deactivates button 0, and
 * asks the mode to exit the application. No unloads the interface assets, clears the mode's
 * exitDialog reference and closes the dialog. Both buttons get the shared GameScreen animations
 * and enter/leave handlers.
 */
using gui;
using input;
using UnityEngine;
using up = update;
using state;
using sfx;

namespace game.screens
{
	public class Exit : GameScreen
	{
		/// <summary>
		/// Set only by OnYesClicked; once true, leave events no longer play sounds or animations.
		/// </summary>
		bool							_appQuit;
		
		public Exit( GameMode mode ) : base( mode)
		{
			_inter = _mode.GetGUIManager().GetInterface( "models/gui/interface/exit" );
			_inter.AddCallBack( 0, OnYesClicked );
			_inter.AddCallBack( 1, OnNoClicked );
			
			AddAnimsToButton( _inter, 0 );
			AddAnimsToButton( _inter, 1 );
			
			AddActionsToButton( (Button)_inter.GetChild( 0 ) );
			AddActionsToButton( (Button)_inter.GetChild( 1 ) );
		}
		
		public override void Dispose()
		{
			_mode.GetGUIManager().RemoveInterface( "models/gui/interface/exit" );
			// Disposing and nulling _inter here means the null check in base.Dispose skips a
			// second dispose of the same interface.
			_inter.Dispose();
			_inter = null;
			
			base.Dispose();
		}
		
		protected override void OnButtonLeave( Button b )
		{
			// After Yes, the leave handler of the hidden button is skipped, so no click sound or
			// idle clip is started during exit.
			if( _appQuit )
			{
				return;
			}
			
			base.OnButtonLeave( b );
		}
		
		public void UnloadAssets( gui.Manager mgr )
		{
			_inter.UnloadAssets( mgr );
		}
		
		public bool Click( Vector3 hitPoint )
		{
			return _inter.Click( hitPoint );
		}
		
		private void OnYesClicked()
		{
			_appQuit = true;
			_inter.GetChild( 0 ).Hide();
			_inter.GetChild( 0 ).SetFlag( 1 );	// Make this button inactive
			
			_mode.ExitApplication();
		}
		
		public void OnNoClicked()
		{
			UnloadAssets( _mode.GetGUIManager() );
			_mode.exitDialog = null;
			
			_mode.CloseDialog( this );	
		}
	}
}
