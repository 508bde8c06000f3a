/*
 * Shows a modal message box and returns which button the user pressed. The static WPFMessageBox
 * overloads fill in defaults and pass on to Show or ShowEx. These build the window through
 * CreateMessageBox, run it with ShowDialog, and read back the result field that a button handler
 * set just before closing the dialog with DialogResult true. CreateMessageBox picks the visible
 * buttons and the default one, sets the icon, and stores the image kind that the visibility
 * handler later uses to play the matching system sound. Escape, or closing without a button, gives
 * MessageBoxResult.None.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Drawing;
using System.Media;

namespace Zendavio.Common.WPF
{
	public static class WPFMessageBox
	{
	    /// <summary>
	    /// Overloads without a default button use Button1. Overloads without the don't-show-again
	    /// option hide the check box and discard its value in a local.
	    /// </summary>
	    public static MessageBoxResult Show(IWindowOwner aOwner, string aText, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage)
		{
			return Show(aOwner, aText, aCaption, aButton, aImage, WPFMessageBoxDefaultButton.Button1);
		}

		public static MessageBoxResult Show(IWindowOwner aOwner, TextBlock aTextBlock, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage)
		{
			return Show(aOwner, aTextBlock, aCaption, aButton, aImage, WPFMessageBoxDefaultButton.Button1);
		}

		public static MessageBoxResult Show(IWindowOwner aOwner, string aText, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton)
		{
			bool vDontShowAgainResult = false;
			return Show(aOwner, aText, aCaption, aButton, aImage, aDefaultButton, false, ref vDontShowAgainResult);
		}

		public static MessageBoxResult Show(IWindowOwner aOwner, TextBlock aTextBlock, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton)
		{
			bool vDontShowAgainResult = false;
			return Show(aOwner, aTextBlock, aCaption, aButton, aImage, aDefaultButton, false, ref vDontShowAgainResult);
		}

		public static MessageBoxResult Show(IWindowOwner aOwner, string aText, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton, bool aDisplayDontShowAgain, ref bool aDontShowAgainResult)
		{
            return wfmMessageBox.Show(aOwner, aText, null, aCaption, aButton, aImage, aDefaultButton, aDisplayDontShowAgain, ref aDontShowAgainResult);
		}

		public static MessageBoxResult Show(IWindowOwner aOwner, TextBlock aTextBlock, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton, bool aDisplayDontShowAgain, ref bool aDontShowAgainResult)
		{
            return wfmMessageBox.Show(aOwner, null, aTextBlock, aCaption, aButton, aImage, aDefaultButton, aDisplayDontShowAgain, ref aDontShowAgainResult);			
		}

        /// <summary>
        /// Replaces only the OK button's text; the empty texts passed for Yes, No and Cancel keep
        /// those buttons' default content.
        /// </summary>
        public static MessageBoxResult Show(IWindowOwner aOwner, string aText, string aCaption, string aOkText, MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton)
        {
            bool vDontShowAgainResult = false;
            return wfmMessageBox.ShowEx(aOwner, aText, null, aCaption, aOkText, "", "", "", aButton, aImage, aDefaultButton, false, ref vDontShowAgainResult);
        }
	}

	/// <summary>
	/// Positions name the buttons in order: OK and Cancel for OKCancel; Yes and No for YesNo; Yes,
	/// No and Cancel for YesNoCancel. OK boxes accept only Button1, and the two-button sets reject
	/// Button3 with ArgumentException.
	/// </summary>
	public enum WPFMessageBoxDefaultButton
	{
		Button1,
		Button2,
		Button3,
		// The only button of an OK box.
		OK = Button1
	}
	
	public partial class wfmMessageBox : RWindow 
	{
		/// <summary>
		/// Set before the window is shown and read by the visibility handler to choose the sound.
		/// </summary>
		MessageBoxImage fMessageBoxImage;
		/// <summary>
		/// Written by a button handler just before it sets DialogResult to true, then read by Show
		/// or ShowEx after ShowDialog returns.
		/// </summary>
		MessageBoxResult fMessageBoxResult;

	
		public wfmMessageBox()
		{
			InitializeComponent();
		}

		internal static MessageBoxResult Show(IWindowOwner aOwner, string aText, TextBlock aTextBlock, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton, bool aDisplayDontShowAgain, ref bool aDontShowAgainResult)
		{
			wfmMessageBox vMessageBox = CreateMessageBox(aOwner, aText, aTextBlock, aCaption, aButton, aImage, aDefaultButton, aDisplayDontShowAgain);
			vMessageBox.fMessageBoxResult = MessageBoxResult.None;
			// ShowDialog returns true only through a button handler. Escape or closing the window
			// gives None and leaves aDontShowAgainResult as the caller passed it.
			if ((vMessageBox.ShowDialog() != true))
			{
				return MessageBoxResult.None;
			}
			else
			{
				aDontShowAgainResult = (bool)vMessageBox.chkDontShowAgain.IsChecked;
				return vMessageBox.fMessageBoxResult;
			}
		}
		internal static MessageBoxResult ShowEx(IWindowOwner aOwner, string aText, TextBlock aTextBlock, string aCaption, string aOkText, string aYesText, string aNoText, string aCancelText ,MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton, bool aDisplayDontShowAgain, ref bool aDontShowAgainResult)
		{
            // Works like Show, except that non-empty texts replace button captions after the
            // window is built.
            wfmMessageBox vMessageBox = CreateMessageBox(aOwner, aText, aTextBlock, aCaption, aButton, aImage, aDefaultButton, aDisplayDontShowAgain);            
			if (!string.IsNullOrEmpty(aOkText))
			{
				vMessageBox.btnOk.Content = aOkText;
			}
			if (!string.IsNullOrEmpty(aYesText))
			{
				vMessageBox.btnYes.Content = aYesText;
			}
			if (!string.IsNullOrEmpty(aNoText))
			{
				vMessageBox.btnNo.Content = aNoText;
			}
			if (!string.IsNullOrEmpty(aCancelText))
			{
				vMessageBox.btnCancel.Content = aCancelText;
			}
			vMessageBox.fMessageBoxResult = MessageBoxResult.None;
			if ((vMessageBox.ShowDialog() != true))
			{
				return MessageBoxResult.None;
			}
			else
			{
				aDontShowAgainResult = (bool)vMessageBox.chkDontShowAgain.IsChecked;
				return vMessageBox.fMessageBoxResult;
			}
		}
		
		//Create the messagebox
		private static wfmMessageBox CreateMessageBox(IWindowOwner aOwner, string aText, TextBlock aTextBlock, string aCaption, MessageBoxButton aButton, MessageBoxImage aImage, WPFMessageBoxDefaultButton aDefaultButton, bool aDisplayDontShowAgain)
		{
			wfmMessageBox vMessageBox = new wfmMessageBox();
            vMessageBox.WindowOwner = aOwner;
			vMessageBox.Title = aCaption;
			// Each pass adds the first inline to txtMessage, which takes it out of aTextBlock. The
			// loop therefore ends with the caller's TextBlock empty and its formatted content
			// moved into the box.
			if ((aTextBlock != null))
			{
				while ((aTextBlock.Inlines.Count > 0))
				{
					vMessageBox.txtMessage.Inlines.Add(aTextBlock.Inlines.FirstInline);
				}
			}
			else
			{
				vMessageBox.txtMessage.Text = aText;
			}
			// The description line is always hidden; only txtMessage shows text.
			vMessageBox.txtDescription.Visibility = Visibility.Collapsed;

			if (!aDisplayDontShowAgain)
			{
				vMessageBox.chkDontShowAgain.Visibility = Visibility.Collapsed;
			}
           
			
			// Buttons outside the chosen set are collapsed, and the button at the aDefaultButton
			// position becomes IsDefault so that Enter presses it.
			switch (aButton)
			{
				case MessageBoxButton.OK:
					if ((aDefaultButton != WPFMessageBoxDefaultButton.Button1))
					{
						throw new ArgumentException("Invalid messagebox default button specified.", "DefaultButton");
					}
					vMessageBox.btnOk.IsDefault = true;
					vMessageBox.btnYes.Visibility = Visibility.Collapsed;
					vMessageBox.btnNo.Visibility = Visibility.Collapsed;
					vMessageBox.btnCancel.Visibility = Visibility.Collapsed;
					break;
				case MessageBoxButton.OKCancel:
					if ((aDefaultButton == WPFMessageBoxDefaultButton.Button3))
					{
						throw new ArgumentException("Invalid messagebox default button specified.", "DefaultButton");
					}
					if ((aDefaultButton == WPFMessageBoxDefaultButton.Button1))
					{
						vMessageBox.btnOk.IsDefault = true;
					}
					else
					{
						vMessageBox.btnCancel.IsDefault = true;
					}
					vMessageBox.btnYes.Visibility = Visibility.Collapsed;
					vMessageBox.btnNo.Visibility = Visibility.Collapsed;
					break;
				case MessageBoxButton.YesNo:
					if ((aDefaultButton == WPFMessageBoxDefaultButton.Button3))
					{
						throw new ArgumentException("Invalid messagebox default button specified.", "DefaultButton");
					}
					if ((aDefaultButton == WPFMessageBoxDefaultButton.Button1))
					{
						vMessageBox.btnYes.IsDefault = true;
					}
					else
					{
						vMessageBox.btnNo.IsDefault = true;
					}
					vMessageBox.btnOk.Visibility = Visibility.Collapsed;
					vMessageBox.btnCancel.Visibility = Visibility.Collapsed;
					break;
				// Every position is valid here; Button3, or any value past it, makes Cancel the
				// default.
				case MessageBoxButton.YesNoCancel:
					if ((aDefaultButton == WPFMessageBoxDefaultButton.Button1))
					{
						vMessageBox.btnYes.IsDefault = true;
					}
					else if ((aDefaultButton == WPFMessageBoxDefaultButton.Button2))
					{
						vMessageBox.btnNo.IsDefault = true;
					}
					else
					{
						vMessageBox.btnCancel.IsDefault = true;
					}
					vMessageBox.btnOk.Visibility = Visibility.Collapsed;
					break;
			}
			// Stored now because the sound plays when the window becomes visible, after
			// CreateMessageBox has returned.
			vMessageBox.fMessageBoxImage = aImage;
			Icon vSystemIcon = null;
			// The MessageBoxImage aliases share these values (Information with Asterisk, Warning
			// with Exclamation, Error and Stop with Hand), so they are covered. Any other value
			// throws NotImplementedException.
			switch (aImage)
			{
				case MessageBoxImage.None:
					vMessageBox.imgIcon.Visibility = Visibility.Collapsed;
					break;
				case MessageBoxImage.Asterisk:
					vSystemIcon = SystemIcons.Information;
					break;
				case MessageBoxImage.Question:
					vSystemIcon = SystemIcons.Question;
					break;
				case MessageBoxImage.Exclamation:
					vSystemIcon = SystemIcons.Warning;
					break;
				case MessageBoxImage.Hand:
					vSystemIcon = SystemIcons.Error;
					break;
				default:
					throw new NotImplementedException();
			}
			if ((vSystemIcon != null))
			{
				// Int32Rect.Empty takes the whole icon, and the empty size options keep its native
				// size.
				BitmapSource vImage = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(vSystemIcon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
				vMessageBox.imgIcon.Source = vImage;
			}
			return vMessageBox;
		}

        private void wfrmMessageBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// A sound plays only when the window becomes visible, not when it hides; None stays
			// silent.
			if ((bool)e.NewValue)
			{
				switch (fMessageBoxImage)
				{
					case MessageBoxImage.None:
						//Silence
						break;
					case MessageBoxImage.Question:
						SystemSounds.Question.Play();
						break;
					case MessageBoxImage.Exclamation:
						SystemSounds.Exclamation.Play();
						break;
					case MessageBoxImage.Hand:
						SystemSounds.Hand.Play();
						break;
					case MessageBoxImage.Asterisk:
						SystemSounds.Asterisk.Play();
						break;
					default:
						throw new NotImplementedException();
				}
			}
		}

		private void wfrmMessageBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// A false DialogResult closes the dialog, so Show and ShowEx return None.
				DialogResult = false;//Close the form
			}
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			// The result is set before DialogResult because setting DialogResult to true closes
			// the dialog, and Show reads the field afterwards.
			fMessageBoxResult = MessageBoxResult.OK;
			DialogResult = true;
		}

		private void btnYes_Click(object sender, RoutedEventArgs e)
		{
			fMessageBoxResult = MessageBoxResult.Yes;
			DialogResult = true;
		}

        private void btnNo_Click(object sender, RoutedEventArgs e)
		{
			fMessageBoxResult = MessageBoxResult.No;
			DialogResult = true;
		}

        private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			fMessageBoxResult = MessageBoxResult.Cancel;
			// Cancel also closes with true, so it returns MessageBoxResult.Cancel, whereas Escape
			// returns None.
			DialogResult = true;
		}	
	
	}
}
