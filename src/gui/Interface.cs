/*
 * Builds a GUI interface from a text asset, one child entity per line, and routes touches and
 * clicks to the first child button under the point. Callbacks are indexed like the children, so a
 * callback's id is its button's position in the model. DoTouch tracks which button each finger
 * holds from frame to frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace gui
{
	public class Interface
	{
		private List<Entity>				_children = new List<Entity>();
		private Action[]					_callBacks;
		private Dictionary<int, Button>		_held = new Dictionary<int, Button>();	// by finger
		private TextAsset					_asset;
		private Vector3						_pos;
		
		// One model line a child, in callback-id order.
		public Interface( TextAsset asset )
		{
			_asset = asset;
			
			foreach( string line in asset.text.Split( '\n', StringSplitOptions.RemoveEmptyEntries ) )
			{
				_children.Add( Entity.Parse( line, this ) );
			}
			// AddCallBack with an id at or past the child count throws.
			_callBacks = new Action[ _children.Count ];
		}
		
		public void AddCallBack( int id, Action callBack )
		{
			_callBacks[ id ] = callBack;
		}
		
		public Entity GetChild( int id )
		{
			return _children[ id ];
		}
		
		public Vector3 GetPos()
		{
			return _pos;
		}
		
		public void SetPos( Vector3 pos )
		{
			_pos = pos;
			_children.ForEach( e => e.Place() );
		}
		
		public void Show()
		{
			_children.ForEach( e => e.Show() );
		}
		
		public void Hide()
		{
			_children.ForEach( e => e.Hide() );
		}
		
		public void Dispose()
		{
			_children.ForEach( e => e.Dispose() );
			// After Dispose, every method that reads _children throws; DoTouch's null check covers
			// a callback that disposes this interface.
			_children = null;
		}
		
		public void UnloadAssets( Manager mgr )
		{
			Resources.UnloadAsset( _asset );
		}
		
		public bool Click( Vector3 hitPoint )
		{
			return RunCallBack( HitButton( hitPoint ) );
		}
		
		// Began on a button enters it; moving off or cancelling leaves it; ending on it runs its
		// callback, then leaves it unless the callback disposed this interface.
		public Entity DoTouch( TouchPhase phase, int fId, Vector3 hitPoint, ref bool hitEntity )
		{
			Button b = HitButton( hitPoint );
			Button held;
			
			_held.TryGetValue( fId, out held );
			hitEntity = b != null;
			
			if( phase == TouchPhase.Began && b != null )
			{
				_held[ fId ] = b;
				b.DoAction( 3 );
			}
			else if( held != null && ( held != b || phase >= TouchPhase.Ended ) )
			{
				_held.Remove( fId );
				
				if( held == b && phase == TouchPhase.Ended )
				{
					RunCallBack( b );
				}
				if( _children != null )
				{
					held.DoAction( 2 );
				}
			}
			return b;
		}
		
		private Button HitButton( Vector3 p )
		{
			return (Button)_children.Find( e => e is Button && e.Hit( p ) );
		}
		
		private bool RunCallBack( Button b )
		{
			Action callBack = b == null ? null : _callBacks[ _children.IndexOf( b ) ];
			
			if( callBack != null )
			{
				callBack();
			}
			return callBack != null;
		}
	}
}
