using System;

namespace RBMonitor
{
    //ONOFF - Optimisation Logic
    [Flags]
    public enum MONITOR_OPTIONS
    {
        MONITOR_INCLUDE_FOLDERS = 1,
        MONITOR_INCLUDE_FILES = 2,
        MONITOR_SMART_FILES = 4
    };
    //ONOFF - Optimisation End
}
