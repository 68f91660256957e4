// The start: a console program that does the engine's part and no more. Each typed command is one
// frame of 1/30 s (tap is two: began, then ended; wait is many); after each, the screen line names
// the active objects, with the clip each plays.
using System;
using System.IO;
using System.Linq;
using game;
using game.screens;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Run( Console.In );
	}
	
	public static void Run( TextReader input )
	{
		GameMode mode = new GameMode();
		mode.Start();
		PrintScreen();
		
		string line;
		while( !Application.quitCalled && ( line = input.ReadLine() ) != null )
		{
			string[] f = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			Vector3 p = f.Length > 2 ? new Vector3( float.Parse( f[ f.Length - 2 ] ), float.Parse( f[ f.Length - 1 ] ), 0.0f ) : new Vector3();
			
			switch( f.Length > 0 ? f[ 0 ] : "" )
			{
				case "tap":
					Frame( mode, new Touch { phase = TouchPhase.Began, position = p } );
					Frame( mode, new Touch { phase = TouchPhase.Ended, position = p } );
					break;
				case "touch":
					Frame( mode, new Touch { phase = Enum.Parse<TouchPhase>( f[ 1 ], true ), position = p } );
					break;
				case "click":
					Input.mouseButtonDown = true;
					Input.mousePosition = p;
					Frame( mode );
					break;
				case "back":
					Input.keyDown = KeyCode.Escape;
					Frame( mode );
					break;
				case "wait":
					for( int i = (int)Math.Round( float.Parse( f[ 1 ] ) * 30.0f ); i > 0 && !Application.quitCalled; i-- )
					{
						Frame( mode );
					}
					break;
				case "help":
					mode.ShowDialog( new HelpDialog( mode ), f[ 1 ] );
					Frame( mode );
					break;
				case "starcake":
					mode.ShowDialog( new BuyStarcake( mode ) );
					Frame( mode );
					break;
				default:
					Console.WriteLine( "commands: tap X Y, touch began|moved|ended X Y, click X Y, back, wait SECONDS, help NAME, starcake" );
					break;
			}
			PrintScreen();
		}
	}
	
	private static void Frame( GameMode mode, params Touch[] touches )
	{
		Input.touches = touches;
		Time.deltaTime = 1.0f / 30.0f;
		mode.Update();
		Input.mouseButtonDown = false;
		Input.keyDown = KeyCode.None;
	}
	
	private static void PrintScreen()
	{
		Console.WriteLine( "screen: " + string.Join( " ", GameObject.all.Where( go => go.activeSelf ).Select( go => go.animation.playing == null ? go.name : go.name + "[" + go.animation.playing + "]" ) ) );
	}
}
