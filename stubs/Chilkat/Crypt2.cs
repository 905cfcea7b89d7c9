// Stand-in for the Chilkat .NET library (not served): Global and Crypt2 with only the members this
// suite calls, doing the real work with .NET's own crypto classes (MD5, TripleDES ECB, base64).
using System;
using System.Security.Cryptography;
using System.Text;

namespace Chilkat
{
    public class Global
    {
        /// <summary>The library itself unlocks any code for its trial; so does this stand-in.</summary>
        public bool UnlockBundle(string unlockCode)
        {
            return true;
        }

        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }
    }

    public class Crypt2
    {
        public string HashAlgorithm { get; set; } = "sha1";
        public string EncodingMode { get; set; } = "base64";
        public string CryptAlgorithm { get; set; } = "aes";
        public string CipherMode { get; set; } = "cbc";
        /// <summary>0 = PKCS7, 1 = FIPS81 (random bytes, last byte holds the count), 3 = zeros.</summary>
        public int PaddingScheme { get; set; }
        public string Charset { get; set; } = "utf-8";
        public string LastErrorText { get; private set; } = string.Empty;

        byte[] m_Key;

        public string HashStringENC(string str)
        {
            using (HashAlgorithm hash = System.Security.Cryptography.HashAlgorithm.Create(HashAlgorithm.Replace("-", "").ToUpperInvariant()))
            {
                return Encode(hash.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty)));
            }
        }

        public void SetEncodedKey(string keyStr, string encoding)
        {
            m_Key = Decode(keyStr, encoding);
        }

        public string EncryptStringENC(string str)
        {
            using (ICryptoTransform transform = CreateAlgorithm().CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(str ?? string.Empty);
                int pad = 8 - data.Length % 8;
                byte[] padded = new byte[data.Length + pad];
                Buffer.BlockCopy(data, 0, padded, 0, data.Length);
                if (PaddingScheme == 1)
                {
                    byte[] random = new byte[pad - 1];
                    new RNGCryptoServiceProvider().GetBytes(random);
                    Buffer.BlockCopy(random, 0, padded, data.Length, random.Length);
                }
                else
                {
                    // Any padding scheme other than 1 pads PKCS7-style here, so scheme 3 gives no
                    // zero bytes, unlike Chilkat; Charset is ignored too, and strings are always
                    // UTF-8.
                    for (int i = data.Length; i < padded.Length - 1; i++)
                        padded[i] = (byte)pad;
                }
                padded[padded.Length - 1] = (byte)pad;
                return Encode(transform.TransformFinalBlock(padded, 0, padded.Length));
            }
        }

        public string DecryptStringENC(string str)
        {
            using (ICryptoTransform transform = CreateAlgorithm().CreateDecryptor())
            {
                byte[] data = Decode(str, EncodingMode);
                byte[] plain = transform.TransformFinalBlock(data, 0, data.Length);
                int pad = plain.Length == 0 ? 0 : plain[plain.Length - 1];
                if (pad < 1 || pad > 8 || pad > plain.Length)
                {
                    LastErrorText = "Invalid padding";
                    return string.Empty;
                }
                return Encoding.UTF8.GetString(plain, 0, plain.Length - pad);
            }
        }

        SymmetricAlgorithm CreateAlgorithm()
        {
            // Only 3DES works in this stub; Chilkat's default aes and its other algorithms throw
            // NotSupportedException here, which the calling methods don't catch, where Chilkat
            // returns an empty result and sets LastErrorText.
            if (!string.Equals(CryptAlgorithm, "3des", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Crypt algorithm " + CryptAlgorithm);
            TripleDES des = new TripleDESCryptoServiceProvider();
            des.Mode = string.Equals(CipherMode, "ecb", StringComparison.OrdinalIgnoreCase) ? System.Security.Cryptography.CipherMode.ECB : System.Security.Cryptography.CipherMode.CBC;
            des.Padding = PaddingMode.None;
            des.Key = m_Key;
            return des;
        }

        string Encode(byte[] data)
        {
            if (string.Equals(EncodingMode, "hex", StringComparison.OrdinalIgnoreCase))
                return BitConverter.ToString(data).Replace("-", "");
            return Convert.ToBase64String(data);
        }

        static byte[] Decode(string str, string encoding)
        {
            if (string.Equals(encoding, "hex", StringComparison.OrdinalIgnoreCase))
            {
                byte[] data = new byte[str.Length / 2];
                for (int i = 0; i < data.Length; i++)
                    data[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);
                return data;
            }
            return Convert.FromBase64String(str);
        }
    }
}
