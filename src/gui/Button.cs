/*
 * A parsed GUI button holding its sounds and per-id actions; DoAction runs the action last set for
 * an id and ignores ids never set.
 */
using System;
using System.Collections.Generic;
using sfx.lookup;
using up = update;

namespace gui
{
	public class Button : Entity
	{
		public SFXEvent						downSFX;
		public SFXEvent						upSFX;
		public SFXEvent						clickSFX;
		public bool							leaveOnClick;
		private Dictionary<int, up.TimedAction>	_actions = new Dictionary<int, up.TimedAction>();
		
		public void SetOnAction( int id, Delegate action, object[] args )
		{
			_actions[ id ] = new up.TimedAction( action, args );
		}
		
		// Action 3 is enter, action 2 is leave.
		public void DoAction( int id )
		{
			up.TimedAction ta;
			
			if( _actions.TryGetValue( id, out ta ) )
			{
				ta.Run();
			}
		}
		
		protected override void SetField( string key, string value )
		{
			switch( key )
			{
				case "down":	downSFX = new SFXEvent( value ); break;
				case "up":		upSFX = new SFXEvent( value ); break;
				case "click":	clickSFX = new SFXEvent( value ); break;
				// Any other key is read with bool.Parse, which throws unless the value is true or
				// false.
				default:		leaveOnClick = bool.Parse( value ); break;
			}
		}
	}
}
