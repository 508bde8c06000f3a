using System;
using System.Collections.Specialized;

namespace Zendavio.Common
{
    /// <summary>
    /// Парсер текстовых файлов.
    /// </summary>
    public sealed class CsvParser
    {
        /// <summary>
        /// Символ-ограничитель.
        /// </summary>
        private const char cQuoteChar = '\"';

        /// <summary>
        /// Разделитель (может меняться).
        /// </summary>
        private char separator;
        /// <summary>
        /// Вырезать символ справа.
        /// </summary>
        private bool trimEnd;

        /// <summary>
        /// Коллекция строк.
        /// </summary>
        private StringCollection items = new StringCollection();

        /// <summary>
        /// Конструктор парсера.
        /// </summary>
        /// <param name="aSeparator">Разделитель.</param>
        /// <param name="aTrimEnd">Нужно ли вырезать символ справа.</param>
        public CsvParser(char aSeparator, bool aTrimEnd)
        {
            this.separator = aSeparator;
            this.trimEnd = aTrimEnd;
        }

        /// <summary>
        /// Добавляет строку.
        /// </summary>
        /// <param name="aText">Текст.</param>
        private void AddItem(string aText)
        {
            if ((aText != null) && this.trimEnd)
                aText = aText.TrimEnd();
            items.Add(aText);
        }

        /// <summary>
        /// Парсит строку.
        /// </summary>
        /// <param name="aCsvLine">Парсимая строка.</param>
        /// <returns>Кол-во элементов.</returns>
        public int Parse(string aCsvLine)
        {
            // Items are reused, so each Parse drops the previous line's fields.
            items.Clear();
            int start = 0;
            // Every separator ends a field, even one inside quotes, so a quoted field cannot
            // contain the separator.
            for (int i = 0; i < aCsvLine.Length; i++)
            {
                char c = aCsvLine[i];
                if (c == this.Separator)
                {
                    string text;
                    // An empty field between two separators is stored as null, not as an empty
                    // string.
                    if (i == start)
                        text = null;
                    else if (aCsvLine[start] == cQuoteChar)
                        text = StringUtils.DequoteString(aCsvLine.Substring(start, i - start), cQuoteChar);
                    else
                        text = aCsvLine.Substring(start, i - start);
                    AddItem(text);
                    start = i + 1;
                }
            }
            // A trailing separator adds no last field, e.g. "a,b," gives 2 items.
            if (start < aCsvLine.Length)
            {
                string text;
                if (aCsvLine[start] == cQuoteChar)
                    text = StringUtils.DequoteString(aCsvLine.Substring(start, aCsvLine.Length - start), cQuoteChar);
                else
                    text = aCsvLine.Substring(start, aCsvLine.Length - start);
                AddItem(text);
            }
            return items.Count;
        }

        /// <summary>
        /// Коллекция значений
        /// </summary>
        public StringCollection Items
        {
            get
            {
                return items;
            }
        }

        /// <SUMMARY>
        /// Разделитель переменных.
        /// </SUMMARY>
        public char Separator
        {
            get
            {
                return separator;
            }
        }
    }
}
