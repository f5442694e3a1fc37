using System;
using PhotoOrganizer;
using QuareRel;
using Xunit;

namespace PhotoOrganizer.Tests.Shared
{
    /// <summary>
    /// The purchase link that BuyNow and RenewNow hand to the browser: the page with the login data
    /// (the tracking fields from the settings and the registration state) encrypted in "dat".
    /// </summary>
    public class BuyNowUrlTests
    {
        private static string BuiltVisitorInfo(bool bExpired)
        {
            ScanEngine.cGlobal.UTM_SOURCE = "src1";
            ScanEngine.cGlobal.UTM_MEDIUM = "med1";
            ScanEngine.cGlobal.UTM_CAMPAIGN = "camp1";
            bool bWasRegistered = QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsRegistered, bWasExpired = QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsExpired;
            QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsRegistered = false;
            QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsExpired = bExpired;

            string sUrl = ScanEngine.cGlobal.CombineUrl("http://127.0.0.1/buy/", cClientEnum.eAutoLoginType.BuyNow, eDiscountOffers.None, eUTM_BTN_TYPE.None);
            QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsRegistered = bWasRegistered;
            QuareRel.Engine.Settings.cGlobalSettings.cRegDetails.IsExpired = bWasExpired;

            Assert.StartsWith("http://127.0.0.1/buy/login/do?dat=", sUrl);
            string sDat = sUrl.Substring(sUrl.IndexOf("dat=", StringComparison.Ordinal) + 4);
            return EncryptDecryptQueryString.Decrypt(sDat, "<QUERY_STRING_ENCRYPTION_KEY>");
        }

        [Fact]
        public void CombineUrl_Unregistered_CarriesTheTrackingFieldsAndRegisteredZero()
        {
            string sInfo = BuiltVisitorInfo(false);
            Assert.Contains("utm_source=src1&utm_medium=med1&utm_campaign=camp1&", sInfo);
            Assert.Contains("&registered=0&expired=0&", sInfo);
        }

        [Fact]
        public void CombineUrl_Expired_SaysExpired()
        {
            Assert.Contains("&registered=0&expired=1&", BuiltVisitorInfo(true));
        }
    }
}
