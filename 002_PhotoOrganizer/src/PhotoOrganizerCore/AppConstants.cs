/*
 * Holds fixed web addresses as compile-time string constants, one per destination such as help,
 * purchase, renewal, contact, updates, privacy policy, licence terms and uninstall instructions.
 */
namespace PhotoOrganizerCore
{
	/// <summary>
	/// Const values are copied into calling assemblies when they build, so changing one means
	/// rebuilding those callers.
	/// </summary>
	public class AppConstants
	{
		public const string CompanyURL = "http://www.vendor.example/photo-organizer/";

		public const string HelpURL = "http://www.vendor.example/vendor-support";

		public const string BuyNowURL = "http://www.musicvendor.example/price.asp";

		public const string RenewNowURL = "http://www.musicvendor.example/renewal.aspx";

		public const string ContactURL = "http://musicvendor.example/DuplicateMusicCleaner/contact.aspx";

		public const string UpdateURL = "http://musicvendor.example/DuplicateMusicCleaner/update.aspx";

		public const string LinkPP = "http://www.vendor.example/privacy-policy";

		public const string LinkEula = "http://www.vendor.example/photo-organizer/eula";

		public const string LinkUninstall = "https://www.vendor.example/photo-organizer/uninstall-instructions";
	}
}
