/*
 * Holds the Google Storage access key, secret key and bucket name, copied once from the global
 * settings.
 */
#pragma warning disable

using System.Security;
using System.Security.Cryptography;
namespace CloudStorage
{
    class cGoogleStorage
    {
        private static string sSecretKey;
        private static string sAccessKey;
        private static string sBucketName;

        /// <summary>
        /// Does no work and always reports success, but calling it makes the static constructor run
        /// first.
        /// </summary>
        public static QuareRel.RightBackupClient.cEnums.eErrorCodes Initialize()
        {
            return QuareRel.RightBackupClient.cEnums.eErrorCodes.SUCCESS;
        }
        /// <summary>
        /// Runs once, before the first static member access, so later changes to the global
        /// settings are not seen here.
        /// </summary>
        static cGoogleStorage()
        {
            sSecretKey = QuareRel.Engine.Settings.cGlobalSettings.sGoogleStorageSecretKey;
            sAccessKey = QuareRel.Engine.Settings.cGlobalSettings.sGoogleStorageAccessKey;
            sBucketName = QuareRel.Engine.Settings.cGlobalSettings.sGoogleStorageBucketName;
        }
    }
}
#pragma warning enable
