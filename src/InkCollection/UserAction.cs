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
            // The list is copied, because callers clear and reuse theirs after recording it.
            this.strokeIDs = new List<int>(_strokeIDs); 
        }
    }
}
