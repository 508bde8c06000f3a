using System;
using System.Collections.Generic;

namespace Zendavio.Common.Data
{
  /// <summary>
  /// Base for scanners of SQL text; comments and string literals are skipped whole, and every other
  /// character goes to ProcessChar, which must advance CurrentPosition.
  /// </summary>
  public abstract class DBCommandTextProcessor
  {
    /// <summary>
    /// Текст команды.
    /// </summary>
    protected string CommandText;
    /// <summary>
    /// Позиция в CommandText.
    /// </summary>
    protected int CurrentPosition;

    /// <summary>
    /// Обрабатывает CommandText.
    /// </summary>
    /// <returns>Обработанный CommandText.</returns>
    /// <exception cref="ArgumentException">Ошибки в CommandText.</exception>
    public string ProcessCommand(string aCommandText)
    {
      CommandText = aCommandText;
      CurrentPosition = 0;
      while (CurrentPosition < CommandText.Length)
      {
        //
        // Комментарий, обычно нет необходимости здесь его обрабатывать.
        //
        if (IsSequence(DBConsts.cCommentBegin, true))
        {
          if (!SkipToSequence(DBConsts.cCommentEnd, true))
          {
            throw new ArgumentException(String.Format("Unfinished comment block at {0}", TextPosition()));
          }
          continue;
        }
        //
        // Строковая константа, обычно нет необходимости здесь ее обрабатывать.
        //
        if (IsSequence("'", true))
        {
          // A doubled quote '' ends and restarts a literal here, which still keeps the scan in
          // step.
          if (!SkipToSequence("'", true))
          {
            throw new ArgumentException(String.Format("Unfinished string literal at {0}", TextPosition()));
          }
          continue;
        }

        // The override has to move CurrentPosition forward, or this loop never ends.
        ProcessChar(CommandText[CurrentPosition]);
      }
      return CommandText;
    }
    /// <returns>True, если конец строки.</returns>
    protected bool Eof()
    {
      return CurrentPosition >= CommandText.Length;
    }
    /// <summary>
    /// Получить символ из строки.
    /// </summary>
    /// <param name="aOffset">Смещение от позиции.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к концу символа.</param>
    /// <returns>False, если конец строки.</returns>
    protected bool GetChar(int aOffset, bool aPositionToEnd, ref char aChar)
    {
      // Reading past the end returns false and leaves aChar unchanged.
      int pos = CurrentPosition + aOffset;
      if (pos >= CommandText.Length)
      {
        return false;
      }
      aChar = CommandText[pos];
      if (aPositionToEnd)
      {
        // Advances one character regardless of aOffset.
        CurrentPosition++;
      }
      return true;
    }
    /// <summary>
    /// Символы в переменных.
    /// </summary>
    private bool CharIsKeyword(char aChar)
    {
      return (Char.IsLetterOrDigit(aChar) || aChar == '_' || aChar == '.') && !Char.IsWhiteSpace(aChar);
    }
    /// <summary>
    /// Получить ключевое слово из строки.
    /// </summary>
    /// <param name="aOffset">Смещение от позиции.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к концу ключевого слова.</param>
    /// <returns>False, если конец строки.</returns>
    protected bool GetKeyword(int aOffset, bool aPositionToEnd, ref string aKeyword)
    {
      int pos = CurrentPosition + aOffset;
      if (pos < CommandText.Length)
      {
        // Reads letters, digits, '_' and '.', so "t.col_1" is one keyword; at a non-keyword
        // character the result is an empty string but true is still returned.
        while (pos < CommandText.Length && CharIsKeyword(CommandText[pos]))
        {
          pos++;
        }
        aKeyword = CommandText.Substring(CurrentPosition + aOffset, pos - CurrentPosition - aOffset);
        if (aPositionToEnd)
        {
          CurrentPosition = pos;
        }
        return true;
      }
      return false;
    }
    /// <summary>
    /// Получить число из строки.
    /// </summary>
    /// <param name="aOffset">Смещение от позиции.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к концу числа.</param>
    /// <returns>False, если конец строки.</returns>
    protected bool GetNumber(int aOffset, bool aPositionToEnd, ref int aNumber)
    {
      int pos = CurrentPosition + aOffset;
      if (pos < CommandText.Length)
      {
        while (pos < CommandText.Length && Char.IsNumber(CommandText, pos))
        {
          pos++;
        }
        string number = CommandText.Substring(CurrentPosition + aOffset, pos - CurrentPosition - aOffset);
        // No digits means no number; the position is left unchanged.
        if (number.Length == 0)
        {
          return false;
        }
        if (aPositionToEnd)
        {
          CurrentPosition = pos;
        }
        // Very long digit runs overflow Int32 and throw.
        aNumber = Convert.ToInt32(number);
        return true;
      }
      return false;
    }
    /// <summary>
    /// Проверить строку.
    /// </summary>
    /// <param name="aSequence">Проверяемая строка.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к концу строки.</param>
    /// <returns>True, если строка последовательности из CommandText[CurrentPosition].</returns>
    protected bool IsSequence(string aSequence, bool aPositionToEnd)
    {
      bool result = StringUtils.StringIndexOf(CommandText, aSequence, CurrentPosition) == CurrentPosition;
      if (result)
      {
        if (aPositionToEnd)
        {
          // On a match the position moves past the matched text, so the next check starts after
          // it.
          CurrentPosition += aSequence.Length;
        }
      }
      return result;
    }
    /// <summary>
    /// Проверить символ.
    /// </summary>
    /// <param name="aSequence">Проверяемый символ.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к концу символа.</param>
    /// <returns>True, если строка последовательности из CommandText[CurrentPosition].</returns>
    protected bool IsSequence(char aSequence, bool aPositionToEnd)
    {
      bool result = StringUtils.StringIndexOf(CommandText, aSequence, CurrentPosition) == CurrentPosition;
      if (result)
      {
        if (aPositionToEnd)
        {
          CurrentPosition++;
        }
      }
      return result;
    }
    /// <summary>
    /// Проверить текущий символ и перейти к следующему.
    /// </summary>
    /// <returns>False, если конец строки.</returns>
    protected bool NextChar()
    {
      CurrentPosition++;
      return !Eof();
    }
    /// <summary>
    /// Заменить строку.
    /// </summary>
    /// <param name="aOldText">Заменяемая строка.</param>
    /// <param name="aNewText">Новая строка.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к после новой строки.</param>
    /// <returns>True, если удалось заменить CurrentPosition[aOldText].</returns>
    protected bool ReplaceText(string aOldText, string aNewText, bool aPositionToEnd)
    {
      if (StringUtils.StringIndexOf(CommandText, aOldText, CurrentPosition) != CurrentPosition)
      {
        return false;
      }
      // The text is edited in place; positions recorded earlier after this point shift by the
      // length difference.
      CommandText = CommandText.Remove(CurrentPosition, aOldText.Length);
      CommandText = CommandText.Insert(CurrentPosition, aNewText);
      if (aPositionToEnd)
      {
        CurrentPosition += aNewText.Length;
      }
      return true;
    }
    /// <summary>
    /// Заменить строку.
    /// </summary>
    /// <param name="aOldTextLength">Длина заменяемой строки в символах.</param>
    /// <param name="aNewText">Новая строка.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к после новой строки.</param>
    /// <returns>True, если удалось заменить CurrentPosition[aOldText].</returns>
    protected bool ReplaceText(int aOldTextLength, string aNewText, bool aPositionToEnd)
    {
      // Assumes aOldTextLength characters exist from the current position; there is no match check
      // here.
      CommandText = CommandText.Remove(CurrentPosition, aOldTextLength);
      CommandText = CommandText.Insert(CurrentPosition, aNewText);
      if (aPositionToEnd)
      {
        CurrentPosition += aNewText.Length;
      }
      return true;
    }
    /// <summary>
    /// Заменить символ.
    /// </summary>
    /// <param name="aOldText">Заменяемый символ.</param>
    /// <param name="aNewText">Новый символ.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к конце символа.</param>
    /// <returns>True, если удалось заменить CurrentPosition[aOldText].</returns>
    protected bool ReplaceText(char aOldText, char aNewText, bool aPositionToEnd)
    {
      if (StringUtils.StringIndexOf(CommandText, aOldText, CurrentPosition) != CurrentPosition)
      {
        return false;
      }
      CommandText = CommandText.Remove(CurrentPosition, 1);
      CommandText = CommandText.Insert(CurrentPosition, Convert.ToString(aNewText));
      if (aPositionToEnd)
      {
        CurrentPosition++;
      }
      return true;
    }
    /// <summary>
    /// Перейти к позиции указанной строки.
    /// </summary>
    /// <param name="aSequence">Искомая строка.</param>
    /// <param name="aPositionToEnd">True, если позицию установить к после искомой строки.</param>
    /// <returns>True, если удалось найти строку.</returns>
    protected bool SkipToSequence(string aSequence, bool aPositionToEnd)
    {
      // Without a match the position is left where it was.
      int pos = StringUtils.StringIndexOf(CommandText, aSequence, CurrentPosition);
      if (pos == -1)
      {
        return false;
      }
      CurrentPosition = pos;
      if (aPositionToEnd)
      {
        CurrentPosition += aSequence.Length;
      }
      return true;
    }
    /// <summary>
    /// Позиция строке и столбце.
    /// </summary>
    protected string TextPosition()
    {
      // Both line and column are 1-based for the error message.
      int line = 1, column = 1;
      int pos = 0;
      while ((pos = CommandText.IndexOf(Environment.NewLine, pos)) < CurrentPosition)
      {
        if (pos < 0)
        {
          break;
        }
        line++;
        // The column is counted from the end of the last line break before the position.
        column = CurrentPosition - pos - Environment.NewLine.Length;
        pos++;
      }
      return String.Format("Line: {0}, Column: {1}", line, column);
    }
    /// <summary>
    /// Обработать символ.
    /// </summary>
    /// <param name="aCurrentChar">Символ.</param>
    protected virtual void ProcessChar(char aCurrentChar)
    {
      // The default just steps over the character.
      NextChar();
    }
  }
}
