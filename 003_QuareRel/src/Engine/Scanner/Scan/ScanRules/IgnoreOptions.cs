/*
 * Ignore rule kinds in hard and soft variants for folders, files and extensions, plus a hard-only
 * paths kind and an extension kind for smart scans only; values are explicit, so reordering
 * members keeps them.
 */
namespace QuareRel.Engine.Scanner.Scan.ScanRules
{
    public enum IgnoreOptions
    {
        IgnoredNone = 0,
        IgnoredFoldersHard = 1,
        IgnoredFoldersSoft = 2,
        IgnoredFilesHard = 3,
        IgnoredFilesSoft = 4,
        IgnoredExtensionsHard = 5,
        IgnoredExtensionsSoft = 6,
        IgnoredPathsHard = 7,
        IgnoredExtensionForSmartOnly = 8
    }
}
