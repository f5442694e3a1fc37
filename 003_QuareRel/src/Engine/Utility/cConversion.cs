using System;

namespace QuareRel.Engine.Utility
{
    public static class cConversion
    {
        /// <summary>  
        /// Convert a string to byte array.  
        /// </summary>  
        /// <param name="str">The string to convert.</param>  
        /// <returns>Returns a byte array with converted Value.</returns>  
        public static byte[] GetBytes(string str)
        {
            // Two bytes per UTF-16 char in machine byte order, e.g. "ab" becomes 4 bytes; no
            // encoding or byte-order mark is applied.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>  
        /// Convert a byte array to string.  
        /// </summary>  
        /// <param name="bytes">The bytes to convert.</param>  
        /// <returns>Returns a string.</returns>  
        public static string GetString(byte[] bytes)
        {
            // An odd length leaves a trailing byte that does not fit in chars, and the copy of the
            // full length then throws.
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }
    }
}
