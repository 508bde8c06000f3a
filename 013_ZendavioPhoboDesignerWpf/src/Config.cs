/*
 * Holds designer-wide settings in mutable static fields: value names for window geometry, the
 * shared configuration store, and the snapping options.
 */
using System.Windows;
using System.Windows.Media.TextFormatting;
using System.Windows.Controls;

using Zendavio.WPFFonts;

namespace Zendavio.Phobo.DesignerWpf
{
    public static class Config
    {
        public const string cWindowLeft = "window_left";
        public const string cWindowTop = "window_top";
        public const string cWindowWidth = "window_width";
        public const string cWindowHeight = "window_height";

        /// <summary>
        /// A static reference field defaults to null, so it must be assigned before any read.
        /// </summary>
        public static IConfig ApplicationConfig;

        public static bool DefaultSnappingOn;
        public static int SnappingSensitivity;
        public static int SnappingSensitivityAngle;
        public static bool SnappingInSelectionSpace;
    }
}
