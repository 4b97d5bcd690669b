using System;
using System.Collections.Generic;

namespace InkCollection
{
    public class UserAction
    {
        public string Action;
        public int actionID;        // starting from 1
        public List<int> strokeIDs;

        public void initAction(string _action, int _actionID, List<int> _strokeIDs)
        {
            this.Action = _action;
            this.actionID = _actionID;
            // The list is stored by reference, not copied.
            this.strokeIDs = _strokeIDs; 
        }
    }
}
