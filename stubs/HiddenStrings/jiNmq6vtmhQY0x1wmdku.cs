// Stands in for the obfuscator's start-up call NOkiEuvtQFJ7xpRXJsbk.jiNmq6vtmhQY0x1wmdku.HDrv8eNOLpY(), which the
// original build runs to set up its hidden strings. Nothing is hidden here, so it does nothing.
namespace NOkiEuvtQFJ7xpRXJsbk
{
    public static class jiNmq6vtmhQY0x1wmdku
    {
        public static void HDrv8eNOLpY()
        {
        }
    }
}
