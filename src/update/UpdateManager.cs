using System.Collections.Generic;
using System.Linq;

namespace update
{
	public class UpdateManager
	{
		private class Entry
		{
			public TimedAction				ta;
			public double					time;
			public int						cat;
		}
		
		private static int					_lastCat;
		private List<Entry>					_entries = new List<Entry>();
		private double						_time;
		
		public static int GetUniqueCat()
		{
			return ++_lastCat;
		}
		
		public void AddTimedAction( TimedAction ta, float t, int cat )
		{
			_entries.Add( new Entry { ta = ta, time = _time + t, cat = cat } );
		}
		
		public void StopTimedAction( TimedAction ta )
		{
			_entries.RemoveAll( e => e.ta == ta );
		}
		
		public void StopTimedActions( int cat )
		{
			_entries.RemoveAll( e => e.cat == cat );
		}
		
		// Runs what is due one at a time, earliest first, so that a running action may stop or add
		// others.
		public void Update( float dt )
		{
			_time += dt;
			
			Entry due;
			while( ( due = _entries.Where( e => e.time <= _time ).OrderBy( e => e.time ).FirstOrDefault() ) != null )
			{
				_entries.Remove( due );
				due.ta.Run();
			}
		}
	}
}
