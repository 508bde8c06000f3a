/*
 * Wraps one color string for XML serialization as a Value attribute; an empty Value means no
 * color.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


using System.Data.SqlTypes;

using Zendavio;
using Zendavio.Common;
using Zendavio.Common.Data;
using static Zendavio.Common.Data.DBClient; 
using Zendavio.Phobo;

namespace Zendavio.BrimeRel
{
	[Serializable]
	public class ARGBColor
	{		
		[XmlAttribute("Value")]
		public string Value { get; set; }
	}
}
