/*
 * Holds string keys, each a new random GUID, that tag stroke extended properties for timing,
 * deletion and digitizer data. GuidInstanceInit must run before any stroke uses them. Each call
 * replaces every key, so properties stored under earlier keys are no longer found.
 */
using System;

namespace InkCollection
{
    public static class GuidInstance
    {
        public static string STROKE_START_GUID;
        public static string STROKE_END_GUID;
        public static string STROKE_DURATION;
        public static string STROKE_TIME_OFF_SET; 
        public static string STROKE_IS_DELETED;
        public static string STROKE_DELETE_TIME;
        public static string STROKE_DIGITIZER; 

        public static void GuidInstanceInit()
        {
            STROKE_START_GUID = Guid.NewGuid().ToString();
            STROKE_END_GUID = Guid.NewGuid().ToString();
            STROKE_DURATION = Guid.NewGuid().ToString();
            STROKE_TIME_OFF_SET = Guid.NewGuid().ToString();
            STROKE_IS_DELETED = Guid.NewGuid().ToString();
            STROKE_DELETE_TIME = Guid.NewGuid().ToString();

            STROKE_DIGITIZER = Guid.NewGuid().ToString();
 

        }


    }
}
