namespace TalreLinUI
{
    /// <summary>
    /// Kind of a splash screen status line; it picks the text colour.
    /// </summary>
    public enum TypeOfMessage
    {
        Success = 0,
        Warning,
        Error
    }
}
