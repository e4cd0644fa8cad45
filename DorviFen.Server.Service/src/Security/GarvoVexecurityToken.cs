/*
 * Represents an issued access token: a unique ID, a UTC validity window, the issuer, the user
 * principal and the requesting IP. Validate checks the window, then the issuer, then the IP,
 * stopping at the first failure. Encrypt serializes the whole token, encrypts it with Rijndael and
 * appends an HMAC-SHA256 tag; the static Decrypt checks the tag and then decrypts. Both derive
 * their keys from the same password and salt, so those must match. ToBase64String and
 * FromBase64String give the serialized form without encryption.
 */
using System;
using DorviFen.Server.BusinessLogic.Security;

using System.Security.Cryptography;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.BusinessLogic.Helper;
using System.IO;
using System.Text;
namespace DorviFen.Server.Service.Security
{
    /// <summary>
    /// Marked serializable so ServiceHelper can convert the whole object, principal included, to
    /// and from bytes.
    /// </summary>
    [Serializable]
    public class GarvoVexecurityToken
    {
        #region Private Members

        private Guid m_uniqueId;
        private DateTime m_validFrom;
        private DateTime m_validTo;
        private string m_issuer;
        private UserPrincipal m_userPrincipal;
        private string m_requestorIP;

        /// <summary>
        /// Validity starts at DateTime.Now, and the next constructor supplies a new Guid as the ID.
        /// </summary>
        public GarvoVexecurityToken(string ip, DateTime validTo, string issuer, UserPrincipal userPrincipal) : this(ip, DateTime.Now, validTo, issuer, userPrincipal)
        {
           
        }

        public GarvoVexecurityToken(string ip, DateTime validFrom, DateTime validTo,  string issuer, UserPrincipal userPrincipal) : this(
            Guid.NewGuid(), ip, validFrom, validTo,  issuer, userPrincipal)
        {
        }

        public GarvoVexecurityToken(Guid id, string ip, DateTime validFrom, DateTime validTo,  string issuer, UserPrincipal userPrincipal)
        {
            m_uniqueId = id;

            m_requestorIP = ip;
            // Assigning through the setters stores both bounds in UTC, which is what ValidateDates
            // compares against DateTime.UtcNow.
            ValidFrom = validFrom;
            ValidTo = validTo;
           
            m_issuer = issuer;
            m_userPrincipal = userPrincipal;
        }
        #endregion

        public Guid Id
        {
            get { return m_uniqueId;}
        }

        public DateTime ValidFrom
        {
                    get{
                               return m_validFrom;
                       }
            private set //set new security token
        {
            m_validFrom = value.ToUniversalTime();
        }

    }

        public DateTime ValidTo
        {
            get
            {
                return m_validTo;
            }
            private set //set new security token
            {
                m_validTo = value.ToUniversalTime();
            }
        }

        public string Issuer
        {
            get
            {
                return m_issuer;
            }
        }

        public UserPrincipal UserPrincipal
        {
            get
            {
                return m_userPrincipal;
            }
        }
        public string RequestorIP
        {
            get { return m_requestorIP; }
        }



        #region Public Methods
        public bool Validate(string[] trustedIssuers, string ip)
        {
            bool result = ValidateDates();
            result = result && ValidateIssuer(trustedIssuers);
            result = result && ValidateIP(ip);
            return result;
        }

        /// <summary>
        /// The output is the IV (16 bytes for the default 128-bit block), then the ciphertext, then
        /// a 32-byte HMAC over the IV and ciphertext, all Base64-encoded. Example: 100 serialized
        /// bytes pad to 112 cipher bytes, giving 16+112+32 = 160 bytes, or 216 Base64 characters.
        /// </summary>
        public string Encrypt(string password, string salt)
        {
            SymmetricAlgorithm alg = new RijndaelManaged();
            var bSalt = System.Text.UTF8Encoding.UTF8.GetBytes(salt);

            var derivedBytes = new Rfc2898DeriveBytes(password, bSalt);

            // The first derived bytes form the cipher key and the next 32 form the MAC key;
            // Decrypt takes them in the same order to obtain the same keys.
            alg.Key = derivedBytes.GetBytes(alg.KeySize / 8);
            byte[] macKey = derivedBytes.GetBytes(32);
            // A fresh random IV on each call makes repeated encryptions of the same token differ.
            alg.GenerateIV();

            byte[] contextBytes = ServiceHelper.ConvertToByteArray(this);

            byte[] output = null;
            ICryptoTransform transform = alg.CreateEncryptor();
            using (var ms = new System.IO.MemoryStream())
            {
                ms.Write(alg.IV, 0, alg.IV.Length);
                // Disposing the CryptoStream writes the final padded block before ms.ToArray reads
                // the result.
                using (var cs = new System.Security.Cryptography.CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(contextBytes, 0, contextBytes.Length);
                }
                byte[] cipherBytes = ms.ToArray();
                using (var hmac = new HMACSHA256(macKey))
                {
                    byte[] mac = hmac.ComputeHash(cipherBytes);
                    output = new byte[cipherBytes.Length + mac.Length];
                    Buffer.BlockCopy(cipherBytes, 0, output, 0, cipherBytes.Length);
                    Buffer.BlockCopy(mac, 0, output, cipherBytes.Length, mac.Length);
                }
            }
            return Convert.ToBase64String(output);
        }

