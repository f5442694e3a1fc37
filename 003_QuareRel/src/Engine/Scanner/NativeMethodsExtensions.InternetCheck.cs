namespace QuareRel.Engine.Scanner
{
    // The internet check rests on cInternet and the backup engine's settings, so it stands apart
    // from the file helpers, which the scan and the photo engine need without the backup engine.
    public static partial class NativeMethodsExtensions
    {
        public static bool IsInternetConnectedUsingHttpWebRequest(string host)
        {
            using (cInternet oInternet = new cInternet())
            {
                return oInternet.IsInternetConnectedUsingHttpWebRequest(host);
            }
        }
    }
}
