// Stand-in for the Unity engine: not the engine, only the members the game calls. The host
// (example/) sets Input and Time each frame, reads Application.quitCalled and draws the screen
// line from GameObject.all; Debug.Log and AudioSource.Play print.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}
	}

	public class Object
	{
		public string name;
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3( 1.0f, 1.0f, 1.0f );
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject>();
		public Transform transform = new Transform();
		public Animation animation = new Animation();
		public bool activeSelf = true;

		public GameObject( string name )
		{
			this.name = name;
			all.Add( this );
		}

		public void SetActive( bool active )
		{
			activeSelf = active;
		}

		public static void Destroy( GameObject go )
		{
			// Removes the object from the list at once; Unity's Object.Destroy waits until the end
			// of the frame.
			all.Remove( go );
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float time;
		public float length;
	}

	public class Animation
	{
		private Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		private string _default;
		// The clip now playing, for the host's screen line.
		public string playing;

		public void AddClip( AnimationClip clip, string name )
		{
			_states[ name ] = new AnimationState { length = clip.length };
			_default = _default ?? name;
		}

		public bool Play()
		{
			return Play( _default );
		}

		public bool Play( string name )
		{
			if( name == null || !_states.ContainsKey( name ) )
			{
				return false;
			}
			_states[ name ].time = 0.0f;
			playing = name;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		public AnimationState this[ string name ]
		{
			get { return _states[ name ]; }
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static Object Load( string path )
		{
			string file = Path.Combine( AppContext.BaseDirectory, "Resources", path + ".txt" );
			// A missing file throws here, where Unity's Resources.Load returns null.
			return new TextAsset { name = path, text = File.ReadAllText( file ) };
		}

		/// <summary>
		/// Only clears text; Unity's Resources.UnloadAsset frees the asset's memory.
		/// </summary>
		public static void UnloadAsset( Object asset )
		{
			( (TextAsset)asset ).text = null;
		}
	}

	public class AudioSource
	{
		public string clip;

		public void Play()
		{
			Console.WriteLine( "sound: " + clip );
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector3 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[ 0 ];
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static KeyCode keyDown;

		public static bool GetMouseButtonDown( int button )
		{
			return button == 0 && mouseButtonDown;
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return keyDown == key;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Application
	{
		public static bool quitCalled;

		public static void Quit()
		{
			// Only sets the flag the host polls; Unity's Application.Quit closes the player.
			quitCalled = true;
		}
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static float Range( float min, float max )
		{
			return min + (float)_random.NextDouble() * ( max - min );
		}
	}

	public class MonoBehaviour
	{
	}
}
