/*
 * Keeps a table of named, typed field values and a rule document read from XML, and gives derived
 * processors the helpers to evaluate rules against them. Fields are declared first, with an
 * explicit type or one looked up in the database description. Their values are then filled from a
 * DataRow or through the string indexer. Rules are found by generator, and a rule's fields by
 * level and position. The AND, OR and NOT helpers treat DBNull as an unknown value. LoadRuleDoc
 * must run before RuleByGenerator, which reads the document without checking it for null.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml.Serialization;
using System.Data;

namespace Zendavio.Common.Data
{
	public abstract class RuleProcessor
	{
		/// <summary>
		/// Formats tried by ValueAsDateTime: a bare date, or a date followed by a 24-hour time.
		/// </summary>
		protected static readonly String[] dateTimeFormats = { "yyyyMMdd", "yyyyMMdd HH:mm:ss" };

		public class Field
		{
			public readonly DBTypes FieldType;

			public Object Value;

			public Field(DBTypes aFieldType)
			{
				this.FieldType = aFieldType;
			}
		}
		private RuleDoc ruleDocument;

        private DBDatabaseDescription description;

        /// <summary>
        /// Maps each field name to its Field. Keys are case-sensitive, and Add in DeclareField
        /// throws if a name is declared twice.
        /// </summary>
        private Hashtable fields = new Hashtable();

		public RuleProcessor()
		{
		}

        public RuleProcessor(DBDatabaseDescription aDescription)
		{
			this.description = aDescription;
		}

		/* ---------------------------------------------------------------------- */
		public void ClearFields()
		{
			this.fields.Clear();
		}

		public void ClearFieldValues()
		{
			// Resets each value to DBNull but keeps the declarations. Only the Field objects
			// change, so enumerating the table while doing this is allowed.
			foreach(DictionaryEntry de in this.fields)
			{
				((RuleProcessor.Field)de.Value).Value = DBNull.Value;
			}
		}

		/* ---------------------------------------------------------------------- */

		public void DeclareField(String aName)
		{
			if(this.description == null)
			{
				throw new InvalidOperationException("No DBDatabaseDescription assigned");
			}
            // The field takes its type from the description entry with the same name.
            DeclareField(aName, this.description[aName].FieldType);
		}

		public void DeclareField(String aName, DBTypes aFieldType)
		{
			this.fields.Add(aName, new RuleProcessor.Field(aFieldType));
		}

		public RuleProcessor.Field FieldByName(String aName)
		{
			Object field = this.fields[aName];
			// The Hashtable indexer returns null for an unknown key, so an undeclared name throws
			// here rather than yielding null.
			if(field == null)
			{
				throw new ArgumentException(
                    String.Format("Invalid field name {0}", aName));
			}
			return (RuleProcessor.Field)field;
		}

		public void LoadFieldValues(DataRow aRow)
		{
			foreach(DataColumn dc in aRow.Table.Columns)
			{
				// Columns with no declared field are skipped. Declared fields with no matching
				// column keep their earlier value, so call ClearFieldValues first to avoid stale
				// data.
				if(this.fields.ContainsKey(dc.ColumnName))
				{
					this[dc.ColumnName] = aRow[dc];
				}
			}
		}

		/* ---------------------------------------------------------------------- */

		public void LoadRuleDoc(String aContent)
		{
			StringReader swReader = new StringReader(aContent);
			XmlSerializer xsRuleDoc = new XmlSerializer(typeof(RuleDoc));
			ruleDocument = (RuleDoc) xsRuleDoc.Deserialize(swReader);
		}

		public void LoadRuleDoc(Object aContent)
		{
			this.LoadRuleDoc(Convert.ToString(aContent));
		}

        /* ---------------------------------------------------------------------- */

        public Object this[String aName]
        {
            get
            {
                // may throw an exception
                return FieldByName(aName).Value;
            }
            set
            {
                // Every assignment goes through DBUtils.DBValue, so values loaded from rows and
                // values set directly are stored the same way.
                FieldByName(aName).Value = DBUtils.DBValue(value);
            }
        }


        /* ---------------------------------------------------------------------- */

        public RuleDoc Rule
        {
            get { return ruleDocument; }
        }

		/// <summary>
		/// Returns the first rule whose generator matches, or null when none matches or the
		/// document has no rules.
		/// </summary>
		protected rulesRule RuleByGenerator(String aGenerator)
		{
			if (ruleDocument.rule != null)
			{
				foreach (rulesRule r in ruleDocument.rule)
				{
					if (r.generator == aGenerator)
					{
						return r;
					}
				}
			}
			return null;
		}

		protected static Object OperatorAND(Object aValue1, Object aValue2)
		{
			if(Convert.IsDBNull(aValue1) && Convert.IsDBNull(aValue2))
			{
				return DBNull.Value;
			}
			else if(Convert.IsDBNull(aValue1) || Convert.IsDBNull(aValue2))
			{
				// Exactly one side is DBNull here. A known false makes the result false. A known
				// true leaves it unknown, so DBNull is returned.
				Boolean result = Convert.ToBoolean(Convert.IsDBNull(aValue1)?aValue2:aValue1);
				return result? DBNull.Value : (Object)result;
			}
			else
			{
				return Convert.ToBoolean(aValue1) && Convert.ToBoolean(aValue2);
			}
		}

		protected static Object OperatorOR(Object aValue1, Object aValue2)
		{
			if(Convert.IsDBNull(aValue1) && Convert.IsDBNull(aValue2))
			{
				return DBNull.Value;
			}
			else if(Convert.IsDBNull(aValue1) || Convert.IsDBNull(aValue2))
			{
				Boolean result = Convert.ToBoolean(Convert.IsDBNull(aValue1)?aValue2:aValue1);
				// The mirror of AND: a known true decides the result, while a known false leaves
				// it unknown (DBNull).
				return result? (Object)result : DBNull.Value;
			}
			else
			{
				return Convert.ToBoolean(aValue1) || Convert.ToBoolean(aValue2);
			}
		}

		protected static Object OperatorNOT(Object aValue)
		{
			if(Convert.IsDBNull(aValue))
			{
				return DBNull.Value;
			}
			else
			{
				return !Convert.ToBoolean(aValue);
			}
		}

		protected static rulesRuleField FindRuleItem(
            rulesRule aRule, 
            int aLevel, 
            int aIndex)
		{
			rulesRuleField result = null;

			// aIndex counts only fields at aLevel. With levels [0,1,1,0], level 1 and index 1: the
			// second field decrements the counter from 1 to 0, and the third field matches.
			int fieldCounter = aIndex;

			foreach (rulesRuleField field in aRule.field)
			{
				if (field.level == aLevel)
				{
					if (fieldCounter-- == 0)
					{
						result = field;
						break;
					}
				}
			}

			if (result == null)
			{
				// Reached when the level has too few fields, or when aIndex is negative, because
				// the counter then never equals zero.
				throw new ArgumentNullException(String.Format("Missing Rule parameter: level {0}, node {1}", aLevel, aIndex));
			}

			return result;
		}

		protected static void UnsupportedType(DBTypes aType)
		{
			throw new ArgumentException(String.Format("Unsupported type {0}", aType.ToString()));
		}

		protected static DateTime ValueAsDateTime(String aValue)
		{
			// Allows spaces anywhere in the text. It throws FormatException when neither format
			// matches.
			return DateTime.ParseExact(
                aValue, 
                RuleProcessor.dateTimeFormats, 
                System.Globalization.CultureInfo.InvariantCulture,
				System.Globalization.DateTimeStyles.AllowLeadingWhite | 
                System.Globalization.DateTimeStyles.AllowTrailingWhite | 
                System.Globalization.DateTimeStyles.AllowInnerWhite | 
                System.Globalization.DateTimeStyles.NoCurrentDateDefault);
		}
	}
}
