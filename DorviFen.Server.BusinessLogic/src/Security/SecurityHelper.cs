using System;
using System.Text;
using System.Security.Cryptography;

namespace DorviFen.Server.BusinessLogic.Security
{
    /// <summary>
    ///  SecurityHelper provides functions with some utilities
    /// </summary>
    public class SecurityHelper
    {
        /// <summary>
        ///  Function for MD5 encoding of a string
        /// </summary>
        /// <param name="textToHash"></param>
        /// <returns></returns>
        public static string MD5Encode(string textToHash)
        {
            byte[] bytesToHash;
            byte[] encodedValue;

            // define the encoder
            MD5 m_MD5Encoder = new MD5CryptoServiceProvider();

            // get the bytes of string which will be encoded
            bytesToHash = global::System.Text.Encoding.Default.GetBytes(textToHash);

            // encode it
            encodedValue = m_MD5Encoder.ComputeHash(bytesToHash);

            // remove the unwanted chartacters from the result and return it
            return BitConverter.ToString(encodedValue).Replace("-", "");
        }
    }
}
