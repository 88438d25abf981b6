// Stand-in for the Paytm checksum package, which is not served here; written for this project.
// A signature is the Base64 of HMAC-SHA256 over the UTF-8 bytes of the body, keyed with the
// UTF-8 bytes of the merchant key. The service signs its requests with it and the Outside
// stand-in's Paytm gateway checks them (and signs its replies) with the same two calls.
using System;
using System.Security.Cryptography;
using System.Text;

namespace PaytmChecksum
{
    public class Checksum
    {
        public static string generateSignature(string body, string key)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key ?? "")))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(body ?? "")));
        }

        public static bool verifySignature(string body, string key, string checksum)
        {
            if (string.IsNullOrEmpty(checksum)) return false;
            byte[] expected = Encoding.ASCII.GetBytes(generateSignature(body, key));
            byte[] given = Encoding.ASCII.GetBytes(checksum);
            if (expected.Length != given.Length) return false;
            int diff = 0;
            for (int i = 0; i < expected.Length; i++) diff |= expected[i] ^ given[i];
            return diff == 0;
        }
    }
}
