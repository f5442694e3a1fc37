/*
 * SQLite column type names as string constants; each is padded with spaces so it can be
 * concatenated between other SQL words as is, and NUMERIC maps to REAL.
 */
namespace QuareRel.Engine.Data
{
    public struct SQLiteDbType
    {
        public const string INTEGER = " INTEGER ";
        public const string NUMERIC = " REAL ";
        public const string BOOLEAN = " BOOLEAN ";
        public const string DATE = " DATE ";
        public const string TEXT = " TEXT ";
    }
}
