/*
 * Obscures strings with a keyed byte stream cipher and a hand-written Base64 codec, optionally
 * compressing first. Encrypt compresses the text, then EncryptPass resets three 32-bit key
 * registers, feeds every key character through ActKey, XORs each data byte with the current key
 * byte, advances the registers with that plaintext byte, and encodes the result with
 * Encode64DataStringB. Decrypt reverses this: Decode64DataString, XOR with the same key stream fed
 * with the recovered bytes, then decompression. The registers and tables are instance fields
 * shared by ActKey and the two Pass methods, and init_crc must fill crctab before any ActKey call.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace DorviFen.Server.Service.License.Encryption
{
    class SIPEncryption
    {
        
        /// <summary>
        /// Encrypt and Decrypt use this key when the caller passes a null or empty Key.
        /// </summary>
        private const string conStaff = "LICENSE_ENCRYPTION_KEY_PLACEHOLDER";
        /// <summary>
        /// Both tables are filled by init_crc. ActKey indexes crctab, and crcinvtab maps each
        /// entry's top byte to that entry shifted left 8 bits and XORed with its index.
        /// </summary>
        private uint[] crctab = new uint[256];
        private uint[] crcinvtab = new uint[256];
        /// <summary>
        /// These are the running key registers; EncryptPass and DecryptPass reset them to fixed
        /// start values, so every call begins from the same state.
        /// </summary>
        private uint k0;
        private uint k1;
        private uint k2;


        private const string Alphabet =
              "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

        /// <summary>
        /// Maps a 6-bit value to its alphabet character and returns false for values above 63,
        /// leaving character untouched.
        /// </summary>
        public bool ValueToCharacter(byte value, ref char character)
        {
            bool bResult = true;
            if (value > 63)
                bResult = false;
            else
                character = Alphabet[value];
            return bResult;
        }

        /// <summary>
        /// The position found by the linear search is the 6-bit value; for example, 'T' gives 19,
        /// and a character outside the alphabet returns false.
        /// </summary>
        public bool CharacterToValue(char character, ref byte value)
        {
            bool bResult = true;
            // in real code, might want to set up 
            // static array value to char mapping.
            int Loc = Alphabet.IndexOf(character);
            if (Loc == -1)
                bResult = false;
            else
                value = (byte)Loc;
            return bResult;
        }

        /// <summary>
        /// Keeps only alphabet characters and '=', so whitespace or line breaks are dropped before
        /// decoding.
        /// </summary>
        public string filterLine(string InputData)
        {
            byte bstemp = 0;
            string sOutputData = "";
            char char1;
            foreach (char char1_loopVariable in InputData)
            {
                char1 = char1_loopVariable;
                if (CharacterToValue(char1, ref bstemp) || char1 == '=')
                    sOutputData += char1;

            }
            return sOutputData;
        }

        /// <summary>
        /// Standard Base64 over 3-byte groups. byteslen counts the bytes still left and goes
        /// negative once the input runs out, and that negative count selects '=' for the third and
        /// fourth characters. For the single byte 77 ('M'): 77&gt;&gt;2 = 19 gives 'T';
        /// (77&amp;3)&lt;&lt;4 = 16 gives 'Q'; byteslen is then -1, so both remaining characters
        /// are '=', giving "TQ==".
        /// </summary>
        public string Encode64DataStringB(byte[] aData)
        {
            string x;
            long byteslen;
            long s;
            byte j, prev, index;
            char DataOut = ' ';
            byteslen = aData.Length;
            s = 0;
            x = "";
            if (byteslen == 0)
                return "";

            do
            {
                j = aData[s++]; byteslen--;
                index = (byte)(j >> 2);

                if (!ValueToCharacter(index, ref DataOut))
                    return "";

                x += DataOut;

                prev = j;

                // When there is no next byte, zero bits fill the low part of the next character,
                // and byteslen is still decremented to mark the shortfall.
                if (byteslen == 0)
                    j = 0;
                else
                    j = aData[s++];
                byteslen--;
                index = (byte)(((prev & 0x03) << 4) + (j >> 4));

                if (!ValueToCharacter(index, ref DataOut))
                    return "";
                x += DataOut;

                prev = j;

                if (byteslen < 0)
                    DataOut = '=';
                else
                {
                    if (byteslen == 0)
                        j = 0;
                    else
                        j = aData[s++];
                    byteslen--;
                    index = (byte)(((prev & 0x0f) << 2) + (j >> 6));

                    if (!ValueToCharacter(index, ref DataOut))
                        return "";
                }
                x += DataOut;

                if (byteslen < 0)
                    DataOut = '=';
                else
                {
                    index = (byte)(j & 0x3F);

                    if (!ValueToCharacter(index, ref DataOut))
                        return "";
                }

                x += DataOut;

            } while (byteslen > 0);

            return x;
        }

        /// <summary>
        /// Reverses Encode64DataStringB and returns each decoded byte as one char (0–255) rather
        /// than as a byte array. It returns "" when the filtered length is not divisible by 4, when
        /// either of a group's first two characters is outside the alphabet, or when '=' appears
        /// anywhere but the last two positions. Example: "TQ==" gives j=19 and k=16, and
        /// (19&lt;&lt;2)+(16&gt;&gt;4) = 77, the single char 'M'.
        /// </summary>
        public string Decode64DataString(string sData)
        {

            string result = "";
            long byteslen;

            int s = -1;
            byte j = 0, k = 0;

            byte index;
            char DataOut = ' ';

            if (sData == "")
                return "";
            sData = filterLine(sData);

            byteslen = sData.Length;

            if ((byteslen % 4) != 0)
                return "";

            do
            {

                // s starts at -1, so the pre-increment reads index 0 first, and each group leaves
                // s on its fourth character.
                if (!CharacterToValue(DataOut = sData[s = s + 1], ref j))
                    return "";

                if (!CharacterToValue(DataOut = sData[s = s + 1], ref k))
                    return "";

                // The byte cast drops the bits shifted above 8, keeping 6 bits of j and 2 of k.
                index = (byte)((j << 2) + (k >> 4));

                result += (char)index;

                if ((DataOut = sData[s = s + 1]) == '=')
                {

                    // '=' in third place is valid only in the final group, and it must be followed
                    // by a second '='.
                    if (s != byteslen - 2)
                        return "";

                    if (sData[s + 1] != '=')
                        return "";

                }
                else
                {
                    if (!CharacterToValue(DataOut, ref j))
                        return "";

                    index = (byte)((k << 4) + (j >> 2));
                    result += (char)index;
                }

                if ((DataOut = sData[s = s + 1]) == '=')
                {

                    if (s != byteslen - 1)
                        return "";
                }
                else
                {
                    if (!CharacterToValue(DataOut, ref k))
                        return "";

                    index = (byte)((j << 6) + k);
                    result += (char)index;
                }

            } while (s < byteslen - 1);

            return result;

        }

        /// <summary>
        /// For each n from 0 to 255, the value is shifted right eight times, XORed with the
        /// constant whenever the bit shifted out was 1, and stored in crctab. EncryptPass and
        /// DecryptPass rebuild the tables on every call.
        /// </summary>
        public void init_crc()
        {
            uint poly = 0;
            for (uint n = 0; n <= 255; n++)
            {
                poly = n;
                for (byte i = 0; i <= 7; i++)
                    if ((poly % 2) != 0) poly = (poly >> 1) ^ 3988292384;
                    else poly = poly >> 1;
                crctab[n] = poly;
                crcinvtab[crctab[n] >> 24] = crctab[n] << 8 ^ n;
                if (n == 255)
                    System.Diagnostics.Debug.WriteLine(n);
            }
        }

        /// <summary>
        /// lo returns bits 0–7 and hi returns bits 8–15; for example, with 0x1234, hi gives 0x12
        /// and lo gives 0x34.
        /// </summary>
        public static byte lo(uint n)
        {
            return (byte)(n & ((uint)255));
        }
        public static byte hi(uint n)
        {
            return (byte)((n & ((uint)65280)) / 256);
        }

        public static byte[] StringToBytes(string s)
        {
            byte[] ba = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
                ba[i] = (byte)s[i];

            return ba;
        }

        public static string BytesToString(byte[] bar)
        {
            string Result = "";
            for (int i = 0; i < bar.Length; i++)
                Result += Convert.ToChar(bar[i]);

            return Result;
        }
        /// <summary>
        /// Advances the three registers with byte c0 and returns the next key byte. k0 is mixed
        /// through crctab. k1 becomes (k1 + low byte of k0) * 134775813 + 1, reduced modulo 2^32.
        /// k2 is mixed with k1's second byte. The output uses k2's low byte with its two lowest
        /// bits set: a low byte of 16 gives 19, then 19*(19^1) = 19*18 = 342, and 342&gt;&gt;8 = 1.
        /// </summary>
        public byte ActKey(byte c0)
        {
            ushort bxc;
            {
                k0 = (k0 >> 8) ^ crctab[lo(k0) ^ c0];
                long temp = 134775813;
                temp = (k1 + lo(k0)) * temp + 1;
                // The product fits in a long, and subtracting the whole multiples of 2^32 leaves
                // temp mod 2^32, since temp is non-negative here.
                long temp1 = temp - (long)(4294967296 * Decimal.Truncate((decimal)(temp / 4294967296)));
                k1 = (uint)temp1;
                bxc = (ushort)(lo(k2) ^ hi(k1));
                k2 = (k2 >> 8) ^ crctab[bxc];
            }
            bxc = (byte)(lo(k2 | 3));
            bxc = (byte)((bxc * (bxc ^ 1)) >> 8);
            return lo(bxc);

        }
        /// <summary>
        /// Each key byte depends on the key and on every earlier plaintext byte, so decryption must
        /// feed the same plaintext bytes back in the same order. With an empty pass, chipher stays
        /// 0 and the first byte passes through unchanged.
        /// </summary>
        public void EncryptPass(ref string sPas, string pass, bool Compressed = false)
        {
            init_crc();
            k1 = 305419896;
            k0 = 591751049;
            k2 = 878082192;
            long plen;
            byte prevd;
            byte chipher = 0;
            byte[] Data;
            for (int i = 0; i <= pass.Length - 1; i++)
                chipher = ActKey((System.Convert.ToByte(System.Convert.ToChar(pass[i]))));
            byte[] sData;
            // With Compressed, the input is the Base64 from CompressString and is decoded back to
            // the raw deflate bytes; otherwise each char keeps only its low byte.
            if (Compressed)
                sData = System.Convert.FromBase64String(sPas);
            else
                sData = StringToBytes(sPas);

            plen = sData.Length;
            Data = new byte[plen];

            for (int i = 0; i <= plen - 1; i++)
            {
                prevd = sData[i];
                Data[i] = (byte)(prevd ^ chipher);
                // The plaintext byte, not the ciphertext, advances the key stream.
                chipher = ActKey(prevd);
            }
            sPas = this.Encode64DataStringB(Data);
        }

        public void DecryptPass(ref string s, string pass)
        {
            init_crc();
            k1 = 305419896;
            k0 = 591751049;
            k2 = 878082192;
            int i;
            long plen;
            byte prevd;
            byte chipher = 0;
            i = 0;
            for (; i <= pass.Length - 1; i++)
                chipher = ActKey((System.Convert.ToByte(System.Convert.ToChar(pass[i]))));
            // Invalid Base64 decodes to "", so s comes back empty.
            string ss = Decode64DataString(s);
            plen = ss.Length;
            byte[] dcd = new byte[plen];
            s = "";
            i = 0;
            for (; i <= plen - 1; i++)
            {
                prevd = (byte)ss[i];
                dcd[i] = (byte)(prevd ^ chipher);
                s += System.Convert.ToChar(dcd[i]);
                // Feeds in the recovered plaintext byte, matching the order EncryptPass used.
                chipher = ActKey(dcd[i]);
            }
        }

        public string Decrypt(string S, bool Decompress = true, string Key = "")
        {
            if (S == null || S == "")
                return "";
            string Ss = S;
            if ((Key == "" || Key == null))
                Key = SIPEncryption.conStaff;
            DecryptPass(ref Ss, Key);
            // Decompress should match the Compress flag given to Encrypt; DecompressString turns
            // the one-char-per-byte output of DecryptPass back into bytes.
            if (Decompress)
                Ss = Compression.SIPCompression.DecompressString(Ss);
            return (Ss);
        }

        public string Encrypt(string S, bool Compress = true, string Key = "")
        {
            if (S == null)
                S = "";
            string Ss = S;
            if ((Key == "" || Key == null))
                Key = SIPEncryption.conStaff;
            if (Compress)
                Ss = Compression.SIPCompression.CompressString(Ss);

            // Compress also serves as EncryptPass's Compressed flag, because only compressed data
            // arrives as Base64.
            EncryptPass(ref Ss, Key, Compress);

            return Ss;
        }


        /// <summary>
        /// Returns the 16-byte MD5 of the UTF-8 text as 32 uppercase hex characters.
        /// </summary>
        public static string MD5(string input)
        {
            // Use input string to calculate MD5 hash
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            inputBytes = md5.ComputeHash(inputBytes);

            StringBuilder sb = new StringBuilder();
            foreach (byte b in inputBytes)
                sb.Append(b.ToString("x2").ToUpper());
            
            string o=sb.ToString();
            
            return o;
        }



    }
}
