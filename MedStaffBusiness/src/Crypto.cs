namespace MedStaffBusiness
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Security-cryptography
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// Получить хэш md5 от строки
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string getMd5Hash(string input)
        {
            // Returns the MD5 as 32 lowercase hex characters.
            using (MD5 md5Hash = MD5.Create())
            {
                // convert string to stream
                byte[] inputBytes = Encoding.Default.GetBytes(input);

                // encrypt stream
                byte[] hash = md5Hash.ComputeHash(inputBytes);

                // convert encrypted 'things' to a string
                StringBuilder sBuilder = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sBuilder.Append(hash[i].ToString("x2"));
                }
                return sBuilder.ToString();
            }
        }

        /// <summary>
        /// Сравнить хэши
        /// </summary>
        /// <param name="input">Строка для сравнения</param>
        /// <param name="hash">Хэш для сравнения</param>
        /// <returns></returns>
        public static bool verifyMd5Hash(string input, string hash)
        {
            string hashOfInput = getMd5Hash(input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // Case-insensitive, so stored hashes in upper or lower case both match.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
