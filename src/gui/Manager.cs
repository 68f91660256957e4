/*
 * Holds the GUI clip table and loads models: interfaces are cached by path until RemoveInterface,
 * while GetEntity parses a fresh entity on every call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace gui
{
	public class Manager
	{
		// The GUI clips by id: 1 idle, 3 selected, 6 in, 12 press, 13 release.
		private static Dictionary<int, AnimationClip>	_clips = new Dictionary<int, AnimationClip>
		{
			{ 1, new AnimationClip { name = "idle", length = 1.0f } },
			{ 3, new AnimationClip { name = "selected", length = 1.0f } },
			{ 6, new AnimationClip { name = "in", length = 0.8f } },
			{ 12, new AnimationClip { name = "press", length = 0.2f } },
			{ 13, new AnimationClip { name = "release", length = 0.2f } }
		};
		private Dictionary<string, Interface>	_interfaces = new Dictionary<string, Interface>();
		
		public Interface GetInterface( string path )
		{
			Interface inter;
			
			if( !_interfaces.TryGetValue( path, out inter ) )
			{
				inter = new Interface( (TextAsset)Resources.Load( path ) );
				_interfaces[ path ] = inter;
			}
			return inter;
		}
		
		public void RemoveInterface( string path )
		{
			// Only drops the cache entry; the interface is not disposed, and the next GetInterface
			// loads the asset again.
			_interfaces.Remove( path );
		}
		
		public Entity GetEntity( string path )
		{
			return Entity.Parse( ( (TextAsset)Resources.Load( path ) ).text, null );
		}
		
		// w and h size the clip's curves to the object; the stand-in engine draws none.
		public void AddAnimToGO( GameObject go, int id, float w, float h )
		{
			go.animation.AddClip( _clips[ id ], _clips[ id ].name );
			go.animation.Play( _clips[ id ].name );
		}
		
		public string GetClipName( int id )
		{
			return _clips[ id ].name;
		}
	}
}
