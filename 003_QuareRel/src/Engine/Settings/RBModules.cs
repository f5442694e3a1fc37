/*
 * Enum without explicit values, so the members are numbered 0, 1 and 2 in declaration order.
 */
using System.ServiceProcess;


namespace QuareRel.Engine.Settings
{
    public enum RBModules
    {
        RB_UI,
        RBClientService,
        RBMonitorService,        
    }
}
