/*
 * Pairs a name with an initially empty, non-null list of StateEntry items.
 */
using System.Collections.Generic;

namespace gui.descriptor
{
    public class State
    {
        public string name;
        public List<StateEntry> _entries = new List<StateEntry>();
    }
}
