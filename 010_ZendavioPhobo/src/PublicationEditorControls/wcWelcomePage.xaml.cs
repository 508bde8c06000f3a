using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ApplicationConfig = Zendavio.Phobo.Config;

namespace Zendavio.Phobo.PublicationEditorControls
{
	/// <summary>
	/// The WPF shell's welcome page, ucWelcomePage's twin: the three steps of making a book, centred
	/// on the editor's background. wcMain lays it over the album browser and the editor until one
	/// of them is shown.
	/// </summary>
	public partial class wcWelcomePage : UserControl
	{
		public wcWelcomePage()
		{
			InitializeComponent();

			// As ucWelcomePage_Load: the page and its texts take the editor's background.
			System.Drawing.Color lColor = ApplicationConfig.cBackgroundColor;
			Brush lBackground = new SolidColorBrush(Color.FromArgb(lColor.A, lColor.R, lColor.G, lColor.B));
			this.Background = lBackground;
			txtVyberSnimku.Background = lBackground;
			txtNaplneni.Background = lBackground;
			txtObjednavka.Background = lBackground;

			SetRtf(txtVyberSnimku, Zendavio.Phobo.Properties.Resources.ucWelcomePage_VyberSnimkuRtf);
			SetRtf(txtNaplneni, Zendavio.Phobo.Properties.Resources.ucWelcomePage_NaplneniRtf);
			SetRtf(txtObjednavka, Zendavio.Phobo.Properties.Resources.ucWelcomePage_ObjednavkaRtf);
		}

		/// <summary>
		/// The texts are stored as RTF, which the text box's document reads as a whole.
		/// </summary>
		private static void SetRtf(RichTextBox aTextBox, String aRtf)
		{
			TextRange lRange = new TextRange(aTextBox.Document.ContentStart, aTextBox.Document.ContentEnd);
			using (MemoryStream lStream = new MemoryStream(Encoding.ASCII.GetBytes(aRtf)))
			{
				lRange.Load(lStream, DataFormats.Rtf);
			}
		}
	}
}
