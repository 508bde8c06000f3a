/*
 * Holds the display data for one wizard page. The color and number are fixed at construction, and
 * the label and short name can be set later.
 */
using System.Drawing;

namespace Zendavio.Phobo.Wizard
{
    public class WizPageData
    {
        PageColor pageColor;
        string pageNumber;
        string pageLabel;
        string pageShortName;

        /// <summary>
        /// Leaves the color at PageColor's zero value and the number null, because neither can be
        /// set afterwards.
        /// </summary>
        public WizPageData() { }
        public WizPageData(PageColor color, string number)
        {
            pageColor = color;
            pageNumber = number;
        }
        public PageColor Color
        {
            get { return pageColor; }
        }
        public string Number
        {
            get { return pageNumber; }
        }
        public string Label
        {
            get { return pageLabel; }
            set { pageLabel = value; }
        }
        public string ShortName
        {
            get { return pageShortName; }
            set { pageShortName = value; }
        }
        /// <summary>
        /// Returns the color's underlying integer, so its meaning follows the numeric values
        /// PageColor assigns.
        /// </summary>
        public int ColorIndex()
        {
            return (int)pageColor;
        }
    }



}
