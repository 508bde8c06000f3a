using System.Security.Cryptography;

namespace Zendavio.Common
{
    /// <summary>
    /// Работа с массивом байт.
    /// </summary>
    public sealed class ByteUtils
    {
        /// <summary>
        /// Вычисляет хэш для массива байт.
        /// </summary>
        /// <param name="aChunkData">Массив байт.</param>
        /// <returns>Hash для массива байт.</returns>
        public static string CalculateHash(byte[] aChunkData)
        {
            // The MD5 hex string is only compared for equality against a stored value.
            using (MD5 md5 = MD5.Create())
            {
                return ConvertUtils.BytesToHexString(md5.ComputeHash(aChunkData));
            }
        }

        /// <summary>
        /// Проверяет хэш.
        /// </summary>
        /// <param name="aChunkData">Данные.</param>
        /// <param name="aHash">Hash.</param>
        /// <returns>Результат проверки.</returns>
        public static bool CheckHash(byte[] aChunkData, string aHash)
        {
            // The comparison is ordinal and case-sensitive, so aHash must use the same hex letter
            // case that ConvertUtils.BytesToHexString produces.
            return ByteUtils.CalculateHash(aChunkData) == aHash;
        }
    }
}
