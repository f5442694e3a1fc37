/*
 * Enum of two request methods, with GET as zero and PUT as one.
 */
using QuareRel.Engine.Data;
using QuareRel.Engine.Settings;
using QuareRel.Engine.Scanner.Scan.ScanRules;
namespace QuareRel.Engine.Backup
{
    public enum WebRequestType
    {
        GET = 0,
        PUT = 1
    }
}
