/*
 * Holds a delegate and an argument array for Run to DynamicInvoke later; the Action constructor
 * passes null arguments.
 */
using System;

namespace update
{
	public class TimedAction
	{
		private Delegate					_action;
		private object[]					_args;
		
		public TimedAction( Delegate action, object[] args )
		{
			_action = action;
			_args = args;
		}
		
		public TimedAction( Action action ) : this( action, null )
		{
		}
		
		public void Run()
		{
			_action.DynamicInvoke( _args );
		}
	}
}
