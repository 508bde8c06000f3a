/*
 * Splits a database connection string into name/value pairs held in a StringDictionary, lets
 * callers read or replace values by name, and writes the pairs back as a string. The constructor
 * parses at once. The indexer and DecryptPassword then edit the dictionary, and ToString rebuilds
 * the text, skipping entries whose value is null. The static helpers chain these steps: parse,
 * change one entry, serialize.
 */
#region

using System;
using System.Collections.Specialized;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Text;

#endregion

namespace Zendavio.Common.Data
{
    /// <summary>
    /// Класс для работы со строкой подключения.
    /// </summary>
    public class DBConnectionStringParser
    {
        // separator for different params in connection string
        const char cParamSeparator = ';';
        // quote char
        const char cQuoteChar = '"';
        // separator parameter and value
        const char cValueSeparator = '=';
        // key for password param
        private const string cPasswordKey = "password";

        /// <summary>
        /// Holds the text being parsed; Parse appends a trailing ';' to it, so after construction
        /// it need not equal the caller's string.
        /// </summary>
        private string connectionString;

        // контейнер для параметров
        private StringDictionary items = new StringDictionary();

        /// <summary>
        /// Parsing runs here, so an unclosed quoted value throws ArgumentException from the
        /// constructor.
        /// </summary>
        public DBConnectionStringParser(string connectionString)
        {
            this.connectionString = connectionString;
            Parse();
        }

        string DequoteString(string aStr)
        {
            // Strips one pair of quotes only when the value both starts and ends with the quote
            // char, e.g. "a;b" becomes a;b, while a"b is returned unchanged.
            if (aStr.IndexOf(cQuoteChar) == 0 && aStr.LastIndexOf(cQuoteChar) == aStr.Length - 1)
                return aStr.Substring(1, aStr.Length - 2);
            else
                return aStr;
        }

        string QuoteString(string aStr)
        {
            // Any character other than a letter or digit, such as a space, '=' or ';', forces
            // quoting; an empty value has no such character and is written bare.
            foreach (char c in aStr)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return StringUtils.QuotedString(aStr, cQuoteChar);
                }
            }

            return aStr;
        }

        /// <summary>
        /// Дешифрует пароль в строке подключения.
        /// </summary>
        public void DecryptPassword()
        {
            if (items.ContainsKey(cPasswordKey))
            {
                // Replaces the stored password value with the result of Utils.MD5Digest; the key
                // match ignores case because StringDictionary lowercases its keys.
                items[cPasswordKey] = Utils.MD5Digest(items[cPasswordKey]);
            }
        }

        /// <summary>
        /// Разобрать строку подключения к свойства
        /// </summary>
        protected void Parse()
        {
            // Clearing first makes Parse repeatable on the same instance.
            items.Clear();

            // подготовка строки - на конце должен быть разделитель
            if (this.connectionString.LastIndexOf(cParamSeparator) != connectionString.Length)
                this.connectionString = this.connectionString + cParamSeparator;

            // firstChar marks where the current name or value begins; paramName stays null until
            // an '=' has been seen for the current pair.
            int i = 0, firstChar = 0;
            string paramName = null, paramValue = null;
            for (; i < this.connectionString.Length; i++)
            {
                switch (this.connectionString[i])
                {
                    case '<':
                        break;

                    case cParamSeparator:
                        // A segment without '=' leaves paramName null and is dropped;
                        // StringDictionary.Add throws ArgumentException when the same name appears
                        // twice, in any letter case.
                        if (paramName != null)
                        {
                            paramValue = DequoteString(this.connectionString.Substring(firstChar, i - firstChar));
                            items.Add(paramName, paramValue);
                            paramName = null;
                        }
                        firstChar = i + 1;
                        break;

                    case cValueSeparator:
                        // Names are trimmed but values are not, so "a = b;" yields name "a" and
                        // value " b".
                        paramName = this.connectionString.Substring(firstChar, i - firstChar).Trim();
                        firstChar = i + 1;
                        break;

                    case cQuoteChar:
                        {
                            // Jumps i to the closing quote so ';' and '=' inside quotes are not
                            // read as delimiters; the loop increment then steps past it. With no
                            // closing quote IndexOf returns -1 and the method throws.
                            i = this.connectionString.IndexOf(cQuoteChar, ++i);
                            if (i < 0)
                                throw new ArgumentException("Invalid quoted parameter");
                            break;
                        }
                }
            }

        }

        /// <summary>
        /// Keys come out lowercased and in the dictionary's hash order, not the order of the input
        /// string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            foreach (System.Collections.DictionaryEntry entry in this.items)
            {
                // Null values are skipped, which is how ChangeParameterValue with a null value
                // removes a parameter.
                if (entry.Value != null)
                {
                    builder.Append(entry.Key.ToString() + cValueSeparator + QuoteString(entry.Value.ToString()) + cParamSeparator);
                };
            }

            string ret = builder.ToString();
            // Drops the final ';'; an empty dictionary yields an empty string.
            return ret.Length > 0 ? ret.Remove(ret.Length - 1, 1) : ret;
        }

        /// <summary>
        /// Reading an absent name returns null; assigning adds the entry or overwrites it.
        /// </summary>
        public string this[string key]
        {
            get { return items[key]; }
            set { items[key] = value; }
        }

        /// <summary>
        /// Дешифрует зашифрованный пароль в строке подключения.
        /// </summary>
        public static string DecryptPassword(string aConnectionString)
        {
            DBConnectionStringParser parser = new DBConnectionStringParser(aConnectionString);
            parser.DecryptPassword();

            return parser.ToString();
        }


        /// <summary>
        /// Удаляет из строки подключения указанный параметр.
        /// </summary>
        /// <param name="aConnectionString">строка подключеиня</param>
        /// <param name="aParamName">имя параметра</param>
        /// <returns></returns>
        public static string RemoveParameter(string aConnectionString, string aParamName)
        {
            // A null value is stored and then omitted by ToString, so the parameter disappears
            // from the result.
            return ChangeParameterValue(aConnectionString, aParamName, null);
        }

        /// <summary>
        /// Изменяет параметр строки подключения.
        /// </summary>
        /// <param name="aConnectionString"></param>
        /// <param name="aParamName"></param>
        /// <param name="aParamValue">Новое значение параметра. Если null - параметр выбрасывается.</param>
        /// <returns></returns>
        public static string ChangeParameterValue(string aConnectionString, string aParamName, string aParamValue)
        {
            DBConnectionStringParser parser = new DBConnectionStringParser(aConnectionString);
            // Adds the parameter when it is absent, so this call can also insert new parameters.
            parser[aParamName] = aParamValue;

            return parser.ToString();
        }
    }
}
