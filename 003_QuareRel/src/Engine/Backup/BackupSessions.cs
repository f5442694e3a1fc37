/*
 * Two enums with explicit values from zero: one for an upload file's status, one for upload type.
 */
using QuareRel.Engine.Data;
using QuareRel.Engine.Settings;

namespace QuareRel.Engine.Backup
{
    public enum eUploadFileStaus
    {
        NewFile = 0,
        DeltaFile = 1,
        DeleteFile = 2
    }

    public enum eUploadType
    {
        AmazonS3 = 0,
        AmazonGlacier = 1
    }
}
