using System;
using System.Windows.Forms;

using Zendavio.Phobo.Properties;
using Zendavio.Common;

namespace Zendavio.Phobo.NewPublicationWizardControls
{
    /// <summary>
	/// Formulář a dialog pro průvodce vytvoření nové publikace - stránka pro výběr fotek pro katalog.
    /// </summary>
	public partial class ucSelectPictures : ucWizardPage
	{
		/// <summary>
		/// Designer constructor. It leaves fNewPublicationInfo unset, so the picture methods need
		/// the other constructor.
		/// </summary>
		public ucSelectPictures()
		{
			InitializeComponent();
		}

        public ucSelectPictures(NewPublicationInfo aNewPublicationInfo, frmCommonWizard aWizardForm)
		{
			InitializeComponent();
			fNewPublicationInfo = aNewPublicationInfo;
			WizardForm = aWizardForm;
		}

        private void ucSelectPictures_Load(object sender, EventArgs e)
        {
        	// Shows the count of pictures already in the collection, for example when the user
        	// comes back to this page.
        	SetAddedPictures();
        }

        /// <summary>
        /// Stisknutí tlačítka pro otevření dialogu pro výběr jednotlivých souborů
        /// </summary>
        private void btnSelectPictures_Click(object sender, EventArgs e)
        {
        	InsertPictures();
        	SetAddedPictures();
        }

		/// <summary>
		/// Stisknutí tlačítka pro otevření dialogu pro výběr adresáře
		/// </summary>
		private void btnSelectFolder_Click(object sender, EventArgs e)
		{
			InsertFolder();
			SetAddedPictures();
		}

		/// <summary>
		/// Vložení fotos vybíraných v otevřeném dialogu
		/// </summary>
		private void InsertPictures()
		{
			// Only showing the dialog is guarded. Cancel returns without changing the collection.
			try
			{
				if(dlgSelectPictures.ShowDialog(Zendavio.Controls.WinFormsUtils.MainForm) != DialogResult.OK)
					return;
			}
			catch(Exception ex)
			{
				ApplicationLog.Log(ex.Message);
				MessageBox.Show(Zendavio.Controls.WinFormsUtils.MainForm,
					String.Format(Resources.ucSelectPictures_CannotInsertFiles,ex.Message),
					Zendavio.Controls.Properties.Resources.rsMessageBoxError,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			AddPictures(dlgSelectPictures.FileNames);
		}

		/// <summary>
		/// Vložení fotos z vybraného adresáře.
		/// </summary>
		private void InsertFolder()
		{
			if(dlgSelectFolder.ShowDialog(Zendavio.Controls.WinFormsUtils.MainForm) != DialogResult.OK)
				return;

			string[] allFiles = null;
			try
			{
				// Only the chosen folder is searched, not its subfolders.
				allFiles = System.IO.Directory.GetFiles(dlgSelectFolder.SelectedPath, "*.jpg");
			}
			catch(Exception ex)
			{
				ApplicationLog.Log(ex.Message);
				MessageBox.Show(Zendavio.Controls.WinFormsUtils.MainForm,
					String.Format(Resources.ucSelectPictures_CannotOpenDir, ex.Message),
					Zendavio.Controls.Properties.Resources.rsMessageBoxError,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Nejsou žádné soubory, kterými by bylo možné naplnit katalog
			if(allFiles == null || allFiles.Length == 0)
			{
				// An empty folder adds nothing and only informs the user.
				MessageBox.Show(Zendavio.Controls.WinFormsUtils.MainForm, Resources.ucSelectPictures_NoPictures, Zendavio.Controls.Properties.Resources.rsMessageBoxInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			AddPictures(allFiles);
		}

		/// <summary>
		/// Přidá soubory do kolekce obrázků pro další zpracování.
		/// </summary>
		/// <param name="aFileNames">Pole obsahující úplné cesty k souborům,
		/// které jsou určeny k přidání do kolekce.</param>
		private void AddPictures(string[] aFileNames)
		{
			// A file already in the collection, or repeated within the same batch, is skipped,
			// because each file is added before the next one is checked.
			bool isFileInCollection;
			foreach(string file in aFileNames)
			{
				isFileInCollection = false;
				// Zkontrolujeme si, jestli není nějaký soubor zadán vícekrát
				foreach(string pictureFile in fNewPublicationInfo.PictureFiles)
				{
					// String.Compare is case-sensitive, so "A.JPG" and "a.jpg" are both kept.
					if (String.Compare(pictureFile, file) == 0)
					{
						isFileInCollection = true;
						break;
					}
				}

				if (! isFileInCollection)
					fNewPublicationInfo.PictureFiles.Add(file);
			}
		}

		/// <summary>
		/// Pokud jsou v balíku soubory s obrázky, zobrazí informaci o jejich počtu.
		/// </summary>
		private void SetAddedPictures()
		{
			imgAddedPictures.Visible = fNewPublicationInfo.PictureFiles.Count > 0;
			lblAddedPictures.Visible = imgAddedPictures.Visible;
			if(lblAddedPictures.Visible)
				lblAddedPictures.Text = Resources.ucSelectPictures_AddedPicturesCnt + fNewPublicationInfo.PictureFiles.Count.ToString();
		}
	} //class
} //namespace
