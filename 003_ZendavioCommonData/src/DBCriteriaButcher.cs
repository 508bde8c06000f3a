/*
 * Holds filter criteria as parallel sorted lists keyed by field name and converts them to and from
 * an XML rule document and SQL. Criteria come in through AddField, AddNullField or LoadXML.
 * XMLString serialises them as one rule with generator "sql", with every field at level 0.
 * SQLString declares each field's type on a new RuleEvaluator, passes it that XML and returns the
 * SQL condition it generates. Two tables filled at construction map operators between the enum and
 * their XML text, and the RuleDoc classes at the end define the XML shape used by XmlSerializer.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace Zendavio.Common.Data
{
	/// <summary>
	/// This class takes apart and rebuilds criteria
	/// between numerous formats
	/// </summary>
	public class DBCriteriaButcher
	{
        private DBDatabaseDescription dbDescription;
        private DBPlatform dbPlatform;

        /// <summary>
        /// The four per-field lists always share the same keys; AddField and ClearFields change all
        /// four together so they stay in step.
        /// </summary>
        private SortedList fieldTypes;      // fieldname, field type (DBTypes)
		private SortedList operands;	    // fieldname, operand list
		private SortedList operators;	    // fieldname, operator (enFilterOperators)
		private SortedList nots;		    // fieldname, negation flag
        private SortedList operatorStrings; // operator (enFilterOperators), operator string
        private SortedList operatorValues;  // operator string, operator

		public DBCriteriaButcher(DBConnection DB)
		{
            dbDescription = DB.DatabaseDescription;
            dbPlatform = DB.Platform;

            fieldTypes = new SortedList();
			operands = new SortedList();
			operators = new SortedList();
			nots = new SortedList();
            operatorStrings = new SortedList();
            operatorValues = new SortedList();
			// Fills both operator tables, which LoadXML and XMLString rely on for every
			// conversion.
			LoadOperatorLists();
		}

		/// <summary>
		/// Add null field criteria
		/// </summary>
        /// <param name="FieldName">Field name</param>
        /// <param name="FieldType">Field type</param>
        /// <param name="Not">Include/exclude the matching rows</param>
		public void AddNullField(string FieldName, DBTypes FieldType, bool Not)
		{
            System.Collections.ArrayList opList = new System.Collections.ArrayList(1);
			// IsNull takes no value, but a single placeholder operand 0 is stored so the field
			// still has one operand; XMLString writes it as "0" and the ISNULL SQL ignores it.
			opList.Add(0);
			AddField(FieldName, FieldType, enFilterOperators.IsNull, opList, Not);
		}

        /// <summary>
        /// Add single-operand field criteria
        /// </summary>
        /// <param name="FieldName">Field name</param>
        /// <param name="FieldType">Field type</param>
        /// <param name="Operator">Operator</param>
        /// <param name="Operand">Operand</param>
        /// <param name="Not">TRUE if the entire expression must be negated</param>
        public void AddField(string FieldName, DBTypes FieldType, enFilterOperators Operator, string Operand, bool Not)
        {
            System.Collections.ArrayList opList = new System.Collections.ArrayList(1);
            opList.Add(Operand);
            AddField(FieldName, FieldType, Operator, opList, Not);
        }

		/// <summary>
		/// Add field criteria
		/// </summary>
        /// <param name="FieldName">Field name</param>
        /// <param name="FieldType">Field type</param>
		/// <param name="Operator">Operator</param>
		/// <param name="Operands">Operand(s)</param>
		/// <param name="Not">TRUE if the entire expression must be negated</param>
		public void AddField(string FieldName, DBTypes FieldType, enFilterOperators Operator, System.Collections.ArrayList Operands, bool Not)
		{
            // SortedList.Add throws ArgumentException for a duplicate key, so a field name can be
            // added only once until ClearFields; because fieldTypes is added first, a duplicate
            // fails before the other lists change.
            fieldTypes.Add(FieldName, FieldType);
			operands.Add(FieldName, Operands);
			operators.Add(FieldName, Operator);
			nots.Add(FieldName, Not);
		}

		/// <summary>
		/// Only the per-field criteria are emptied; the operator tables stay loaded.
		/// </summary>
		public void ClearFields()
		{
            fieldTypes.Clear();
			operands.Clear();
			operators.Clear();
			nots.Clear();
		}

		public void LoadXML(string XMLString)
		{
			// Existing criteria are dropped first, so loading replaces them rather than merging.
			ClearFields();

			RuleDoc rd;
			
			StringReader sr = new StringReader(XMLString);
			XmlSerializer xs = new XmlSerializer(typeof(RuleDoc));
			rd = (RuleDoc)xs.Deserialize(sr);

			// Fields from every rule are merged into one flat set; levels, rule grouping and the
			// rule's own operator and generator are not kept, and a field name repeated anywhere
			// in the document throws on Add.
			foreach(rulesRule rule in rd.rule)
			{
				foreach(rulesRuleField rrf in rule.field)
				{
                    // The XML carries no data types, so each type is stored as null; SetDataType
                    // has to give each loaded field a type before SQLString casts it to DBTypes.
                    fieldTypes.Add(rrf.fieldname, null);

					System.Collections.ArrayList ops = new System.Collections.ArrayList();
					foreach(rulesRuleFieldOperand op in rrf.operand)
					{
						ops.Add(op.Value);
					}
					operands.Add(rrf.fieldname, ops);
					nots.Add(rrf.fieldname, rrf.not);
					// Operator text is lower-cased before the lookup, so "IN" and "in" both
					// resolve; text not found in operatorValues is stored as null.
					operators.Add(rrf.fieldname, operatorValues[rrf.@operator.ToLower()]);
				}
			}

			return;
		}

        public string XMLString
        {
            get
            {
                // Stays empty when no criteria exist, so nothing is serialised in that case.
                string ret = "";

                RuleDoc rd = new RuleDoc();
                int i = 0;
                if (fieldTypes.Count > 0)
                {
                    rulesRuleField[] rrfa = new rulesRuleField[fieldTypes.Count];
                    // Fields are written in the SortedList's key order, not in the order they were
                    // added.
                    foreach (DictionaryEntry de in fieldTypes)
                    {
                        rulesRuleField rrf = new rulesRuleField();
                        rrf.fieldname = de.Key.ToString();
                        // Every field goes out at level 0 with no AO group items, so the evaluator
                        // treats each one as a top-level condition ANDed with the others.
                        rrf.level = 0;
                        rrf.levelSpecified = true;
                        rrf.not = (bool) nots[de.Key];
                        // Under XmlSerializer's Specified convention, the not attribute is written
                        // only when it is true.
                        rrf.notSpecified = rrf.not;
                        // Maps the enum back to its XML text, e.g. GreaterThan becomes ">"; an
                        // operator missing from operatorStrings makes this lookup return null.
                        rrf.@operator = operatorStrings[operators[de.Key]].ToString();

                        System.Collections.ArrayList ops = (System.Collections.ArrayList) operands[de.Key];
                        rulesRuleFieldOperand[] rrfoa = new rulesRuleFieldOperand[ops.Count];
                        int j = 0;
                        foreach (object op in ops)
                        {
                            rulesRuleFieldOperand rrfo = new rulesRuleFieldOperand();
                            // Operands are written as their ToString text, so numbers and the
                            // IsNull placeholder become strings.
                            rrfo.Value = op.ToString();
                            rrfoa[j] = rrfo;
                            j++;
                        }
                        rrf.operand = rrfoa;
                        rrfa[i] = rrf;
                        i++;
                    }

                    rulesRule rule = new rulesRule();
                    rule.field = rrfa;
                    // "sql" is the generator name that GenerateSQL passes to RuleByGenerator,
                    // which is how the evaluator finds this rule.
                    rule.generator = "sql";
                    rule.@operator = "";

                    rulesRule[] ra = new rulesRule[1];
                    ra[0] = rule;
                    rd.rule = ra;

                    using (StringWriter sw = new StringWriter())
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(RuleDoc));
                        xs.Serialize(sw, rd);
                        sw.Flush();
                        ret = sw.ToString();
                    }
                }
                return ret;
            }
        }

        public string SQLString
        {
            get
            {
                string ret = "";

                // A new evaluator is built on every read, so the result reflects the criteria as
                // they are at that moment.
                RuleEvaluator re = new RuleEvaluator(dbDescription, dbPlatform);
                re.ClearFields();
                re.ClearFieldValues();
                if (fieldTypes.Count > 0)
                {
                    foreach (DictionaryEntry de in fieldTypes)
                    {
                        try
                        {
                            // Declaring each field with its type lets FieldByName supply the type
                            // that decides how operands are quoted and how dates are formatted.
                            re.DeclareField(de.Key.ToString(), (DBTypes)de.Value);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }

                    // Example: field Age of type Int with GreaterThan and operand "30" becomes one
                    // level-0 field and generates "0 = 0\r\nAND\r\n(Age > 30)"; with Not set, the
                    // inner part becomes "(NOT Age > 30)".
                    re.LoadRuleDoc(this.XMLString);
                    ret = re.GenerateSQL();
                }
                return ret;
            }
        }

		public enFilterOperators GetFieldOperator(string FieldName)
		{
			// The field must exist, because a missing name makes the SortedList return null and
			// unboxing null to the enum throws NullReferenceException.
			enFilterOperators op = (enFilterOperators) operators[FieldName];
			return op;
		}

		public bool GetFieldNot(string FieldName)
		{
			// Same rule as GetFieldOperator: an unknown name throws when null is unboxed to bool.
			bool notVal = (bool) nots[FieldName];
			return notVal;
		}

		public System.Collections.ArrayList GetFieldValues(string FieldName)
		{
			// Returns the stored list itself, so changes to it alter the criteria; an unknown name
			// returns null.
			System.Collections.ArrayList op = (System.Collections.ArrayList) operands[FieldName];
			return op;
		}

        public bool SetDataType(string FieldName, DBTypes DataType)
        {
            bool ret;

            // Only existing fields are updated; an unknown name returns false and nothing is
            // added.
            if (fieldTypes.ContainsKey(FieldName))
			{
                fieldTypes[FieldName] = DataType;
                ret = true;
			}
			else
			{
                // No need to change anything
                ret = false;
			}
            return ret;
		}

		private void LoadOperatorLists()
		{
			// Each operator listed gets one unique XML string; these entries are the only
			// operators XMLString can write.
			operatorStrings.Add(enFilterOperators.BeginsWith, "starts");
			operatorStrings.Add(enFilterOperators.Between, "between");
			operatorStrings.Add(enFilterOperators.Contains, "contains");
			operatorStrings.Add(enFilterOperators.EndsWith, "ends");
			operatorStrings.Add(enFilterOperators.IsNull, "isnull");
			operatorStrings.Add(enFilterOperators.Equals, "=");
			operatorStrings.Add(enFilterOperators.GreaterOrEquals, ">=");
			operatorStrings.Add(enFilterOperators.GreaterThan, ">");
			operatorStrings.Add(enFilterOperators.In, "in");
			operatorStrings.Add(enFilterOperators.LessOrEquals, "<=");
			operatorStrings.Add(enFilterOperators.LessThan, "<");

			// Builds the reverse table from text to operator; it relies on every string above
			// being unique, since SortedList.Add throws on a duplicate key.
			foreach (DictionaryEntry de in operatorStrings)
			{
				this.operatorValues.Add(de.Value, de.Key);
			}
		}
	}

	#region Object XML serialisation classes

	/// <summary>
	/// Root &lt;rules&gt; element holding the rule array that LoadXML reads and XMLString writes.
	/// </summary>
	[XmlRoot("rules", Namespace="", IsNullable=false)]
	public class RuleDoc 
	{
		[XmlElement("rule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public rulesRule[] rule;
		
		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dummy;
	}

	public class rulesRule 
	{
		[XmlElement("field", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public rulesRuleField[] field;

		[XmlAttribute]
		public string @operator;

		[XmlAttribute]
		public string generator;

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dummy;
	}

	/// <summary>
	/// One condition or group item; its level together with its position in the array places it in
	/// the rule's nesting when the evaluator walks the items.
	/// </summary>
	public class rulesRuleField 
	{
		[XmlElement("operand", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public rulesRuleFieldOperand[] operand;

		[XmlAttribute()]
		public int level;

		/// <summary>
		/// Following XmlSerializer's convention, when this flag is false the matching attribute is
		/// left out on write.
		/// </summary>
		[XmlIgnoreAttribute()]
		public bool levelSpecified;

		[XmlAttribute]
		public string @operator;

		[XmlAttribute]
		public string fieldname;

		[XmlAttribute()]
		public bool not;

		[XmlIgnoreAttribute()]
		public bool notSpecified;

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string dummy;
	}

	public class rulesRuleFieldOperand 
	{
		[XmlAttribute]
		public string value;

		/// <summary>
		/// The operand's element text is what LoadXML and RuleEvaluator read.
		/// </summary>
		[XmlText()]
		public string Value;
	}
	#endregion
}
