/*
 * Interprets a rule document held by the base RuleProcessor in two ways. Evaluate tests the
 * "REGEX" rule against the declared field values and returns true or false. GenerateSQL turns the
 * "sql" rule into an SQL condition string. A rule is a flat field array in which an "AO" item
 * opens an AND or OR group whose members are the items after it one level deeper, and both methods
 * recurse through that structure in the same way. Declared field types decide how operands are
 * compared or quoted, and the platform decides date literal syntax and LIKE patterns.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Zendavio.Common.Data
{
	public class RuleEvaluator : Zendavio.Common.Data.RuleProcessor
	{
		/// <summary>
		/// Selects the date literal syntax in DatabaseStringValue and is passed to
		/// GetPartialPattern.
		/// </summary>
		private DBPlatform platform;

		public RuleEvaluator(DBDatabaseDescription aDescription, DBPlatform aPlatform) : base(aDescription)
		{
			this.platform = aPlatform;
		}

		private String GetItemValueString(rulesRuleField aNode, int aIndex)
		{
			// The requested operand index must exist; a missing operand array or too few operands
			// throws, with the item's level and the index in the message.
			if (aNode.operand == null || aIndex >= aNode.operand.Length)
			{
				throw new ArgumentOutOfRangeException(
                    String.Format("Missing value, level {0}, index {1}", aNode.level, aIndex));
			}

			return aNode.operand[aIndex].Value;
		}

		private DateTime GetItemValueDateTime(rulesRuleField aNode, int aIndex)
		{
			return RuleEvaluator.ValueAsDateTime(GetItemValueString(aNode, aIndex));
		}

		private Object ProcessEvaluateItem(rulesRule aRule, int aLevel, int aIndex)
		{
			Object result = DBNull.Value;

			rulesRuleField field = aRule.field[aIndex];
			// An "AO" item holds no condition of its own; its operator joins the items that follow
			// it.
			if (field.fieldname == "AO")
			{
                switch (field.@operator.ToUpper())
                {
                    case "AND":
                        // Scans forward from the next item over items at exactly aLevel + 1 and
                        // stops at the first item whose level differs, or once the result is
                        // false, so later members are not evaluated. Example: for items [AO AND
                        // level 0, A level 1, B level 1, C level 0], starting at index 0 it
                        // evaluates A and then B and stops at C.
                        int andIndex = aIndex + 1;
                        result = true;
                        while (aRule.field.Length > andIndex && aRule.field[andIndex].level == (aLevel + 1) && Convert.ToBoolean(result))
                        {
                            result = RuleEvaluator.OperatorAND(result, ProcessEvaluateItem(aRule, aLevel + 1, andIndex));
                            andIndex++;
                        }
                        break;

                    case "OR":
                        int orIndex = aIndex + 1;
                        // OR starts from false and stops at the first member that yields true.
                        result = false;
                        while (aRule.field.Length > orIndex && aRule.field[orIndex].level == (aLevel + 1) && !Convert.ToBoolean(result))
                        {
                            result = RuleEvaluator.OperatorOR(result, ProcessEvaluateItem(aRule, aLevel + 1, orIndex));
                            orIndex++;
                        }
                        break;

                    default:
                        throw new ArgumentException(String.Format("Invalid operator {0}", field.@operator));
                }
			}
			else
			{
				// The field must have been declared; its Value and FieldType drive the comparison
				// below.
				RuleProcessor.Field placeHolder = this.FieldByName(field.fieldname);
				switch(field.@operator.ToUpper())
				{
					case "REGEX":
						String value = placeHolder.Value.ToString();
						String regular = this.GetItemValueString(field, 0);
						// Matches anywhere in the value, ignoring case, unless the pattern itself
						// is anchored.
						Regex rx = new Regex(regular, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
						result = rx.IsMatch(value);
						break;

					case "=":
						switch(placeHolder.FieldType)
						{
							case DBTypes.Percent:
							case DBTypes.Number:
							case DBTypes.BigInt:
							case DBTypes.Int:
							case DBTypes.SmallInt:
							case DBTypes.TinyInt:
							case DBTypes.Numeric:
								// Numeric types compare as double, so "10" and "10.0" are equal;
								// Convert parses the operand text with the current culture.
								result = Convert.ToDouble(placeHolder.Value) == Convert.ToDouble(this.GetItemValueString(field, 0));
								break;

							case DBTypes.Bit:
								// Convert.ToBoolean on a string accepts "True" or "False" text,
								// but not "1" or "0".
								result = Convert.ToBoolean(placeHolder.Value) == Convert.ToBoolean(this.GetItemValueString(field, 0));
								break;

							case DBTypes.DateTime:
								// Dates compare exactly, time part included.
								result = Convert.ToDateTime(placeHolder.Value) == this.GetItemValueDateTime(field, 0);
								break;

							case DBTypes.VarChar:
							case DBTypes.Text:
								// String.Compare here is case-sensitive and follows the current
								// culture's ordering.
								result = String.Compare(Convert.ToString(placeHolder.Value), this.GetItemValueString(field, 0))==0;
								break;

							default:
								// Only "=" has a Bit branch; any type not listed goes to
								// UnsupportedType.
								UnsupportedType(placeHolder.FieldType);
								break;
						}
						break;

					case ">":
						switch(placeHolder.FieldType)
						{
							case DBTypes.Percent:
							case DBTypes.Number:
							case DBTypes.BigInt:
							case DBTypes.Int:
							case DBTypes.SmallInt:
							case DBTypes.TinyInt:
							case DBTypes.Numeric:
								result = Convert.ToDouble(placeHolder.Value) > Convert.ToDouble(this.GetItemValueString(field, 0));
								break;

							case DBTypes.DateTime:
								result = Convert.ToDateTime(placeHolder.Value) > this.GetItemValueDateTime(field, 0);
								break;

							case DBTypes.VarChar:
							case DBTypes.Text:
								result = String.Compare(Convert.ToString(placeHolder.Value), this.GetItemValueString(field, 0))>0;
								break;

							default:
								UnsupportedType(placeHolder.FieldType);
								break;
						}
						break;

					case "<":
						switch(placeHolder.FieldType)
						{
							case DBTypes.Percent:
							case DBTypes.Number:
							case DBTypes.BigInt:
							case DBTypes.Int:
							case DBTypes.SmallInt:
							case DBTypes.TinyInt:
							case DBTypes.Numeric:
								result = Convert.ToDouble(placeHolder.Value) < Convert.ToDouble(this.GetItemValueString(field, 0));
								break;

							case DBTypes.DateTime:
								result = Convert.ToDateTime(placeHolder.Value) < this.GetItemValueDateTime(field, 0);
								break;

							case DBTypes.VarChar:
							case DBTypes.Text:
								result = String.Compare(Convert.ToString(placeHolder.Value), this.GetItemValueString(field, 0))<0;
								break;

							default:
								UnsupportedType(placeHolder.FieldType);
								break;
						}
						break;

					// ">=" and "<=" have no string branch, so VarChar and Text go to
					// UnsupportedType.
					case ">=":
						switch(placeHolder.FieldType)
						{
							case DBTypes.Percent:
							case DBTypes.Number:
							case DBTypes.BigInt:
							case DBTypes.Int:
							case DBTypes.SmallInt:
							case DBTypes.TinyInt:
							case DBTypes.Numeric:
								result = Convert.ToDouble(placeHolder.Value) >= Convert.ToDouble(this.GetItemValueString(field, 0));
								break;

							case DBTypes.DateTime:
								result = Convert.ToDateTime(placeHolder.Value) >= this.GetItemValueDateTime(field, 0);
								break;

							default:
								UnsupportedType(placeHolder.FieldType);
								break;
						}
						break;

					case "<=":
						switch(placeHolder.FieldType)
						{
							case DBTypes.Percent:
							case DBTypes.Number:
							case DBTypes.BigInt:
							case DBTypes.Int:
							case DBTypes.SmallInt:
							case DBTypes.TinyInt:
							case DBTypes.Numeric:
								result = Convert.ToDouble(placeHolder.Value) <= Convert.ToDouble(this.GetItemValueString(field, 0));
								break;

							case DBTypes.DateTime:
								result = Convert.ToDateTime(placeHolder.Value) <= this.GetItemValueDateTime(field, 0);
								break;

							default:
								UnsupportedType(placeHolder.FieldType);
								break;
						}
						break;

					default:
						throw new ArgumentException(String.Format("Invalid operator {0}", field.@operator));
				}
			}

			// Negation is applied after the operator or group, so NOT on an AO item negates the
			// whole group.
			if(field.not)
			{
				result = OperatorNOT(result);
			}
			return result;
		}

		public Boolean Evaluate()
		{
			// Looks up the rule for the "REGEX" generator; when none comes back the result is
			// false.
			rulesRule rule = this.RuleByGenerator("REGEX");
			if(rule == null)
			{
				return false;
			}
			Object result = DBNull.Value;
			int index = 0;
			// Top-level items are ANDed: the loop starts from true and stops at the first false
			// result or at the first item whose level is not 0.
			result = true;
			while (rule.field.Length > index && rule.field[index].level==0 && Convert.ToBoolean(result))
			{
				result = RuleEvaluator.OperatorAND(result, ProcessEvaluateItem(rule, 0, index));
				index++;
			}
			// A DBNull result counts as false instead of being converted.
			if(Convert.IsDBNull(result))
			{
				return false;
			}
			else
			{
				return Convert.ToBoolean(result);
			}
		}

		private String DatabaseStringValue(DBTypes aType, String aValue)
		{
			switch(aType)
			{
				case DBTypes.VarChar:
				case DBTypes.Text:
					// Text values go through StringUtils.QuotedString to become an SQL string
					// literal.
					return StringUtils.QuotedString(aValue);

				case DBTypes.Percent:
				case DBTypes.Number:
				case DBTypes.BigInt:
				case DBTypes.Int:
				case DBTypes.SmallInt:
				case DBTypes.TinyInt:
				case DBTypes.Bit:
				case DBTypes.Numeric:
					decimal numericValue;
					// Numbers pass through unchanged when they parse as invariant decimals with
					// Float style, e.g. "12.5" or "1e3"; other text such as "abc" is quoted
					// instead. A null value comes back as null.
					if (aValue == null || Decimal.TryParse(aValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
					{
						return aValue;
					}
					return StringUtils.QuotedString(aValue);

				case DBTypes.Date:
				case DBTypes.DateTime:
					// Both formats keep only the date part. The backslash escapes and quoted
					// apostrophes are .NET format literals, so MSSQL gets CONVERT(datetime,
					// 'yyyyMMdd') and Oracle DATE'yyyy-MM-dd', with the digits filled in. Any
					// other platform leaves the format null, which gives the general "G" format.
					DateTime dateValue = RuleProcessor.ValueAsDateTime(aValue);
					String format = null;
					switch(this.platform)
					{
						case DBPlatform.MSSQL:
							format = "CONVERT(\\d\\a\\t\\e\\t\\i\\m\\e, \"'\"yyyyMMdd\"'\")";
							break;

						case DBPlatform.Oracle:
							format = "DATE\"'\"yyyy-MM-dd\"'\"";
							break;
					}
					return dateValue.ToString(format, CultureInfo.InvariantCulture);

				default:
					UnsupportedType(aType);
					// Types not handled above go to UnsupportedType; null is returned if that call
					// comes back.
					return null;
			}
		}

		private String ProcessGenerateSqlItem(rulesRule aRule, int aLevel, int aIndex)
		{
			String result = String.Empty;
			// The item itself is found through FindRuleItem, while group members below are read
			// directly from aRule.field by index.
			rulesRuleField field = RuleProcessor.FindRuleItem(aRule, aLevel, aIndex);

			if (field.fieldname == "AO")
			{
                switch (field.@operator.ToUpper())
                {
                    case "AND":
                        int andIndex = aIndex + 1;
                        // AND starts from the always-true "0 = 0" and OR from the always-false "0
                        // = 1", so a group with no members still gives a complete condition and
                        // each member is simply appended. Example: OR with members A = 1 and B = 2
                        // gives "0 = 1 OR (A = 1) OR (B = 2)".
                        result = "0 = 0";
                        while (aRule.field.Length > andIndex && aRule.field[andIndex].level == (aLevel + 1))
                        {
                            result += string.Format(" AND ({0})", ProcessGenerateSqlItem(aRule, aLevel + 1, andIndex));
                            andIndex++;
                        }
                        break;

                    case "OR":
                        int orIndex = aIndex + 1;
                        result = "0 = 1";
                        while (aRule.field.Length > orIndex && aRule.field[orIndex].level == (aLevel + 1))
                        {
                            result += string.Format(" OR ({0})", ProcessGenerateSqlItem(aRule, aLevel + 1, orIndex));
                            orIndex++;
                        }
                        break;

                    default:
                        throw new ArgumentException(string.Format("Invalid operator {0}", field.@operator));
                }
			}
			else
			{
				RuleProcessor.Field placeHolder = this.FieldByName(field.fieldname);
				String argument;
				switch(field.@operator.ToUpper())
				{
					case "=":
					case ">":
					case "<":
					case ">=":
					case "<=":
						argument = this.DatabaseStringValue(placeHolder.FieldType, this.GetItemValueString(field, 0));
						// The field name and operator text go in as written, and only the operand
						// is converted; e.g. Int "30" gives "Age > 30".
						result = String.Format("{0} {1} {2}", field.fieldname, field.@operator, argument);
						break;

					case "IN":
						result = String.Empty;
						// Each operand is converted by type and the results are comma-joined, e.g.
						// Int operands 1, 2, 3 give "Id IN (1,2,3)".
						foreach(rulesRuleFieldOperand operand in field.operand)
						{
							if(result.Length > 0)
							{
								result += ",";
							}
							result += this.DatabaseStringValue(placeHolder.FieldType, operand.Value);
						}
						result = String.Format("{0} IN ({1})", field.fieldname, result);
						break;

					case "BETWEEN":
						// BETWEEN needs exactly two operands, lower bound first and upper bound
						// second.
						if(field.operand.Length != 2)
						{
							throw new ArgumentException("The BETWEEN operator is expecting two arguments exactly.");
						}
                        result = string.Format("{0} BETWEEN {1} AND {2}", field.fieldname, this.DatabaseStringValue(placeHolder.FieldType, field.operand[0].Value), this.DatabaseStringValue(placeHolder.FieldType, field.operand[1].Value));
						break;

					case "ISNULL":
                        // Any operands are ignored for ISNULL.
                        result = string.Format("{0} IS NULL", field.fieldname);
						break;

					case "STARTS":
					case "CONTAINS":
					case "ENDS":
						// Partial matches apply only to Text, Char and VarChar; any other type
						// throws.
						if(placeHolder.FieldType == DBTypes.Text || placeHolder.FieldType == DBTypes.Char || placeHolder.FieldType == DBTypes.VarChar)
						{
							// Each operand gives one LIKE clause, and the clauses are joined with
							// AND, so every pattern has to match.
							for(int j = 0; j < field.operand.Length; j++)
							{
								String pattern = DBUtils.GetPartialPattern(this.platform, this.GetItemValueString(field, j), false);

                                String op = string.Empty;
                                switch (field.@operator.ToUpper())
                                {
                                    case "STARTS":
                                        // The inserts put % just inside the first and last
                                        // character of the pattern: if the pattern comes back as
                                        // 'abc', STARTS gives 'abc%', CONTAINS '%abc%' and ENDS
                                        // '%abc'. The COLLATE clause sets the named SQL Server
                                        // collation for the match.
                                        op = string.Format("({0} COLLATE SQL_Latin1_General_CP1251_CI_AS LIKE {1})", field.fieldname, pattern.Insert(pattern.Length - 1, "%"));
                                        break;

                                    case "CONTAINS":
                                        op = string.Format("({0} COLLATE SQL_Latin1_General_CP1251_CI_AS LIKE {1})", field.fieldname, pattern.Insert(pattern.Length - 1, "%").Insert(1, "%"));
                                        break;

                                    case "ENDS":
                                        op = string.Format("({0} COLLATE SQL_Latin1_General_CP1251_CI_AS LIKE {1})", field.fieldname, pattern.Insert(1, "%"));
                                        break;

                                    default:
                                        break;
                                }
								if(result.Length > 0)
								{
									result += " AND ";
								}
								result += op;
							}
						}
						else
						{
							throw new ArgumentException(String.Format("The \"{0}\" operator is valid for the fields of \"char\", \"varchar\" or \"text\" datatype.", field.@operator));
						}
						break;

					default:
						throw new ArgumentException(String.Format("Invalid operator {0}", field.@operator));
				}
			}
            
            if(field.not)
			{
                // NOT wraps the whole item, group items included.
                result = string.Format("(NOT {0})", result);
			}
			return result;
		}

		public String GenerateSQL()
		{
			String result = String.Empty;
			rulesRule rule = this.RuleByGenerator("sql");
			if(rule == null)
			{
				// The result is an empty string when there is no "sql" rule.
				return result;
			}

			int index = 0;
			// Each top-level item is appended after "0 = 0" on its own lines, so the items are
			// ANDed; the loop stops at the first item whose level is not 0.
			result = "0 = 0";
			while (rule.field.Length > index && rule.field[index].level == 0)
			{
                result = string.Format("{0}\r\nAND\r\n({1})", result, ProcessGenerateSqlItem(rule, 0, index));
				index++;
			}

			return result;
		}
	}
}
