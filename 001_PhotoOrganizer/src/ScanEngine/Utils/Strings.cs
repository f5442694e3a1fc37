namespace ScanEngine.Utils
{
    /// <summary>
    /// Log message formats of CUtils (written to its log file, never shown to the user).
    /// </summary>
    internal static class Strings
    {
        /// <summary>{0} the object, {1} the exception message.</summary>
        internal const string Fmt_LogGetExceptionMsg = "{0}: {1}";
        /// <summary>{0} the exception message.</summary>
        internal const string Str_LogGetFaildKey = "Reading the registry key failed: {0}";
        /// <summary>{0} the object, {1} the control, {2} the exception message.</summary>
        internal const string Fmt_Exception_Fill_Control_PropertyValue = "{0}: filling the properties of the control {1} failed: {2}";
        /// <summary>{0} the WMI node, {1} the exception message.</summary>
        internal const string Str_Log_Mac_Address_Failed = "Reading the MAC address from {0} failed: {1}";
        /// <summary>{0} the WMI node, {1} the exception message.</summary>
        internal const string Str_Log_Get_System_ID_Failed = "Reading the system id from {0} failed: {1}";
        /// <summary>{0} the file, {1} the exception message.</summary>
        internal const string Fmt_Exception_CheckSum_Calc = "Computing the checksum of {0} failed: {1}";
        /// <summary>{0} the object, {1} the file, {2} the exception message.</summary>
        internal const string Fmt_Exception_Read_File = "{0}: reading the file {1} failed: {2}";
        /// <summary>{0} the object, {1} the file, {2} the exception message.</summary>
        internal const string Fmt_Exception_Read_File_Binary = "{0}: reading the binary file {1} failed: {2}";
        /// <summary>{0} the path, {1} the exception message.</summary>
        internal const string Fmt_Exception_Path_Validation_Failed = "Validating the path {0} failed: {1}";
        /// <summary>{0} the object, {1} the file, {2} the exception.</summary>
        internal const string Fmt_Exception_Create_Reg_File = "{0}: creating the file {1} failed: {2}";
    }
}
