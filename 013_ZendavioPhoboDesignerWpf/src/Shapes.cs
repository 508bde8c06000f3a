/*
 * Carries snapping data. SnappingInfo holds a page offset and size, two spad values and a list of
 * SnappingInfoItem entries. Each entry is an identified pair of points with an angle and a line
 * flag. All values are fixed at construction except the item list's contents.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace Zendavio.Phobo.DesignerWpf {
    public class SnappingInfoItem {
        public string ID;
        public Point P1;
        public Point P2;
        public double Angle;
        public bool IsLine;

        public SnappingInfoItem(string aID, Point aP1, Point aP2, double aAngle, bool aIsLine) {
            ID = aID;
            P1 = aP1;
            P2 = aP2;
            Angle = aAngle;
            IsLine = aIsLine;
        }
    }

    public class SnappingInfo {
        public Point PageOffset { get; private set; }
        public Size PageSize { get; private set; }

        public double SpadSensitivity { get; private set; }
        public double SpadOffset { get; private set; }

        /// <summary>
        /// The private setter keeps this instance fixed from outside the class, but the collection,
        /// created empty by the constructor, stays writable.
        /// </summary>
        public Collection<SnappingInfoItem> Items { get; private set; }

        /// <summary>
        /// In the argument order the offset comes before the sensitivity, the reverse of the
        /// property declarations.
        /// </summary>
        public SnappingInfo(Point aPageOffset, Size aPageSize, double aSpadOffset, double aSpadSensitivity) {
            PageOffset = aPageOffset;
            PageSize = aPageSize;
            SpadOffset = aSpadOffset;
            SpadSensitivity = aSpadSensitivity;
            Items = new Collection<SnappingInfoItem>();
        }
    }
}
