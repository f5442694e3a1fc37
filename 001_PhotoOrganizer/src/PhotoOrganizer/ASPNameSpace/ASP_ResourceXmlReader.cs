namespace ASPNameSpace
{
    /// <summary>
    /// Names of the values under which the installer leaves the program's web addresses and
    /// campaign tags, in the registry and in app.config's appSettings. cGlobal reads each value
    /// by the name given here.
    /// </summary>
    public static class ASP_ResourceXmlReader
    {
        public static string getControlPanelURLkey() { return "CONTROL_PANEL_URL"; }
        public static string getFeedbackURLkey() { return "FEEDBACK_URL"; }
        public static string getWebsiteURLkey() { return "COMPANY_WEBSITE"; }
        public static string getBuyNowUrlKey() { return "BUY_NOW_URL"; }
        public static string getRenewUrlKey() { return "RENEW_URL"; }
        public static string getUTM_MEDIUMkey() { return "UTM_MEDIUM"; }
        public static string getUTM_CAMPAIGNkey() { return "UTM_CAMPAIGN"; }
        public static string getUTM_SOURCEkey() { return "UTM_SOURCE"; }
        public static string getUTM_AFFILIATEkey() { return "UTM_AFFILIATE"; }
        public static string getXATAffiliatekey() { return "X_AT"; }
        public static string getAlternateXATAffiliatekey() { return "XAT"; }
        public static string getAfterInstallURLkey() { return "AFTER_INSTALL_URL"; }
        public static string getAlternateAfterInstallURLkey() { return "AFTERINSTALLURL"; }
        public static string getFIRSTSCANPIXELkey() { return "FIRSTSCANPIXEL"; }
        /// <summary>The auto-login values stand in for the campaign, source and affiliate tags.</summary>
        public static string getAutoLoginNamekey() { return "AUTOLOGIN_NAME"; }
        public static string getAutoLoginKey() { return "AUTOLOGIN_KEY"; }
        public static string getAutoLoginAffKey() { return "AUTOLOGIN_AFF"; }
    }
}
