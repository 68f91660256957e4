/*
 * Drives the example host with typed commands and checks the printed screen lines, sounds and logs
 * and the objects left in GameObject.all; two tests exercise UpdateManager and Interface directly.
 * Run resets only GameObject.all and the quit flag and captures the console output of each run.
 * Frame counts follow from one frame per 1/30 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using gui;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class GameTests
{
	// Runs the example host on the commands; item i is what command i printed through its screen
	// line (item 0 is the start).
	static string[] Run( params string[] commands )
	{
		GameObject.all.Clear();
		Application.quitCalled = false;
		StringWriter output = new StringWriter();
		Console.SetOut( output );
		Host.Run( new StringReader( string.Join( "\n", commands ) ) );
		// The lookbehind splits just after each screen line's newline, so every item ends with its
		// screen line, and the trailing empty piece is dropped.
		return Regex.Split( output.ToString(), "(?<=screen:[^\n]*\n)" ).Where( f => f != "" ).ToArray();
	}

	static GameObject Object( string name )
	{
		return GameObject.all.Single( go => go.name == name );
	}

	const string PLAY = "tap 260 60";

	[Fact]
	public void IntroComicPlaysItsTimeline()
	{
		// Each wait 0.04 rounds to one frame (0.04 × 30 = 1.2), so item i is frame i, i/30 s in;
		// frame 78 is 2.6 s.
		string[] frames = Run( Enumerable.Repeat( "wait 0.04", 330 ).ToArray() );
		int[] expected = { 0, 78, 167, 173, 198, 233, 300 };
		string[] sounds = { "sleeping", "sinister_sneak", "tractor_beam_button", "tractor_beam\n", "evil_laugh", "fly_away", "spawner_spawn" };

		for( int i = 0; i < sounds.Length; i++ )
		{
			Assert.InRange( Array.FindIndex( frames, f => f.Contains( sounds[ i ] ) ), expected[ i ], expected[ i ] + 1 );
		}
		Assert.InRange( Array.FindIndex( frames, f => f.Contains( "intro_play[in]" ) ), 300, 301 );
		// 324 is 300 plus 24 frames, or 0.8 s, the length Manager gives its in clip.
		Assert.InRange( Array.FindIndex( frames, f => f.Contains( "intro_play[idle]" ) ), 324, 325 );
	}

	[Fact]
	public void ThirdTouchOnNoButtonSkipsTheComicUntil10_4s()
	{
		string[] frames = Run( "tap 10 10", "tap 10 10", "click 10 10", "wait 10" );
		Assert.EndsWith( "intro_play[idle]\n", frames[ 3 ] );
		Assert.Equal( 12.0f, Object( "intro_comic" ).animation[ "intro_comic_in" ].time );
		// The wait 10 after the skip prints no sound, so the rest of the comic's sound timeline
		// does not play.
		Assert.DoesNotContain( "sound:", frames[ 4 ] );

		// A second Run starts a fresh host; after 10.5 s, three taps leave the comic's clip time
		// at 0.
		frames = Run( "wait 10.5", "tap 10 10", "tap 10 10", "tap 10 10" );
		Assert.Equal( 0.0f, Object( "intro_comic" ).animation[ "intro_comic_in" ].time );
	}

	[Fact]
	public void PlayShowsTheLevelSelectBehindTheCircle()
	{
		string[] frames = Run( "wait 9.8", PLAY, "wait 0.1", PLAY, "wait 0.7", "wait 0.1" );
		Assert.DoesNotContain( "trans_circle", frames[ 2 ] );
		Assert.Contains( "trans_circle[in]", frames[ 4 ] );
		Assert.Equal( new Vector3( 302.0f, 700.0f, 151.0f ), Object( "trans_circle" ).transform.position );
		// A tap's Ended frame schedules the action; the 21 frames of wait 0.7 fall short of the
		// 0.8 s clip, and 3 more reach 24, when the action runs and the circle hides.
		Assert.DoesNotContain( "DoOnPlayClicked", frames[ 5 ] );
		Assert.Contains( "DoOnPlayClicked\nscreen: level_select\n", frames[ 6 ] );
	}

	[Fact]
	public void ButtonsPlayTheirFeedback()
	{
		string[] frames = Run( "wait 10", "touch began 260 60", "touch moved 10 10",
			"back", "touch began 220 200", "wait 0.2", "touch moved 10 10", "wait 0.2" );
		Assert.Contains( "sound: intro_play_down\n", frames[ 2 ] );
		Assert.Contains( "sound: intro_play_click\n", frames[ 3 ] );
		Assert.Contains( "sound: button_down_arrow\n", frames[ 5 ] );
		Assert.EndsWith( "exit_no[press]\n", frames[ 5 ] );
		// wait 0.2 is 6 frames, the length of the 0.2 s press clip, after which the button shows
		// selected.
		Assert.EndsWith( "exit_no[selected]\n", frames[ 6 ] );
		Assert.Contains( "sound: button_up\n", frames[ 7 ] );
		Assert.EndsWith( "exit_no[release]\n", frames[ 7 ] );
		Assert.EndsWith( "exit_no[idle]\n", frames[ 8 ] );
	}

	[Fact]
	public void ExitDialogOpensOnceAndAnswersNoAndYes()
	{
		string[] frames = Run( "back", "back", "tap 220 200", "back", "tap 100 200", "back" );
		Assert.EndsWith( "intro_play exit_yes exit_no\n", frames[ 2 ] );
		Assert.Single( GameObject.all, go => go.name == "exit_no" );
		Assert.DoesNotContain( "exit_", frames[ 3 ] );
		Assert.Contains( "sound: button_down_arrow\nscreen: intro_comic[intro_comic_in] intro_play exit_no\n", frames[ 5 ] );
		Assert.True( Application.quitCalled );
		// Six items are the start plus five commands: the loop stops on quitCalled, so the last
		// back is never read.
		Assert.Equal( 6, frames.Length );
	}

	[Fact]
	public void HelpShowsItsImageUntilOk()
	{
		string[] frames = Run( "help coins" );
		Assert.Contains( "(models/gui/interface/help/coins)", frames[ 1 ] );
		// Matches Visual's (width, 1, height) scale for a tex field of 256:128.
		Assert.Equal( new Vector3( 256.0f, 1.0f, 128.0f ), Object( "help_coins" ).transform.localScale );
		Assert.Equal( new Vector3( 160.0f, 290.0f, 150.0f ), Object( "help_coins" ).transform.position );

		frames = Run( "help starcakes", "tap 160 120" );
		Assert.Contains( "help_ok help_starcakes\n", frames[ 1 ] );
		Assert.DoesNotContain( "help_", frames[ 2 ] );
	}

	[Fact]
	public void BuyStarcakeTakesCoinsOrOpensTheStore()
	{
		string[] frames = Run( "starcake", "tap 160 240", "starcake", "tap 160 240", "starcake", "tap 160 240",
			"tap 280 420", "tap 90 140", "tap 280 420", "starcake", "tap 280 420" );
		// The user starts with 250 coins, and a starcake costs 100: two buys leave 150, then 50,
		// and the third, short of coins, opens the store over the starcake dialog.
		Assert.Contains( "top GUI: 150 coins, 1 starcakes\nscreen: intro_comic[intro_comic_in] intro_play\n", frames[ 2 ] );
		Assert.Contains( "top GUI: 50 coins, 2 starcakes", frames[ 4 ] );
		Assert.EndsWith( "starcake_buy starcake_shop starcake_close store_close store_coins1 store_coins2 store_coins3 store_x2\n", frames[ 6 ] );
		Assert.EndsWith( "intro_play starcake_buy starcake_shop starcake_close\n", frames[ 7 ] );
		Assert.EndsWith( "intro_play store_close store_coins1 store_coins2 store_coins3 store_x2\n", frames[ 8 ] );
		Assert.EndsWith( "intro_play\n", frames[ 9 ] );
		Assert.EndsWith( "intro_play\n", frames[ 11 ] );
	}

	[Fact]
	public void CoinStoreButtonsLogAndCloseCloses()
	{
		string[] frames = Run( "starcake", "tap 90 140", "tap 160 340", "tap 160 280", "tap 160 220", "tap 160 140", "tap 280 420" );
		Assert.Equal( "OnBuyCoins1Click OnBuyCoins2Click OnBuyCoins3Click OnEarnCoinsx2Click",
			string.Join( " ", frames.Skip( 3 ).Take( 4 ).Select( f => f.Split( '\n' )[ 0 ] ) ) );
		Assert.EndsWith( "intro_play\n", frames[ 7 ] );
	}

	[Fact]
	public void TimedActionsStopByCategoryAndBeforeTheyRun()
	{
		update.UpdateManager mgr = new update.UpdateManager();
		string ran = "";
		update.TimedAction b = new update.TimedAction( () => ran += "b" );
		mgr.AddTimedAction( new update.TimedAction( () => ran += "a" ), 1.0f, 1 );
		mgr.AddTimedAction( new update.TimedAction( () => { ran += "c"; mgr.StopTimedAction( b ); } ), 0.5f, 2 );
		mgr.AddTimedAction( b, 0.6f, 2 );
		mgr.AddTimedAction( new update.TimedAction( () => ran += "d" ), 0.2f, 3 );
		mgr.StopTimedActions( 1 );
		mgr.Update( 1.0f );
		// Stopping category 1 drops a before Update; then the due entries run earliest first: d at
		// 0.2, then c at 0.5, which stops b before its 0.6 turn.
		Assert.Equal( "dc", ran );
	}

	[Fact]
	public void HiddenInactiveButtonsAndVisualsTakeNoTouch()
	{
		Manager gui = new Manager();
		Interface exit = gui.GetInterface( "models/gui/interface/exit" );
		Interface comic = gui.GetInterface( "models/gui/interface/introcomic" );
		// hit starts true so that the first assert shows DoTouch resets it.
		bool hit = true;
		Assert.Null( exit.DoTouch( TouchPhase.Began, 0, new Vector3( -60.0f, -40.0f, 0.0f ), ref hit ) );
		Assert.False( hit );
		exit.Show();
		comic.Show();
		// Flag 1 on child 0 keeps that button from taking the next touch, while child 1 still
		// takes one.
		exit.GetChild( 0 ).SetFlag( 1 );
		Assert.Null( exit.DoTouch( TouchPhase.Began, 0, new Vector3( -60.0f, -40.0f, 0.0f ), ref hit ) );
		Assert.Same( exit.GetChild( 1 ), exit.DoTouch( TouchPhase.Began, 1, new Vector3( 60.0f, -40.0f, 0.0f ), ref hit ) );
		Assert.Null( comic.DoTouch( TouchPhase.Began, 0, new Vector3( 160.0f, 240.0f, 0.0f ), ref hit ) );
	}
}
