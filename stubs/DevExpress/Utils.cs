// Stand-in for DevExpress (not served), written for this project from the calls its code makes:
// DevExpress.Utils, .Utils.Drawing, .LookAndFeel, .Skins and .UserSkins, with only the members used.
using System;
using System.Drawing;
using System.Reflection;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum DefaultBoolean { True, False, Default }

    /// <summary>
    /// Font and colours of a control or of a part of it. Each change raises Changed, so the owner
    /// applies the new values at once.
    /// </summary>
    public class AppearanceObject
    {
        private Font fFont;
        private Color fForeColor;
        private Color fBackColor;

        public AppearanceObject()
        {
            TextOptions = new TextOptions(this);
            Options = new AppearanceOptions();
        }

        public event EventHandler Changed;

        public Font Font { get { return fFont; } set { fFont = value; OnChanged(); } }
        public Color ForeColor { get { return fForeColor; } set { fForeColor = value; OnChanged(); } }
        public Color BackColor { get { return fBackColor; } set { fBackColor = value; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public TextOptions TextOptions { get; private set; }
        public AppearanceOptions Options { get; private set; }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gives a control the values that were set; unset ones leave the control's own.
        /// </summary>
        public void ApplyTo(System.Windows.Forms.Control aControl)
        {
            if (fFont != null)
                aControl.Font = fFont;
            if (!fForeColor.IsEmpty)
                aControl.ForeColor = fForeColor;
            if (!fBackColor.IsEmpty)
                aControl.BackColor = fBackColor;
        }

        /// <summary>
        /// The horizontal alignment as a content alignment, keeping the vertical part of aCurrent.
        /// </summary>
        public ContentAlignment GetContentAlignment(ContentAlignment aCurrent)
        {
            return ToContentAlignment(TextOptions.HAlignment, aCurrent);
        }

        public static ContentAlignment ToContentAlignment(HorzAlignment aAlignment, ContentAlignment aCurrent)
        {
            int lRow = (int)aCurrent >= 0x100 ? 0x100 : (int)aCurrent >= 0x10 ? 0x10 : 0x1;
            switch (aAlignment)
            {
                case HorzAlignment.Near: return (ContentAlignment)lRow;
                case HorzAlignment.Center: return (ContentAlignment)(lRow * 2);
                case HorzAlignment.Far: return (ContentAlignment)(lRow * 4);
            }
            return aCurrent;
        }
    }

    public class TextOptions
    {
        private readonly AppearanceObject fOwner;
        private HorzAlignment fHAlignment;

        internal TextOptions(AppearanceObject aOwner)
        {
            fOwner = aOwner;
        }

        public HorzAlignment HAlignment { get { return fHAlignment; } set { fHAlignment = value; fOwner.OnChanged(); } }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4 }

    public class GraphicsCache
    {
        public GraphicsCache(Graphics aGraphics)
        {
            Graphics = aGraphics;
        }

        public Graphics Graphics { get; private set; }

        public void FillRectangle(Color aColor, Rectangle aRect)
        {
            using (SolidBrush lBrush = new SolidBrush(aColor))
                Graphics.FillRectangle(lBrush, aRect);
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    /// <summary>
    /// Style and skin name of a control; the owner restyles itself on Changed.
    /// </summary>
    public class UserLookAndFeel
    {
        private LookAndFeelStyle fStyle = LookAndFeelStyle.Skin;
        private bool fUseDefaultLookAndFeel = true;
        private string fSkinName = "";

        public event EventHandler Changed;

        public LookAndFeelStyle Style { get { return fStyle; } set { fStyle = value; OnChanged(); } }
        public bool UseDefaultLookAndFeel { get { return fUseDefaultLookAndFeel; } set { fUseDefaultLookAndFeel = value; OnChanged(); } }
        public string SkinName { get { return fSkinName; } set { fSkinName = value; OnChanged(); } }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Skins
{
    /// <summary>
    /// Skins are drawn by the controls themselves here (see SimpleButton), so registering a skin
    /// assembly has nothing to load.
    /// </summary>
    public class SkinManager
    {
        private static readonly SkinManager fDefault = new SkinManager();

        public static SkinManager Default { get { return fDefault; } }

        public void RegisterAssembly(Assembly aAssembly)
        {
        }
    }
}

namespace DevExpress.UserSkins.Zendavio
{
    /// <summary>
    /// Marks the program's skins ("EmptyPhobo", "BlackPhobo") for SkinManager.RegisterAssembly.
    /// </summary>
    public class Phobo
    {
    }
}
