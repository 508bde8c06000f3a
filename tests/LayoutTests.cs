using System;
using System.IO;
using System.Text;
using System.Xml;
using Xunit;
using Zendavio.BrimeRel;
using Zendavio.SQL.Module;

namespace CallaVia.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void OldLayoutIsRewrittenToVersion11()
        {
            // A version 9 layout: old class names, a text frame whose alternate text names a bar
            // code, and its text bound to the LocText data source.
            string lOld = "<stream version=\"9\">" +
                "<component type=\"TEdImageBox\" id=\"I1\"/>" +
                "<component type=\"TEdTextBox\" id=\"T1\">" +
                "<property name=\"AlternateText\" defaultvalue=\"BarCode\"/>" +
                "<property name=\"InputControl\" defaultvalue=\"False\"/>" +
                "<property name=\"Text\" defaultvalue=\"x\" datasource=\"LocText\" databindfieldname=\"f\" dataid=\"5\"/>" +
                "</component></stream>";

            // EdXMLUpdateVersion is internal; the reader calls it for every stream older than 11.
            Type lUpdate = typeof(EdXMLReader).Assembly.GetType("Zendavio.BrimeRel.EdXMLUpdateVersion");
            byte[] lNew = (byte[])lUpdate.GetMethod("UpdateXMLVersion").Invoke(null, new object[] { new MemoryStream(Encoding.UTF8.GetBytes(lOld)) });

            XmlDocument lDoc = new XmlDocument();
            lDoc.LoadXml(Encoding.UTF8.GetString(lNew));
            Assert.Equal("11", lDoc.SelectSingleNode("stream/@version").Value);
            Assert.Equal("TEdPhoboImage", lDoc.SelectSingleNode("stream/component[@id='I1']/@type").Value);
            XmlNode lText = lDoc.SelectSingleNode("stream/component[@id='T1']");
            Assert.Equal("TEdPhoboText", lText.Attributes["type"].Value);
            Assert.Null(lText.SelectSingleNode("property[@name='AlternateText']"));
            Assert.Null(lText.SelectSingleNode("property[@name='InputControl']"));
            XmlNode lTextProperty = lText.SelectSingleNode("property[@name='Text']");
            Assert.Equal("%[Page.BarCode]%", lTextProperty.Attributes["defaultvalue"].Value);
            Assert.Equal("", lTextProperty.Attributes["datasource"].Value);
            // The text type is stored by name and read back with Enum.Parse, so the name written
            // must be a member of enTextType.
            string lTextType = lText.SelectSingleNode("property[@name='TextType']/@defaultvalue").Value;
            Assert.Equal(enTextType.ttyBarCode, (enTextType)Enum.Parse(typeof(enTextType), lTextType));
        }
    }
}
