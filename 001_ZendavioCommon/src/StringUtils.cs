using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Zendavio.Common
{
    /// <summary>
    /// Конкатинация строк.
    /// </summary>
    public sealed class StringUtils
    {
        /// <summary>
        /// Конкатинирует строку с новой строкой.
        /// </summary>
        /// <param name="aStr"> Исходная строка.</param>
        /// <param name="aAddedStr"> Добавляемая строка.</param>
        /// <returns> Возвращает строку.</returns>
        public static string ConcatNewLineString(string aStr, string aAddedStr)
        {
            // A null aStr becomes empty plus a newline, and the newline is skipped if aStr already
            // ends with one.
            if ((aStr == null) || !aStr.EndsWith(Environment.NewLine))
                return aStr + Environment.NewLine + aAddedStr;
            else
                return aStr + aAddedStr;
        }

        /// <summary>
        /// Извлекает строку из кавычек
        /// </summary>
        /// <param name="aStr">Строка в кавычках.</param>
        /// <returns>Извлечённая строка.</returns>
        public static string DequoteString(string aStr, char aQuoteChar)
        {
            // A single quote char alone passes both checks, and Substring(1, -1) then throws
            // ArgumentOutOfRangeException. A null aStr throws NullReferenceException.
            if (!aStr.StartsWith(aQuoteChar.ToString()) || !aStr.EndsWith(aQuoteChar.ToString()))
                throw new ArgumentException("No quotechar on start or end of string.");
            // Strips the outer quotes and turns each doubled quote into one, e.g. 'it''s' becomes
            // it's.
            return aStr.Substring(1, aStr.Length - 2).Replace(aQuoteChar.ToString() + aQuoteChar.ToString(), aQuoteChar.ToString());
        }

        /// <summary>
        /// Возвращает результат соотвествия null и string.empty.
        /// </summary>
        /// <param name="aInputValue">Входящая строка.</param>
        /// <returns>Возвращает результат проверки на пустоту строки.</returns>
        public static bool IsEmptyStr(string aInputValue)
        {
            return (aInputValue == null) || (aInputValue.Length == 0);
        }

        /// <summary>
        /// Обрезает строку справа, если требутся.
        /// </summary>
        /// <param name="aInputValue">Входящая строка.</param>
        /// <param name="aMaxLength">Длина, которую нужно получить.</param>
        /// <returns>Возвращает строку с отрезанным вправо информацией, для укладывания строки в нужный размер.</returns>
        public static string LeftStr(string aInputValue, int aMaxLength)
        {
            if (aInputValue == null)
                return null;
            else
                return aInputValue.Substring(0, Math.Min(aInputValue.Length, aMaxLength));
        }

        /// <summary>
        /// Создаёт строку, котоая может включать в себя кавычки.
        /// </summary>
        /// <param name="aText">Входящая строка.</param>
        /// <returns>Строка с кавычками.</returns>
        public static string QuotedString(string aText)
        {
            return QuotedString(aText, '\'');
        }

        /// <summary>
        /// Создаёт строку, котоая может включать в себя кавычки.
        /// </summary>
        /// <param name="aText">Входящая строка.</param>
        /// <param name="aQuoteChar">Входящий символ-ограничитель.</param>
        /// <returns>Строка с кавычками.</returns>
        public static string QuotedString(string aText, char aQuoteChar)
        {
            string quote = new string(aQuoteChar, 1);
            // Walking backwards lets Insert add characters without moving the indices still to be
            // checked. For example, a'b becomes 'a''b'.
            for (int i = aText.Length - 1; i >= 0; i--)
                if (aText[i] == aQuoteChar)
                    aText = aText.Insert(i, quote);
            return aQuoteChar + aText + aQuoteChar;
        }

        /// <summary>
        /// Обобщённый StringIndexOf.
        /// </summary>
        public static int StringIndexOf(string aString, string aValue, int aStartIndex)
        {
            // Empty, null and too-long patterns all return -1 rather than throwing.
            if ((aString == null) || (aValue == null) || (aValue.Length == 0) || (aValue.Length > aString.Length))
                return -1;
            // The last start that still fits is Length - aValue.Length, e.g. length 5 with pattern
            // 2 allows starts 0..3.
            int last = aString.Length - aValue.Length + 1;
            if (aStartIndex >= last)
                return -1;
            // A negative aStartIndex is not checked and throws IndexOutOfRangeException.
            for (int i = aStartIndex;i < last; i++)
            {
                bool isFound = true;
                for (int j = 0; j < aValue.Length; j++)
                    if (aString[i + j] != aValue[j])
                    {
                        isFound = false;
                        break;
                    }
                if (isFound)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Обобщённый StringIndexOf.
        /// </summary>
        public static int StringIndexOf(string aString, char aValue, int aStartIndex)
        {
            if ((aString == null) || (aStartIndex >= aString.Length))
                return -1;
            for (int i = aStartIndex; i < aString.Length; i++)
                if (aString[i] == aValue)
                    return i;
            return -1;
        }

        /// <summary>
        /// Обрезает ена переданной строке слово до разделителя(',') 
        /// одним из значений int и изменяет пареметр на оставшиеся строки.
        /// </summary>
        /// <param name="aString">Конвертируемая строка.</param>
        /// <returns>Отрезанное значение.</returns>
        public static int CutIntParam(ref string aString)
        {
            // Splitting into at most two parts keeps the rest intact, e.g. "3,4,5" returns 3 and
            // leaves "4,5".
            string[] arr = aString.Split(new char[] { ',' }, 2);
            int value = -1;
            switch(arr.GetLength(0))
            {
                // String.Split never returns an empty array, so this branch does not run in
                // practice.
                case 0:
                    throw new SystemException("CutIntParam");
                case 1:
                    // An empty or non-numeric field makes int.Parse throw FormatException.
                    value = int.Parse(arr[0]);
                    aString = string.Empty;
                    break;
                default:
                    value = int.Parse(arr[0]);
                    aString = arr[1];
                    break;
            }
            return value;
        }

        /// <summary>
        /// Добавляет значение к строке.
        /// </summary>
        /// <param name="aString">Входящая строка.</param>
        /// <param name="aValue">Добавляемое значение.</param>
        public static void AddIntParam(ref string aString, int aValue)
        {
            // Only the empty string starts a new list; a null aString falls through and becomes
            // ",5".
            if (aString == string.Empty)
            {
                aString = aValue.ToString();
                return;
            }
            aString += "," + aValue.ToString();
        }

        /// <summary>
        /// FormD splits accented letters into a base letter plus combining marks, and the marks are
        /// dropped, e.g. é becomes e.
        /// </summary>
        public static String RemoveDiacritics(String s)
        {
            String normalizedString = s.Normalize(NormalizationForm.FormD);
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                Char c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }

            return stringBuilder.ToString();
        }
    }
}
