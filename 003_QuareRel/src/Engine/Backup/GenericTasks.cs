/*
 * Enums for storage type and priority, numbered explicitly from zero, with priority values rising
 * from Low to High.
 */
using QuareRel.Engine.Data;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine.Backup
{
    public enum StorageType
    {
        AmazonS3 = 0,
        GoogleStorage = 1
    }

    public enum ePriority
    {
        Low = 0,
        Medium = 1,
        High = 2
    }
}
