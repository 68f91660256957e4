/*
 * Help dialog whose picture is chosen when it is shown. Show reads an image name from args[0] and
 * fetches the matching entity under the help path. It sizes the image to its texture and positions
 * it relative to the interface. SetPos keeps the image following the interface, and OK closes the
 * dialog.
 */
using gui;
using input;
using UnityEngine;
using up = update;
using state;
using sfx;

namespace game.screens
{
	public class HelpDialog : GameScreen
	{
		private	Visual						_helpImage;
		
		public HelpDialog( GameMode mode ) : base( mode )
		{
			_mode = mode;
			_inter = _mode.GetGUIManager().GetInterface( "models/gui/interface/helpdialog" );
			_inter.AddCallBack( 0, OnOkClick );
		}
		
		public override void Dispose()
		{
			_mode.GetGUIManager().RemoveInterface( "models/gui/interface/helpdialog" );
			base.Dispose();
			// _helpImage is disposed after base.Dispose; this step does not use _mode, which
			// base.Dispose has cleared.
			_helpImage.Dispose();
			_helpImage = null;
		}
		
		public override void Show( params object[]args )
		{
			// Show needs at least one argument, and it must be a string. An empty args array
			// throws before anything is shown.
			string imgName = (string)args[0];
			
			Debug.Log( "(models/gui/interface/help/" + imgName + ")");
			
			_helpImage = (Visual)_mode.GetGUIManager().GetEntity( "models/gui/interface/help/" + imgName );
			
			_helpImage.SetSizeToTexSize();
			// The image is placed 50 units above the interface, at depth 150 in front of the dialog;
			// SetPos keeps it there.
			_helpImage.SetPos( new Vector3( 160.0f, _inter.GetPos().y + 50.0f, 150.0f ) );
			
			_helpImage.Show();
			
			base.Show();
		}
		
		public override void SetPos( Vector3 pos )
		{
			base.SetPos( pos );
			
			// Before Show has run there is no image, so only the interface moves.
			if( _helpImage != null )
			{
				_helpImage.SetPos( new Vector3( 160.0f, _inter.GetPos().y + 50.0f, 150.0f ) );
			}
		}
		
		private void OnOkClick()
		{
			_mode.CloseDialog( this );
		}
	}
}