        /// <summary>
        /// Throws CryptographicException, before any decryption, when the data is shorter than the
        /// IV plus the MAC or the tag does not match; data that is not Base64 throws from
        /// Convert.FromBase64String.
        /// </summary>
        public static GarvoVexecurityToken Decrypt(string password, string salt, string data)
        {
            SymmetricAlgorithm alg = new RijndaelManaged();
            var bSalt = System.Text.UTF8Encoding.UTF8.GetBytes(salt);
            var derivedBytes = new Rfc2898DeriveBytes(password, bSalt);

            alg.Key = derivedBytes.GetBytes(alg.KeySize / 8);
            byte[] macKey = derivedBytes.GetBytes(32);

            byte[] encodedBytes = Convert.FromBase64String(data);
            int ivLength = alg.BlockSize / 8;
            int macLength = 32;
            if (encodedBytes.Length < ivLength + macLength)
                throw new CryptographicException("Invalid token data.");
            int cipherLength = encodedBytes.Length - ivLength - macLength;
            using (var hmac = new HMACSHA256(macKey))
            {
                byte[] expectedMac = hmac.ComputeHash(encodedBytes, 0, ivLength + cipherLength);
                // Every MAC byte is XORed and OR-ed into diff, so the loop runs over all 32 bytes
                // wherever the first difference lies.
                int diff = 0;
                for (int i = 0; i < macLength; i++)
                    diff |= expectedMac[i] ^ encodedBytes[ivLength + cipherLength + i];
                if (diff != 0)
                    throw new CryptographicException("Invalid token data.");
            }
            byte[] iv = new byte[ivLength];
            Buffer.BlockCopy(encodedBytes, 0, iv, 0, ivLength);
            alg.IV = iv;
            byte[] output = null;
            ICryptoTransform transform = alg.CreateDecryptor();
            using (var ms = new System.IO.MemoryStream())
            {
                using (var cs = new System.Security.Cryptography.CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(encodedBytes, ivLength, cipherLength);
                }
                output = ms.ToArray();
            }

            return ServiceHelper.ConvertFromByteArray<GarvoVexecurityToken>(output);
        }

        public string ToBase64String()
        {
            return ServiceHelper.ConvertToBase64String(this);
        }

        public static GarvoVexecurityToken FromBase64String(string data)
        {
            return ServiceHelper.ConvertFromBase64String<GarvoVexecurityToken>(data);
        }

        /// <summary>
        /// Sets the new end to now plus expirationInterval seconds, stored in UTC, and leaves
        /// ValidFrom unchanged.
        /// </summary>
        public void Renew(int expirationInterval)
        {
            ValidTo = DateTime.Now.AddSeconds(expirationInterval);
        }

        #endregion

        #region Private Methods

        public bool ValidateIssuer(string[] trustedIssuers)
        {
            // Requires an exact, case-sensitive match with one of the listed issuers.
            int index = Array.FindIndex(trustedIssuers, x => x.Equals(m_issuer));
            return index >= 0;
        }

        public bool ValidateDates()
        {
            // Both bounds are inclusive.
            return m_validFrom <= DateTime.UtcNow && m_validTo >= DateTime.UtcNow;
        }

        public bool ValidateIP(string ip)
        {
            return m_requestorIP == ip;
        }

        #endregion

        /// <summary>
        /// Two tokens are equal when their issuer, ID, both dates, IP and the principal's user name
        /// all match; for any other object, or null, object.Equals gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
			var that = obj as GarvoVexecurityToken;
			if (null != that)
			{
				bool result =
					m_issuer == that.m_issuer &&
					m_uniqueId == that.m_uniqueId &&
					m_validFrom == that.m_validFrom &&
					m_validTo == that.m_validTo &&
					m_userPrincipal.UserContext.Name == that.m_userPrincipal.UserContext.Name &&
					m_requestorIP == that.m_requestorIP;
					
				return result;
			}
			return base.Equals(obj);
        }


		/// <summary>
		/// Combines the field hash codes with XOR.
		/// </summary>
		public override int GetHashCode()
		{
			return m_issuer.GetHashCode() ^
				   m_uniqueId.GetHashCode() ^
				   m_userPrincipal.GetHashCode() ^
				   m_validFrom.GetHashCode() ^
				   m_validTo.GetHashCode() ^
		           m_requestorIP.GetHashCode();
		}
    }
}
