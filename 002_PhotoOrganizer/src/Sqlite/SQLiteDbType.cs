/*
 * SQLite column type strings are space-padded so they concatenate straight into SQL text, and
 * NUMERIC emits REAL.
 */
namespace PhotoOrganizer.Sqlite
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
