namespace Video
{
    /// <summary>
    /// Keys the main border reads: its texts from the language file and the support phone number
    /// from the registry.
    /// </summary>
    public static class cStringLiterals
    {
        public const string MainBorderTsmiExitText = "MainBorderTsmiExitText";
        public const string MainBorderLiveHelpLabelText = "MainBorderLiveHelpLabelText";
        public const string RootRegistryPhoneKey = "PhoneNumber";
    }
}
