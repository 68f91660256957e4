/*
 * Coin store dialog that loads the coinstore interface and wires five callback slots. Slot 0
 * closes the dialog. Slots 1 to 4 only write their own handler name to the Unity log.
 */
using gui;
using input;
using up = update;
using state;
using sfx;

namespace game.screens
{
	public class CoinStore : GameScreen
	{
		public CoinStore( GameMode mode ) : base( mode )
		{
			_inter = _mode.GetGUIManager().GetInterface( "models/gui/interface/coinstore" );
			_inter.AddCallBack( 0, OnCloseClick );
			_inter.AddCallBack( 1, OnBuyCoins1Click );
			_inter.AddCallBack( 2, OnBuyCoins2Click );
			_inter.AddCallBack( 3, OnBuyCoins3Click );
			_inter.AddCallBack( 4, OnEarnCoinsx2Click );
		}
		
		/// <summary>
		/// Removes the interface from the GUI manager by path before base.Dispose, because
		/// base.Dispose disposes and nulls _inter and clears _mode.
		/// </summary>
		public override void Dispose()
		{
			_mode.GetGUIManager().RemoveInterface( "models/gui/interface/coinstore" );
			base.Dispose();
		}
		
		private void OnCloseClick()
		{
			_mode.CloseDialog( this );
		}
		
		/// <summary>
		/// Each of the four buy/earn handlers only logs; no coins change and the dialog stays open.
		/// </summary>
		private void OnBuyCoins1Click()
		{
			UnityEngine.Debug.Log( "OnBuyCoins1Click" );
		}
		
		private void OnBuyCoins2Click()
		{
			UnityEngine.Debug.Log( "OnBuyCoins2Click" );
		}
		
		private void OnBuyCoins3Click()
		{
			UnityEngine.Debug.Log( "OnBuyCoins3Click" );
		}
		
		private void OnEarnCoinsx2Click()
		{
			UnityEngine.Debug.Log( "OnEarnCoinsx2Click" );
		}
	}
}
