using UnityEngine;

namespace gui
{
	public class Visual : Entity
	{
		private Vector3						_texSize;
		
		public void SetSizeToTexSize()
		{
			_size = _texSize;
			_go.transform.localScale = _texSize;
		}
		
		// tex=W:H is the texture's pixel size; clip=NAME:LENGTH a clip that plays from the start.
		protected override void SetField( string key, string value )
		{
			string[] v = value.Split( ':' );
			
			if( key == "tex" )
			{
				_texSize = new Vector3( F( v[ 0 ] ), 1.0f, F( v[ 1 ] ) );
			}
			else
			{
				_go.animation.AddClip( new AnimationClip { length = F( v[ 1 ] ) }, v[ 0 ] );
				_go.animation.Play( v[ 0 ] );
			}
		}
	}
}
