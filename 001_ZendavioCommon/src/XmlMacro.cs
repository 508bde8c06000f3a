/*
 * Substitutes a value for a delimited placeholder inside an XML node: a text node has its text
 * rewritten, any node has every attribute value rewritten, and when recursive the same is done to
 * all descendants. The static Replace overloads supply the class-wide default delimiters and
 * recursion, build an instance and call its Replace. Instances copy the defaults when constructed,
 * so changing the defaults later leaves existing instances unchanged.
 */
using System;
using System.Xml;

namespace Zendavio.Common
{
	public class EmptyMacroIdentifier : Exception
	{
		public EmptyMacroIdentifier()
		{
		}
	}

	public class XmlMacro
	{
		public static string DefaultLeftDelimiter
		{
			get { return defLeftDelimiter; }
			set { defLeftDelimiter = value; }
		}

		public static string DefaultRightDelimiter
		{
			get { return defRightDelimiter; }
			set { defRightDelimiter = value; }
		}

		/// <summary>
		/// With both delimiters empty the bare macro name is searched for, so every plain
		/// occurrence of it is replaced.
		/// </summary>
		private static string defLeftDelimiter = string.Empty;
		private static string defRightDelimiter = string.Empty;

		public static void Replace(XmlNode aXmlNode, string aMacro, string aValue)
		{
			Replace(aXmlNode, aMacro, aValue, defLeftDelimiter, defRightDelimiter, true);
		}

		public static void Replace(XmlNode aXmlNode, string aMacro, string aValue, bool aRecursive)
		{
			Replace(aXmlNode, aMacro, aValue, defLeftDelimiter, defRightDelimiter, aRecursive);
		}

		public static void Replace(XmlNode aXmlNode, string aMacro, string aValue, string aLeftDelimiter, string aRightDelimiter)
		{
			Replace(aXmlNode, aMacro, aValue, aLeftDelimiter, aRightDelimiter, true);
		}

		public static void Replace(XmlNode aXmlNode, string aMacro, string aValue, string aLeftDelimiter, string aRightDelimiter, bool aRecursive)
		{
			new XmlMacro(aXmlNode, aMacro) { LeftDelimiter = aLeftDelimiter, RightDelimiter = aRightDelimiter, Recursive = aRecursive }.Replace(aValue);
		}

		private XmlNode xmlNode;
		private string macro;

		private string leftDelimiter = defLeftDelimiter;
		private string rightDelimiter = defRightDelimiter;
		private bool recursive = true;

		public XmlMacro(XmlNode aXmlNode)
		{
			if (aXmlNode == null)
			{
				throw new ArgumentNullException("aXmlNode");
			}

			xmlNode = aXmlNode;
			// An instance made this way has an empty macro, and Replace throws until Macro is set
			// or the two-argument Replace is used.
			macro = string.Empty;
		}

		public XmlMacro(XmlNode aXmlNode, string aMacro)
		{
			if (aXmlNode == null)
			{
				throw new ArgumentNullException("aXmlNode");
			}
			if (string.Empty == aMacro)
			{
				throw new EmptyMacroIdentifier();
			}

			xmlNode = aXmlNode;
			macro = aMacro;
		}

		public XmlNode XmlNode
		{
			get { return xmlNode; }
			set
			{
				if (value == null)
				{
					throw new NullReferenceException("XmlNode can not be null");
				}

				xmlNode = value;
			}
		}

		public string LeftDelimiter
		{
			get { return leftDelimiter; }
			set { leftDelimiter = value; }
		}

		public string RightDelimiter
		{
			get { return rightDelimiter; }
			set { rightDelimiter = value; }
		}


		public string Macro
		{
			get { return macro; }
			set
			{
				if (string.Empty == value)
				{
					throw new EmptyMacroIdentifier();
				}

				macro = value;
			}
		}

		public bool Recursive
		{
			get { return recursive; }
			set { recursive = value; }
		}

		public void Replace(string aValue)
		{
			if (aValue == null)
			{
				throw new ArgumentNullException("aValue");
			}
			if ((macro == null) || (string.Empty == macro))
			{
				throw new EmptyMacroIdentifier();
			}

			if (xmlNode.NodeType == XmlNodeType.Text)
			{
				// Example: left "{", right "}", macro "Name", value "x" turns "Hi {Name}" into "Hi
				// x"; only nodes of type Text have their value changed here.
				xmlNode.Value = xmlNode.Value.Replace(leftDelimiter + macro + rightDelimiter, aValue);
			}

			if (xmlNode.Attributes != null)
			{
				int i = 0;
				while (i < xmlNode.Attributes.Count)
				{
					// The indexer on the left is evaluated before i++ on the right, so both sides
					// address the same attribute and i then moves on to the next one.
					xmlNode.Attributes[i].Value = xmlNode.Attributes[i++].Value.Replace(leftDelimiter + macro + rightDelimiter, aValue);
				}
			}

			if (recursive)
			{
				int index = 0;
				while (index < xmlNode.ChildNodes.Count)
				{
					// This overload passes recursion as true and each call builds a fresh
					// instance, so the whole subtree is visited; the child count is reread on
					// every pass.
					Replace(xmlNode.ChildNodes[index++], macro, aValue, leftDelimiter, rightDelimiter);
				}
			}
		}

		public void Replace(string aMacro, string aValue)
		{
			macro = aMacro;
			this.Replace(aValue);
		}
	}

	public enum FileSourceType
	{
		Link = 0,
		RemovableMedia = 1,
		/// <summary>
		/// Shares value 1 with RemovableMedia, so the two names compare equal.
		/// </summary>
		Removable = 1,
		TemporaryFolder = 2,
		Unknown = 3,
		CdRom = 4,
		Network = 5
	}

}
