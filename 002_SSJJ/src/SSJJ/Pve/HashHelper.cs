using System.Security.Cryptography;
using System.Text;

namespace SSJJ.Pve
{
    /// <summary>
    /// Hashes used to sign PVE results: the MD5 of the ASCII text as lower-case hex, the same form
    /// as the login password hash.
    /// </summary>
    public static class HashHelper
    {
        public static string CreateMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.ASCII.GetBytes(input));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                    sb.Append(hash[i].ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
