/*
 * Dialog offering to buy a starcake. The buy button asks the user object to buy one. On success it
 * marks the top GUI dirty and closes; on failure it opens the get-coins dialog and stays open.
 */
using gui;
using input;
using up = update;
using state;
using sfx;

namespace game.screens
{
	public class BuyStarcake : GameScreen
	{
		public BuyStarcake( GameMode mode ) : base( mode )
		{
			_inter = _mode.GetGUIManager().GetInterface( "models/gui/interface/buystarcake" );
			_inter.AddCallBack( 0, OnBuyStarcakeClick );
			_inter.AddCallBack( 1, OnOpenShopClick );
			_inter.AddCallBack( 2, OnCloseClick );
		}
		
		public override void Dispose()
		{
			_mode.GetGUIManager().RemoveInterface( "models/gui/interface/buystarcake" );
			base.Dispose();
		}
		
		private void OnBuyStarcakeClick()
		{
			if( _mode.user.BuyStarcake() )
			{
				_mode.MarkTopGUIDirty();
				
				OnCloseClick();
			}
			else
			{
				_mode.ShowGetCoinsDialog();
			}
		}
		
		/// <summary>
		/// Opens the store dialog before closing this one, so the store is requested while this
		/// screen's _mode is still set.
		/// </summary>
		private void OnOpenShopClick()
		{
			_mode.ShowStoreDialog();
			OnCloseClick();
		}
		
		private void OnCloseClick()
		{
			_mode.CloseDialog( this );
		}
	}
}
