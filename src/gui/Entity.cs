/*
 * Builds a GUI element from one model line: an inactive GameObject named by the line, placed at an
 * offset from its interface and scaled to its size, with the remaining fields passed to the
 * subclass. Place reapplies the offset, while activity and flags decide whether Hit accepts a
 * touch.
 */
using System.Globalization;
using UnityEngine;

namespace gui
{
	public abstract class Entity
	{
		protected GameObject				_go;
		protected Vector3					_size;	// width in x, height in z
		private Vector3						_pos;	// relative to the interface
		private Interface					_inter;
		private int							_flags;
		
		// A model line: kind name x y z width height, then key=value fields of the kind.
		public static Entity Parse( string line, Interface inter )
		{
			string[] f = line.Trim().Split( ' ' );
			// Any kind other than "button" becomes a Visual.
			Entity e = f[ 0 ] == "button" ? new Button() : new Visual();
			e._inter = inter;
			e._go = new GameObject( f[ 1 ] );
			e._go.SetActive( false );
			e._pos = new Vector3( F( f[ 2 ] ), F( f[ 3 ] ), F( f[ 4 ] ) );
			// Height goes into z with y fixed at 1, so "40 20" gives (40, 1, 20).
			e._size = new Vector3( F( f[ 5 ] ), 1.0f, F( f[ 6 ] ) );
			e._go.transform.localScale = e._size;
			e.Place();
			
			for( int i = 7; i < f.Length; i++ )
			{
				string[] kv = f[ i ].Split( '=' );
				e.SetField( kv[ 0 ], kv[ 1 ] );
			}
			return e;
		}
		
		protected abstract void SetField( string key, string value );
		
		protected static float F( string s )
		{
			return float.Parse( s, CultureInfo.InvariantCulture );
		}
		
		public GameObject GetGameObject()
		{
			return _go;
		}
		
		public Vector3 GetSize()
		{
			return _size;
		}
		
		public void SetPos( Vector3 pos )
		{
			_pos = pos;
			Place();
		}
		
		public void Place()
		{
			// The interface position is read now, so Place must run again after the interface
			// moves.
			_go.transform.position = _inter == null ? _pos : _inter.GetPos() + _pos;
		}
		
		public void Show()
		{
			_go.SetActive( true );
		}
		
		public void Hide()
		{
			_go.SetActive( false );
		}
		
		public void SetFlag( int flag )
		{
			_flags |= flag;
		}
		
		public void ClearFlag( int flag )
		{
			_flags &= ~flag;
		}
		
		// Flag 1 makes an entity inactive: a hidden or inactive one takes no touch.
		public bool Hit( Vector3 p )
		{
			Vector3 c = _go.transform.position;
			
			// Edges count as inside: centre (0,0), size (40,1,20) hits (20,10) but not (21,0).
			return _go.activeSelf && ( _flags & 1 ) == 0 && System.Math.Abs( p.x - c.x ) <= _size.x / 2 && System.Math.Abs( p.y - c.y ) <= _size.z / 2;
		}
		
		public float PlayAnim( string name )
		{
			_go.animation.Play( name );
			return _go.animation[ name ].length;
		}
		
		public void Dispose()
		{
			GameObject.Destroy( _go );
		}
	}
}
