namespace Zendavio.Phobo
{
	/// <summary>
	/// The return value of the change template dialog.
	/// </summary>
	public class TemplateChange
	{
		/// <summary>
		/// The dialog result, OK or Cancel.
		/// </summary>
		public System.Windows.Forms.DialogResult Result;

		/// <summary>
		/// The template ID.
		/// </summary>
		public int TemplateID;

		/// <summary>
		/// The template variant index.
		/// </summary>
		public int VariantIndex;

		/// <summary>
		/// True: Use that variant ID that was the closest to the current variant ID.
		/// </summary>
		public bool AutoVariant;

		/// <summary>
		/// The destination publication ID.
		/// </summary>
		public int? DstID;

		/// <summary>
		/// Gets or sets where the template page should be inserted in the content.
		/// </summary>
		public ChangeTemplatePagePosition Pos;

		/// <summary>
		/// States if later templates from the same publication should be changed too.
		/// </summary>
		public frmSelectPageTemplate.ChangedType Changed;
	}
}
