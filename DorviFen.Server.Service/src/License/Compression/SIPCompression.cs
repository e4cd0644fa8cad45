/*
 * Compresses and decompresses text through zlib streams, always writing the data into a
 * ZOutputStream: one built with a compression level deflates, and one built without a level
 * inflates. CompressString turns UTF-8 text into Base64 of the deflated bytes. DecompressString
 * takes a string holding one byte per character, as DecryptPass produces, and returns the inflated
 * bytes read as UTF-8. CopyStream does the chunked copy for all four routines.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace DorviFen.Server.Service.License.Compression
{
    class SIPCompression
    {
        public static string CompressString(string text)
        {

            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(text);
            System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer);
            System.IO.MemoryStream outStream = new System.IO.MemoryStream();
            zlib.ZOutputStream outZStream = new zlib.ZOutputStream(outStream, zlib.zlibConst.Z_DEFAULT_COMPRESSION);
            string Result = "";
            try
            {
                CopyStream(ms, outZStream);
                // finish() must run before outStream.ToArray(); otherwise the last deflated block
                // can still sit in the zlib stream and the output is cut short.
                outZStream.finish();
                byte[] outbyteArray = outStream.ToArray();
                // Base64 lets the binary deflate output travel as a string, and EncryptPass
                // decodes it back to bytes before encrypting.
                Result = Convert.ToBase64String(outbyteArray);
            }
            finally
            {
                outZStream.Close();
                ms.Close();
                outStream.Close();
            }
            return Result;
        }


        public static string DecompressString(string text)
        {
            // An empty input returns "" at once, without creating any stream.
            if (text == "")
                return "";
            // Each character is cast to a byte, so the input should hold only values 0–255; a
            // higher character keeps just its low byte.
            byte[] buffer = new byte[text.Length];
            
            for(int i=0;i<text.Length;i++)
                buffer[i] = (byte)text[i];
            
            System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer);
            System.IO.MemoryStream outStream = new System.IO.MemoryStream();
            // No level is given, so writes through this stream are inflated into outStream.
            zlib.ZOutputStream outZStream = new zlib.ZOutputStream(outStream);
            string Result = "";
            try
            {
                CopyStream(ms, outZStream);
                outZStream.finish();
                byte[] outbyteArray = outStream.ToArray();
                Result = System.Text.Encoding.UTF8.GetString(outbyteArray, 0, outbyteArray.Length);
            }
            finally
            {
                outZStream.Close();
                ms.Close();
                outStream.Close();
            }
            return Result;
        }

        /// <summary>
        /// Reads 2000-byte chunks until Read returns 0, writing only the len bytes actually read,
        /// then flushes so the output stream has received everything before the caller finishes it.
        /// </summary>
        public static void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            byte[] buffer = new byte[2000];
            int len;
            while ((len = input.Read(buffer, 0, 2000)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            output.Flush();
        }

        /// <summary>
        /// Writes the deflated contents of inFile to outFile; FileMode.Create overwrites an
        /// existing outFile.
        /// </summary>
        private void compressFile(string inFile, string outFile)
        {
            FileStream outFileStream = new FileStream(outFile, FileMode.Create);
            zlib.ZOutputStream outZStream = new zlib.ZOutputStream(outFileStream, zlib.zlibConst.Z_DEFAULT_COMPRESSION);
            FileStream inFileStream = new FileStream(inFile, FileMode.Open);
            try
            {
                CopyStream(inFileStream, outZStream);
            }
            finally
            {
                outZStream.Close();
                outFileStream.Close();
                inFileStream.Close();
            }
        }

        /// <summary>
        /// Writes the inflated contents of inFile to outFile through a level-less ZOutputStream,
        /// overwriting an existing outFile.
        /// </summary>
        private void decompressFile(string inFile, string outFile)
        {
            FileStream outFileStream = new FileStream(outFile, FileMode.Create);
            zlib.ZOutputStream outZStream = new zlib.ZOutputStream(outFileStream);
            FileStream inFileStream = new FileStream(inFile, FileMode.Open);
            try
            {
                CopyStream(inFileStream, outZStream);
            }
            finally
            {
                outZStream.Close();
                outFileStream.Close();
                inFileStream.Close();
            }
        }
    }
}
