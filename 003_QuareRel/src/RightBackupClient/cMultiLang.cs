namespace QuareRel.RightBackupClient {
    
    /// <summary>
    /// The service's multi-language text table for log and status messages. The table itself is not
    /// part of these files, so a key gives back the key itself as its text.
    /// </summary>
    public static class cMultiLang {
        
        public static string GetString(string sKey) {
            return sKey;
        }
    }
}
