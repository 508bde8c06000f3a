/*
 * Models a framed picture component that works out where its picture sits inside the frame and
 * draws it as WPF elements. ReadPropertyFromXML loads the fitting, frame, rotation and picture
 * settings; PerformFitting and CalculateFittingRectangle turn them into ImageRect, which
 * UpdateWPFControl then uses to place the picture. UpdateWPFControl builds, or finds again by
 * name, a set of children under one canvas, all named "Image" + ID + a suffix. These are a
 * clipping grid holding the picture and an optional shade, a warning icon, a grey placeholder, a
 * dragger and a frame polygon, so repeated calls reuse them and remove the ones no longer needed.
 * UpdateSymbols and UpdateWPFPixelGraphics later resize the icon and dragger when the component
 * size or the view zoom changes. Icon bitmaps are loaded lazily into static fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Drawing;

using Zendavio.Common;
using Zendavio.Common.WPF;
using Zendavio.SQL.Calroren;
using Zendavio.SQL.Module;

using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;

namespace Zendavio.BrimeRel {
	public abstract class EdAbstractImage : EdComponent {

		#region Static Images

		/// <summary>
		/// [ThreadStatic] gives each thread its own lazily loaded copy of this warning bitmap, so a
		/// thread's first read loads it from the resource and later reads on that thread reuse it.
		/// </summary>
		[ThreadStatic()] static private ImageSource fWPFWarnImage_Changed;
		static private ImageSource WPFWarnImage_Changed {
			get {
				if (fWPFWarnImage_Changed == null) {
					fWPFWarnImage_Changed = WPFUtils.ResourceToImageWPF("/BrimeRel;component/resources/warning_changed.png");
				}
				return fWPFWarnImage_Changed;
			}
		}
		[ThreadStatic()] static private ImageSource fWPFWarnImage_Missing;
		static private ImageSource WPFWarnImage_Missing {
			get {
				if (fWPFWarnImage_Missing == null) {
					fWPFWarnImage_Missing = WPFUtils.ResourceToImageWPF("/BrimeRel;component/resources/warning_missing.png");
				}
				return fWPFWarnImage_Missing;
			}
		}
		[ThreadStatic()] static private ImageSource fWPFWarnImage_DPI_Yellow;
		static private ImageSource WPFWarnImage_DPI_Yellow {
			get {
				if (fWPFWarnImage_DPI_Yellow == null) {
					fWPFWarnImage_DPI_Yellow = WPFUtils.ResourceToImageWPF("/BrimeRel;component/resources/warning_dpi-yellow.png");
				}
				return fWPFWarnImage_DPI_Yellow;
			}
		}
		[ThreadStatic()] static private ImageSource fWPFWarnImage_DPI_Red;
		static private ImageSource WPFWarnImage_DPI_Red {
			get {
				if (fWPFWarnImage_DPI_Red == null) {
					fWPFWarnImage_DPI_Red = WPFUtils.ResourceToImageWPF("/BrimeRel;component/resources/warning_dpi-red.png");
				}
				return fWPFWarnImage_DPI_Red;
			}
		}
		
		/// <summary>
		/// Unlike the warning bitmaps, the two dragger bitmaps are plain statics, so a single
		/// lazily loaded instance is shared by every thread.
		/// </summary>
		static ImageSource fPictDraggerImage;
		static ImageSource PictDraggerImage {
			get {
				if (fPictDraggerImage == null) {
					fPictDraggerImage = WPFUtils.ResourceToImageWPF("/BrimeRel;component/resources/swapImageHandle.png");
				}
				return fPictDraggerImage;
			}
		}

		static ImageSource fPictDraggerImageHover;
		static ImageSource PictDraggerImageHover {
			get {
				if (fPictDraggerImageHover == null) {
					fPictDraggerImageHover = WPFUtils.ResourceToImageWPF("/BrimeRel;component/resources/swapImageHandle_hover.png");
				}
				return fPictDraggerImageHover;
			}
		}

		#endregion

		#region ImageWarn Enum

		/// <summary>
		/// Kind of warning icon shown over a picture. Changed and Missing come from the offline
		/// image state, and the two DPI values come from the quality check in UpdateWPFControl. The
		/// chosen value is also stored in the icon's Tag.
		/// </summary>
		public enum WarnImageType: int {
			None = 0,
			DPIYellow = 1,
			DPIRed = 2,
			Changed = 3,
			Missing = 4
		}

		#endregion

		// props
		#region props from XML-DTD
		
		public enEdImageFitting Fitting = enEdImageFitting.ifProportionalContent;
		public int FrameWidth;
		/// <summary>
		/// -1 means no frame colour index; UpdateWPFControl draws a frame only when this is not -1
		/// or FrameColor_Direct is non-empty, and FrameWidth is non-zero.
		/// </summary>
		public int FrameColor = -1;
		public int? FrameColor_ColorMetaID = -1;
		public string FrameColor_ColorStyleVariants = "";
		public string FrameColor_Direct = "";
		/// <summary>
		/// When true, GetFittingRectangle returns the stored ImageRect as is instead of
		/// recalculating it from the fitting mode.
		/// </summary>
		public bool FreeFitting;
		/// <summary>
		/// Picture placement relative to the component's top-left corner; the WPF picture, shade
		/// and hole clip are all positioned from its Bounds.
		/// </summary>
		public EdComponent.EdRect ImageRect;
		public enEdRotation SourceRotation;
		/// <summary>
		/// Key into EdPictures.PicturesCache; null means no picture, which makes UpdateWPFControl
		/// show the grey placeholder. Warnings and the dragger appear only for negative values.
		/// </summary>
		public int? ImageDataID = null;
		public string ImageDataDatabindFieldName;
		public string ImageDataDatasource;
		/// <summary>
		/// Looked up in the picture's state info to decide between the Changed and Missing
		/// warnings.
		/// </summary>
		public int? OimID = null;
		public bool MirrorContent;

		#endregion
		
		// Construction
		#region Construction

		protected EdAbstractImage() {}

		/// <summary>
		/// Both constructors only defer to EdComponent; the field setup for this class happens in
		/// Initialize.
		/// </summary>
		protected EdAbstractImage(EdContainer aContainer): base(aContainer) {}

		/// <summary>
		/// ImageRect gets a fresh EdRect here, so the ImageRect.Top/Bottom/Left/Right cases in
		/// ReadPropertyFromXML and the fitting code have one to write into.
		/// </summary>
		protected override void Initialize() {
			base.Initialize();
			ImageRect = new EdComponent.EdRect();
		}

		#endregion

		#region Property persistency
		
		/// <summary>
		/// Each property element carries its value in a "defaultvalue" attribute, which is read up
		/// front and parsed according to the property name. int.Parse, bool.Parse and Enum.Parse
		/// throw on a missing or malformed value. Names not handled here fall through to the base
		/// class, whose returned kind is passed back.
		/// </summary>
		public override EdComponent.PropertyKind ReadPropertyFromXML(XmlTextReader aXMLRdr, String aName) {
			String vDefaultAttributeStr = aXMLRdr.GetAttribute("defaultvalue");
			EdComponent.PropertyKind vKind = EdComponent.PropertyKind.Simple;
			switch (aName) {
				// ImageData is the one databound property: instead of defaultvalue it reads the
				// bind field, the data source and the picture key from "dataid". An empty or
				// absent dataid leaves ImageDataID null, and the kind returned is Databinded
				// rather than Simple.
				case "ImageData": {
					ImageDataDatabindFieldName = aXMLRdr.GetAttribute("databindfieldname");
					ImageDataDatasource = aXMLRdr.GetAttribute("datasource");
					vDefaultAttributeStr = aXMLRdr.GetAttribute("dataid");
					this.ImageDataID = vDefaultAttributeStr == "" || vDefaultAttributeStr == null ? (int?)null : int.Parse(vDefaultAttributeStr);
					vKind = EdComponent.PropertyKind.Databinded;
				} break;
				case "Fitting": {
					Fitting = (enEdImageFitting) Enum.Parse(typeof(enEdImageFitting), vDefaultAttributeStr);
				} break;
				case "FrameColor": {
					FrameColor = int.Parse(vDefaultAttributeStr);
				} break;
				case "FrameColor.ColorMetaID": {
					// Same null rule as dataid: an empty or absent value gives null, not the
					// field's default of -1.
					this.FrameColor_ColorMetaID = vDefaultAttributeStr == "" || vDefaultAttributeStr == null ? (int?)null : int.Parse(vDefaultAttributeStr);
				} break;
				case "FrameColor.ColorStyleVariants": {
					FrameColor_ColorStyleVariants = vDefaultAttributeStr;
				} break;
				case "FrameColor.Direct": {
					FrameColor_Direct = vDefaultAttributeStr;
				} break;
				case "FrameWidth": {
					FrameWidth = int.Parse(vDefaultAttributeStr);
				} break;
				case "FreeFitting": {
					FreeFitting = bool.Parse(vDefaultAttributeStr);
				} break;
				case "SourceRotation": {
					SourceRotation = (enEdRotation) Enum.Parse(typeof(enEdRotation), vDefaultAttributeStr);
				} break;
				case "ImageRect.Top": {
					ImageRect.Top = int.Parse(vDefaultAttributeStr);
				} break;
				case "ImageRect.Bottom": {
					ImageRect.Bottom = int.Parse(vDefaultAttributeStr);
				} break;
				case "ImageRect.Left": {
					ImageRect.Left = int.Parse(vDefaultAttributeStr);
				} break;
				case "ImageRect.Right": {
					ImageRect.Right = int.Parse(vDefaultAttributeStr);
				} break;
				case "MirrorContent": {
					MirrorContent = bool.Parse(vDefaultAttributeStr);
				} break;
				default: {
					vKind = base.ReadPropertyFromXML(aXMLRdr, aName);
				} break;
			}
			return vKind;
		}
		#endregion

		/// <summary>
		/// For ifFrameAsContent fitting the component is resized to the picture's aspect ratio. Its longer side
		/// is first raised to at least the frame's larger dimension. For every other mode, only
		/// ImageRect is recomputed. Pictures with a zero dimension leave everything unchanged.
		/// </summary>
		public void PerformFitting(EdPicture aPicture, enEdRotation aPictureRotation) {
			// Example for ifFrameAsContent: a 400x200 picture (aspect 2.0) and bounds of 100x150.
			// The picture is wider than tall, so the width is raised to 150 and the height becomes
			// ceil(150 / 2) = 75, giving bounds of 150x75. With a 90 or 270 degree rotation the
			// bounds become 75x150. ImageRect is set to (0, 0, 150, 75) in both cases.
			if (Fitting == enEdImageFitting.ifFrameAsContent) {
				if (aPicture.Width > 0 && aPicture.Height > 0) {
					float vAspectRatio = (float)aPicture.Width / (float)aPicture.Height;
					Size vSize = Bounds.Size;
					// A square picture takes the else branch, so the height is raised to at least
					// the width and the width is then derived from it.
					if (aPicture.Width > aPicture.Height) {
						if (vSize.Width < vSize.Height) {
							vSize.Width = vSize.Height;
						}
						vSize.Height = (int)Math.Ceiling((vSize.Width / vAspectRatio));
					} else {
						if (vSize.Height < vSize.Width) {
							vSize.Height = vSize.Width;
						}
						vSize.Width = (int)Math.Ceiling(vSize.Height * vAspectRatio);
					}
					// The component's own Rotation, not the picture rotation passed in, decides
					// whether width and height are swapped when the new bounds are stored.
					if (Rotation == enEdRotation.ir270 || Rotation == enEdRotation.ir90) {
						Bounds = new System.Drawing.Rectangle(Bounds.Left, Bounds.Top, vSize.Height, vSize.Width);
					} else {
						Bounds = new System.Drawing.Rectangle(Bounds.Left, Bounds.Top, vSize.Width, vSize.Height);
					}
					ImageRect = new EdRect(0, 0, vSize.Width, vSize.Height);
				}
			} else {
				// For every other mode ImageRect keeps its EdRect and only its Bounds are
				// replaced, either by the stored value when FreeFitting is set or by a fresh
				// calculation.
				ImageRect.Bounds = GetFittingRectangle(aPicture, aPictureRotation);
			}
		}

		public Rectangle GetFittingRectangle(EdPicture aPicture, enEdRotation aPictureRotation) {
			if (FreeFitting) {
				return ImageRect.Bounds;
			} else {
				return CalculateFittingRectangle(aPicture, aPictureRotation);
			}
		}

		/// <summary>
		/// Returns the picture rectangle inside the component for the current Fitting mode.
		/// ifContentAsFrame and ifFrameAsContent fill the whole component; ifFree,
		/// ifFitContentAndFrame and ifCenterContent keep the stored ImageRect; the proportional
		/// modes derive a size from the picture's aspect ratio. Any other value throws
		/// ApplicationException.
		/// </summary>
		public Rectangle CalculateFittingRectangle(EdPicture aPicture, enEdRotation aPictureRotation) {
			Rectangle vRect;
			Size vFrameSize;
			Size vImageSize;
			// A picture turned by 90 or 270 degrees shows its height across, so its dimensions are
			// swapped before the aspect ratio is taken.
			if (aPictureRotation == enEdRotation.ir270 || aPictureRotation == enEdRotation.ir90) {
				vImageSize = new Size(aPicture.Height, aPicture.Width);
			} else {
				vImageSize = new Size(aPicture.Width, aPicture.Height);
			}
			switch (this.Fitting) {
				case enEdImageFitting.ifContentAsFrame: {
					vRect = new Rectangle(0, 0, this.Width, this.Height);
				} break;
				case enEdImageFitting.ifFrameAsContent: {
					vRect = new Rectangle(0, 0, this.Width, this.Height);
				} break;
				case enEdImageFitting.ifFree: {
					vRect = ImageRect.Bounds;
				} break;
				case enEdImageFitting.ifProportionalContent:
				case enEdImageFitting.ifProportionalLeftAligned:
				case enEdImageFitting.ifProportionalRightAligned:
				case enEdImageFitting.ifProportionalTopAligned:
				case enEdImageFitting.ifProportionalBottomAligned: {

					// The frame is measured in the component's unrotated orientation, so a 90 or
					// 270 degree component rotation swaps the bounds size.
					vFrameSize = Bounds.Size;
					if (Rotation == enEdRotation.ir270 || Rotation == enEdRotation.ir90) {
						vFrameSize = new Size(vFrameSize.Height, vFrameSize.Width);
					}

					// If either picture dimension is zero, the ideal size stays 0x0 and only the
					// position from CenterToComponent is left.
					Size vIdealSize = new Size();
					if (vImageSize.Width > 0 && vImageSize.Height > 0) {
						// Fit inside: start at full frame width and fall back to full frame height
						// if that would overflow. Example: a 300x200 picture (aspect 1.5) in a
						// 120x100 frame gives width 120 and height ceil(120 / 1.5) = 80. Since 80
						// is not above 100, the result is 120x80.
						float vAspectRatio = (float)vImageSize.Width / (float)vImageSize.Height;
						vIdealSize.Width = vFrameSize.Width;
						vIdealSize.Height = (int)Math.Ceiling((vFrameSize.Width / vAspectRatio));
						if (vIdealSize.Height > vFrameSize.Height) {
							vIdealSize.Height = vFrameSize.Height;
							vIdealSize.Width = (int)Math.Ceiling(vFrameSize.Height * vAspectRatio);
						}
					}

					vRect = CenterToComponent(vIdealSize);

					// The aligned variants then move the rectangle from CenterToComponent against
					// one frame edge. With the 120x80 result in a 120x100 frame, bottom alignment
					// sets Y = 100 - 80 = 20 and right alignment sets X = 120 - 120 = 0. The plain
					// ifProportionalContent mode keeps the position as returned.
					switch(Fitting) {
						case enEdImageFitting.ifProportionalLeftAligned: {
							if (vRect.X != 0) {
								vRect.X = 0;
							}
						} break;
						case enEdImageFitting.ifProportionalTopAligned: {
							if (vRect.Y != 0) {
								vRect.Y = 0;
							}
						} break;
						case enEdImageFitting.ifProportionalRightAligned: {
							if (vRect.Right != vFrameSize.Width) {
								vRect.X = vFrameSize.Width - vRect.Width;
							}
						} break;
						case enEdImageFitting.ifProportionalBottomAligned: {
							if (vRect.Bottom != vFrameSize.Height) {
								vRect.Y = vFrameSize.Height - vRect.Height;
							}
						} break;
					}

				} break;
				case enEdImageFitting.ifProportionalCrop: {
					vFrameSize = Bounds.Size;
					if (Rotation == enEdRotation.ir270 || Rotation == enEdRotation.ir90) {
						vFrameSize = new Size(vFrameSize.Height, vFrameSize.Width);
					}

					Size vIdealSize = new Size();
					// Fill instead of fit: the comparison is reversed so the rectangle covers the
					// whole frame. With the same 300x200 picture in a 120x100 frame, 120x80 is too
					// short, so the height becomes 100 and the width ceil(100 * 1.5) = 150. The 30
					// extra units are cut off by the clipping grid in UpdateWPFControl.
					if (vImageSize.Width > 0 && vImageSize.Height > 0) {
						float vAspectRatio = (float)vImageSize.Width / (float)vImageSize.Height;
						vIdealSize.Width = vFrameSize.Width;
						vIdealSize.Height = (int)Math.Ceiling((vFrameSize.Width / vAspectRatio));
						if (vIdealSize.Height < vFrameSize.Height) {
							vIdealSize.Height = vFrameSize.Height;
							vIdealSize.Width = (int)Math.Ceiling(vFrameSize.Height * vAspectRatio);
						}
					}

					vRect = CenterToComponent(vIdealSize);
				} break;
				case enEdImageFitting.ifFitContentAndFrame: {
					vRect = ImageRect.Bounds;
				} break;
				case enEdImageFitting.ifCenterContent: {
					vRect = ImageRect.Bounds;
				} break;
				default: {
					throw new ApplicationException(String.Format("Unsupported fitting", this.Fitting.ToString()));
				}
			}

			return vRect;
		}

		/// <summary>
		/// The frame width is scaled by the smaller of the two factors, so a 2.0 x 0.5 scale
		/// applies 0.5 to it. ImageRect is scaled on each axis like the bounds.
		/// </summary>
		public override void Scale(double aScaleFactorX, double aScaleFactorY) {
			base.Scale(aScaleFactorX, aScaleFactorY);
			ScaleIntValue(ref FrameWidth, Math.Min(aScaleFactorX, aScaleFactorY));
			ScaleEdRectValue(ref ImageRect, aScaleFactorX, aScaleFactorY);
		}
		
		#region Paint

		public override void Paint(EdCoordinateConvertor aConvertor, EdCoordinateConvertor.enDrawingMode aDrawingMode) { }

		#endregion

		#region WPF-Paint

		/// <summary>
		/// The outer canvas carries an EdObjectInfo in its Tag, which is how the static GetDragger
		/// and GetWarnImage find this component's children from the canvas alone. All content is
		/// then built by UpdateWPFControl, and a fixed image that reports itself as a barcode also
		/// gets a barcode drawing over the whole bounds.
		/// </summary>
		public override void GenerateWPFControl(IAddChild aContainer, IMultipageContext aMultipageHelper) {
			Canvas vCanvas = new Canvas();
			vCanvas.Name = "Image" + this.ID + "_Canvas";
			vCanvas.Tag = new EdObjectInfo(this.GetType(), this.ID);
			vCanvas.Background = System.Windows.Media.Brushes.Transparent;
			vCanvas.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			vCanvas.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			aContainer.AddChild(vCanvas);
			UpdateWPFControl(aMultipageHelper, vCanvas);
			if (this is EdPhoboFixedImage && (this as EdPhoboFixedImage).IsBarCode()) {
				Rectangle vRect = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
				EdBarCode.GenerateBarCodeFake(vCanvas, vRect);
			}
		}

		/// <summary>
		/// Designed to be called again after any change: each child is looked up by its "Image" +
		/// ID + suffix name, created only if absent, updated, and removed when no longer wanted.
		/// Does nothing unless the parent is a Canvas.
		/// </summary>
		public override void UpdateWPFControl(IMultipageContext aMultipageHelper, FrameworkElement aParent) {
			if (aParent == null || !(aParent is Canvas)) {
				return;
			}
			Canvas vCanvas = (Canvas)aParent;
			Rectangle vPageRect = this.Bounds;
			Rectangle vAlignedRect = this.ImageRect.Bounds;
			// The canvas matches the component bounds, and children that are placed with the
			// aligned rect land at ImageRect's position inside it.
			vCanvas.Width = vPageRect.Width;
			vCanvas.Height = vPageRect.Height;
			Canvas.SetLeft(vCanvas, vPageRect.Left);
			Canvas.SetTop(vCanvas, vPageRect.Top);
			// A rotation transform is also set when FreeRotation is back to 0 but a transform is
			// already present, so an earlier rotation gets reset. The value is in thousandths of a
			// degree, so 45000 means 45°. The pivot is the centre of the canvas.
			if (this.FreeRotation != 0 || vCanvas.RenderTransform != null) {
				vCanvas.RenderTransform = new RotateTransform((double)this.FreeRotation / 1000, vPageRect.Width / 2.0, vPageRect.Height / 2.0);
			}

			// A background colour index other than -1 or a direct colour string fills the canvas;
			// otherwise it is reset to transparent, so removing a colour takes effect on the next
			// update.
			if (this.Color != -1 || !String.IsNullOrEmpty(this.Color_Direct)) {
				System.Windows.Media.Color vColor = EdColor.GetWPFColor(this.Color, this.Color_Direct);
				vCanvas.Background = new SolidColorBrush(vColor);
			} else {
				vCanvas.Background = System.Windows.Media.Brushes.Transparent;
			}

			bool vNeedAlternativeForeground = true;
			EdPicture vPictureInfo = null;
			if (ImageDataID != null) {
				vPictureInfo = EdPictures.PicturesCache.GetPicture((int)this.ImageDataID);
			}

			// The shade and the picture live inside the grid, so when no grid is found both stay
			// null.
			Canvas vGrid = Zendavio.Common.WPF.WPFUtils.ChildByName(vCanvas.Children, "Image" + this.ID + "_Grid") as Canvas;
			Image vImage = null;
			System.Windows.Shapes.Rectangle vImageShade = null;
			if (vGrid != null) {
				vImage = Zendavio.Common.WPF.WPFUtils.ChildByName(vGrid.Children, "Image" + this.ID + "_Main") as Image;
				vImageShade = Zendavio.Common.WPF.WPFUtils.ChildByName(vGrid.Children, "Image" + this.ID + "_Shade") as System.Windows.Shapes.Rectangle;
			}
			Image vImageWarn = Zendavio.Common.WPF.WPFUtils.ChildByName(vCanvas.Children, "Image" + this.ID + "_Warning") as Image;

			bool vShowGrid = false;
			bool vShowWarnShade = false;
			bool vShowWarnIcon = false;
			if (vPictureInfo != null) {
				vNeedAlternativeForeground = false;
				vShowGrid = true;
				// The grid has the same size as the component and ClipToBounds set, so a picture
				// rectangle larger than the frame, as ifProportionalCrop produces, is cut at the
				// component edges.
				if (vGrid == null) {
					vGrid = new Canvas();
					vGrid.Name = "Image" + this.ID + "_Grid";
					vGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					vGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					Canvas.SetLeft(vGrid, 0);
					Canvas.SetTop(vGrid, 0);
					vGrid.ClipToBounds = true;
					vCanvas.Children.Add(vGrid);
				}
				vGrid.Width = vPageRect.Width;
				vGrid.Height = vPageRect.Height;

				if (vImage == null) {
					vImage = new Image();
					vImage.Name = "Image" + this.ID + "_Main";
					vImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					vImage.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					vImage.Stretch = Stretch.Fill;
					vGrid.Children.Add(vImage);

					// The hole clip for an overlay image is built only when the picture element is
					// first created and is not rebuilt on later updates. The Exclude mode keeps
					// the aligned rectangle minus the hole, with the hole shifted by the aligned
					// rectangle's left and top.
					if (this is EdPhoboOverlayImage) {
						EdPhoboOverlayImage vImg = (EdPhoboOverlayImage)this;
						if ((vImg.HoleWidth > 0) && (vImg.HoleHeight > 0)) {
							CombinedGeometry vClip = new CombinedGeometry();
							vClip.GeometryCombineMode = GeometryCombineMode.Exclude;
							vClip.Geometry1 = new RectangleGeometry(new Rect(vAlignedRect.X, vAlignedRect.Y, vAlignedRect.Width, vAlignedRect.Height));
							vClip.Geometry2 = new RectangleGeometry(new Rect(vImg.HoleLeft - vAlignedRect.Left, vImg.HoleTop - vAlignedRect.Top, vImg.HoleWidth, vImg.HoleHeight));
							vImage.Clip = vClip;
						}
					}
				}
				Canvas.SetLeft(vImage, vAlignedRect.Left);
				Canvas.SetTop(vImage, vAlignedRect.Top);
				vImage.Source = vPictureInfo.ImageWPF;

				// image transformation
				TransformGroup vTransformGroup = new TransformGroup();
				switch (SourceRotation) {
					case enEdRotation.irNone: {
						vImage.Width = vAlignedRect.Width;
						vImage.Height = vAlignedRect.Height;
						switch (Flipping) {
							case enEdFlipping.iflNone: {
							} break;
							case enEdFlipping.iflHorizontal: {
								// Maps (x, y) to (x, h - y), mirroring the picture top to bottom
								// inside the aligned rectangle.
								vTransformGroup.Children.Add(new MatrixTransform(1, 0, 0, -1, 0, vAlignedRect.Height));
							} break;
							case enEdFlipping.iflVertical: {
								vTransformGroup.Children.Add(new MatrixTransform(-1, 0, 0, 1, vAlignedRect.Width, 0));
							} break;
							case enEdFlipping.iflBoth: {
								vTransformGroup.Children.Add(new MatrixTransform(-1, 0, 0, -1, vAlignedRect.Width, vAlignedRect.Height));
							} break;
						}
					} break;
					// For 90 and 270 degrees the element is sized with width and height swapped,
					// so after turning it fills the aligned rectangle. Example: an aligned
					// rectangle of 200x100 gives an element 100 wide and 200 tall.
					case enEdRotation.ir90: {
						vImage.Width = vAlignedRect.Height;
						vImage.Height = vAlignedRect.Width;
						switch (Flipping) {
							case enEdFlipping.iflNone: {
								// Maps (x, y) to (w - y, x), a quarter turn that sends the
								// element's right edge downward. The element corner (100, 200) of
								// the example above lands at (0, 100).
								vTransformGroup.Children.Add(new MatrixTransform(0, 1, -1, 0, vAlignedRect.Width, 0));
							} break;
							case enEdFlipping.iflHorizontal: {
								vTransformGroup.Children.Add(new MatrixTransform(0, -1, -1, 0, vAlignedRect.Width, vAlignedRect.Height));
							} break;
							case enEdFlipping.iflVertical: {
								vTransformGroup.Children.Add(new MatrixTransform(0, 1, 1, 0, 0, 0));
							} break;
							case enEdFlipping.iflBoth: {
								vTransformGroup.Children.Add(new MatrixTransform(0, -1, 1, 0, 0, vAlignedRect.Height));
							} break;
						}
					} break;
					case enEdRotation.ir270: {
						vImage.Width = vAlignedRect.Height;
						vImage.Height = vAlignedRect.Width;
						switch (Flipping) {
							case enEdFlipping.iflNone: {
								// Maps (x, y) to (y, h - x), the opposite quarter turn of the 90
								// degree case.
								vTransformGroup.Children.Add(new MatrixTransform(0, -1, 1, 0, 0, vAlignedRect.Height));
							} break;
							case enEdFlipping.iflHorizontal: {
								vTransformGroup.Children.Add(new MatrixTransform(0, 1, 1, 0, 0, 0));
							} break;
							case enEdFlipping.iflVertical: {
								vTransformGroup.Children.Add(new MatrixTransform(0, -1, -1, 0, vAlignedRect.Width, vAlignedRect.Height));
							} break;
							case enEdFlipping.iflBoth: {
								vTransformGroup.Children.Add(new MatrixTransform(0, 1, -1, 0, vAlignedRect.Width, 0));
							} break;
						}
					} break;
					case enEdRotation.ir180: {
						vImage.Width = vAlignedRect.Width;
						vImage.Height = vAlignedRect.Height;
						switch (Flipping) {
							case enEdFlipping.iflNone: {
								vTransformGroup.Children.Add(new MatrixTransform(-1, 0, 0, -1, vAlignedRect.Width, vAlignedRect.Height));
							} break;
							case enEdFlipping.iflHorizontal: {
								vTransformGroup.Children.Add(new MatrixTransform(-1, 0, 0, 1, vAlignedRect.Width, 0));
							} break;
							case enEdFlipping.iflVertical: {
								vTransformGroup.Children.Add(new MatrixTransform(1, 0, 0, -1, 0, vAlignedRect.Height));
							} break;
						}
					} break;
				}
				
				// Each branch above adds at most one matrix, so the picture gets either no
				// transform or that single transform. A group is used only if more children are
				// present.
				if (vTransformGroup.Children.Count == 0) {
					vImage.RenderTransform = null;
				} else if (vTransformGroup.Children.Count == 1) {
					vImage.RenderTransform = vTransformGroup.Children[0];
				} else if (vTransformGroup.Children.Count > 1) {
					vImage.RenderTransform = vTransformGroup;
				}

				// image warning
				if (ImageDataID != null && ImageDataID < 0 && (ImageDataID != 0) && (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.Normal) && (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.Normal)){
					WarnImageType vWarnType = WarnImageType.None;
					if (this.OimID != null) {
						var vOimState = vPictureInfo.StateInfoByOimID((int) this.OimID);
						// Changed produces the Changed warning and Missing produces the Missing
						// warning. For any other state, or when the state is null, no state
						// warning is set, and the DPI check below runs instead.
						if ((vOimState != null) && ((vOimState.OimState == enOfflineImageState.Missing) || (vOimState.OimState == enOfflineImageState.Changed))) {
							if (vOimState.OimState == enOfflineImageState.Changed) {
								vWarnType = WarnImageType.Changed;
							} else {
								vWarnType = WarnImageType.Missing;
							}
							// The shade is white at alpha 180 of 255 over the picture. It copies
							// the picture's size, position and transform so it covers exactly the
							// same area.
							vShowWarnShade = true;
							if (vImageShade == null) {
								vImageShade = new System.Windows.Shapes.Rectangle();
								vImageShade.Name = "Image" + this.ID + "_Shade";
								vImageShade.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
								vImageShade.VerticalAlignment = System.Windows.VerticalAlignment.Top;
								vImageShade.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(180, 255, 255, 255));
								vGrid.Children.Add(vImageShade);
							}
							Canvas.SetLeft(vImageShade, vAlignedRect.Left);
							Canvas.SetTop(vImageShade, vAlignedRect.Top);
							vImageShade.Width = vImage.Width;
							vImageShade.Height = vImage.Height;
							if (vTransformGroup.Children.Count == 0) {
								vImageShade.RenderTransform = null;
							} else if (vTransformGroup.Children.Count == 1) {
								vImageShade.RenderTransform = vTransformGroup.Children[0];
							} else if (vTransformGroup.Children.Count > 1) {
								vImageShade.RenderTransform = vTransformGroup;
							}
						}
					}
					// The DPI check runs only when no Changed or Missing warning was set. It asks
					// the picture whether it is good enough at the aligned rectangle's size: Ok
					// gives no icon, Degraded gives the yellow icon, and any other result gives
					// the red one.
					if (vWarnType == WarnImageType.None) {
						enOfflineImageQuality vQuality = vPictureInfo.IsValid(vAlignedRect.Size, this.SourceRotation);
						if (vQuality != enOfflineImageQuality.Ok) {
							if (vQuality == enOfflineImageQuality.Degraded) {
								vWarnType = WarnImageType.DPIYellow;
							} else {
								vWarnType = WarnImageType.DPIRed;
							}
						}
					}
					if (vWarnType != WarnImageType.None) {
						vShowWarnIcon = true;
						if (vImageWarn == null) {
							vImageWarn = new System.Windows.Controls.Image();
							vImageWarn.Name = "Image" + this.ID + "_Warning";
							vImageWarn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
							vImageWarn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
							vCanvas.Children.Add(vImageWarn);
						}
						switch (vWarnType) {
							case WarnImageType.DPIYellow: {
								vImageWarn.Source = WPFWarnImage_DPI_Yellow;
							} break;
							case WarnImageType.DPIRed: {
								vImageWarn.Source = WPFWarnImage_DPI_Red;
							} break;
							case WarnImageType.Changed: {
								vImageWarn.Source = WPFWarnImage_Changed;
							} break;
							case WarnImageType.Missing: {
								vImageWarn.Source = WPFWarnImage_Missing;
							} break;
						}
						vImageWarn.Tag = vWarnType;
					}
				}
			}
			// Cleanup of children not wanted this time. The shade can only be non-null when the
			// grid is too, so the grid access is covered by that check.
			if (vImageShade != null && vShowWarnShade == false) {
				vGrid.Children.Remove(vImageShade);
			}
			if (vGrid != null && vShowGrid == false) {
				vCanvas.Children.Remove(vGrid);
			}
			if (vImageWarn != null && vShowWarnIcon == false) {
				vCanvas.Children.Remove(vImageWarn);
			}

			System.Windows.Shapes.Rectangle vAlternateBack = Zendavio.Common.WPF.WPFUtils.ChildByName(vCanvas.Children, "Image" + this.ID + "_AlternateBack") as System.Windows.Shapes.Rectangle;
			FrameworkElement vAlternateFront = Zendavio.Common.WPF.WPFUtils.ChildByName(vCanvas.Children, "Image" + this.ID + "_Alternate");

			// The placeholder appears only when there is no cached picture, and never in Preview
			// or CoverThumb mode.
			if (vNeedAlternativeForeground && aMultipageHelper.DrawingMode != EdCoordinateConvertor.enDrawingMode.Preview &&
				aMultipageHelper.DrawingMode != EdCoordinateConvertor.enDrawingMode.CoverThumb) {

				if (vAlternateBack == null) {
					vAlternateBack = new System.Windows.Shapes.Rectangle();
					vAlternateBack.Name = "Image" + this.ID + "_AlternateBack";
					vAlternateBack.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					vAlternateBack.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					Canvas.SetLeft(vAlternateBack, 0.0);
					Canvas.SetTop(vAlternateBack, 0.0);
					// Grey of 147,147,147 at 75% opacity over the whole component.
					vAlternateBack.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(147,147,147));
					vAlternateBack.Opacity = 0.75;
					vCanvas.Children.Add(vAlternateBack);
				}
				vAlternateBack.Width = vPageRect.Width;
				vAlternateBack.Height = vPageRect.Height;

				if (vAlternateFront == null) {
					vAlternateFront = DesignerWPFUtils.ResourceDictionary["AlternateFoto"] as FrameworkElement;
					vAlternateFront.Name = "Image" + this.ID + "_Alternate";
					vAlternateFront.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					vAlternateFront.VerticalAlignment = System.Windows.VerticalAlignment.Top;
					// Its starting scale is replaced below on every update. It has to be a
					// ScaleTransform because the cast below relies on that.
					vAlternateFront.RenderTransform = new ScaleTransform(500, 500);
					vCanvas.Children.Add(vAlternateFront);
				}
				// The placeholder graphic is treated as 72x48 and scaled to at most half the
				// component in either direction, capped at 500. Example: a 288x96 component gives
				// 2.0 and 1.0, so the scale is 1. The graphic is then drawn 72x48 at left 144 - 36
				// = 108 and top 48 - 24 = 24.
				double vWidth = vPageRect.Width * 0.5 / 72;
				double vHeight = vPageRect.Height * 0.5 / 48;
				double vScale = Math.Min(Math.Min(vWidth, vHeight), 500);
				ScaleTransform vTransform = (ScaleTransform) vAlternateFront.RenderTransform;
				vTransform.ScaleX = vScale;
				vTransform.ScaleY = vScale;
				double vDWidth = vScale * 72;
				double vDHeight = vScale * 48;
				Canvas.SetLeft(vAlternateFront, vPageRect.Width / 2 - vDWidth / 2);
				Canvas.SetTop(vAlternateFront, vPageRect.Height / 2 - vDHeight / 2);

			} else {
				if (vAlternateFront != null) {
					vCanvas.Children.Remove(vAlternateFront);
				}
				if (vAlternateBack != null) {
					vCanvas.Children.Remove(vAlternateBack);
				}
			}

			// The static ImageDragger flag chooses the dragger style for every component. Either a
			// hidden, circularly clipped handle bitmap is used, or a transparent canvas inset from
			// the edges by fSizePatch. Both sit at z-index 1 and exist only in Normal mode for
			// negative picture keys.
			if (ImageDragger) {
				System.Windows.Controls.Image vRectDragger = GetDragger(vCanvas) as System.Windows.Controls.Image;
				if (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.Normal && this.ImageDataID != null && this.ImageDataID < 0 && this.ImageDataID != null) {
					if (vRectDragger == null) {
						vRectDragger = new System.Windows.Controls.Image();
						vRectDragger.Source = PictDraggerImage;
						vRectDragger.Name = "Image" + this.ID + "_Dragger";
						vRectDragger.Width = vRectDragger.Source.Width;
						vRectDragger.Height = vRectDragger.Source.Height;
						vRectDragger.Clip = new System.Windows.Media.EllipseGeometry(new Rect(0, 0, vRectDragger.Source.Width, vRectDragger.Source.Width));
						vRectDragger.Visibility = Visibility.Hidden;
						vCanvas.Children.Add(vRectDragger);
						Panel.SetZIndex(vRectDragger, 1);
					}
				} else {
					if (vRectDragger != null) {
						vCanvas.Children.Remove(vRectDragger);
					}
				}
			} else {
				Canvas vRectDragger = GetDragger(vCanvas) as Canvas;
				if (aMultipageHelper.DrawingMode == EdCoordinateConvertor.enDrawingMode.Normal && this.ImageDataID != null && this.ImageDataID < 0 && this.ImageDataID != null) {
					if (vRectDragger == null) {
						vRectDragger = new Canvas();
						vRectDragger.Background = System.Windows.Media.Brushes.Transparent;
						vRectDragger.Name = "Image" + this.ID + "_Dragger";
						vCanvas.Children.Add(vRectDragger);
						Panel.SetZIndex(vRectDragger, 1);
					}
					// The canvas dragger is first sized and placed by UpdateRectDragger, and then
					// its height is set to the full component height.
					UpdateRectDragger(vRectDragger);
					vRectDragger.Height = this.Height;
				} else {
					if (vRectDragger != null) {
						vCanvas.Children.Remove(vRectDragger);
					}
				}
			}

			System.Windows.Shapes.Polygon vFrameShape = Zendavio.Common.WPF.WPFUtils.ChildByName(vCanvas.Children, "Image" + this.ID + "_frame") as System.Windows.Shapes.Polygon;
			// The frame is kept unless the placeholder is active in Preview or CoverThumb mode. It
			// additionally needs a non-zero FrameWidth and either a colour index other than -1 or
			// a direct colour.
			if (!vNeedAlternativeForeground || (aMultipageHelper.DrawingMode != EdCoordinateConvertor.enDrawingMode.Preview &&
				aMultipageHelper.DrawingMode != EdCoordinateConvertor.enDrawingMode.CoverThumb)) {
					if (this.FrameWidth !=0 && (this.FrameColor != -1 || !String.IsNullOrEmpty(this.FrameColor_Direct))) {
					if (vFrameShape == null) {
						vFrameShape = new System.Windows.Shapes.Polygon();
						vFrameShape.Name = "Image" + this.ID + "_frame";
						vFrameShape.Tag = new EdObjectInfoChild(vCanvas);
						vCanvas.Children.Add(vFrameShape);
						vFrameShape.Points.Add(new System.Windows.Point(0, 0));
						vFrameShape.Points.Add(new System.Windows.Point(0, 0));
						vFrameShape.Points.Add(new System.Windows.Point(0, 0));
						vFrameShape.Points.Add(new System.Windows.Point(0, 0));
						Panel.SetZIndex(vFrameShape, 1);
					}
					// Point 0 stays at (0, 0) from creation, so only the other three corners
					// follow the component size.
					vFrameShape.Points[1] = new System.Windows.Point(this.Width, 0);
					vFrameShape.Points[2] = new System.Windows.Point(this.Width, this.Height);
					vFrameShape.Points[3] = new System.Windows.Point(0, this.Height);
					Color vColor = EdColor.GetWPFColor(this.FrameColor, this.FrameColor_Direct);
					vFrameShape.Stroke = new SolidColorBrush(vColor);
					vFrameShape.StrokeThickness = EdCoordinateConvertor.GetStrokeWidthWPF(this.FrameWidth);
				} else {
					if (vFrameShape != null) {
						vCanvas.Children.Remove(vFrameShape);
					}
				}
			} else {
				if (vFrameShape != null) {
					vCanvas.Children.Remove(vFrameShape);
				}
			}

			// Positioning of the icon and dragger is left to UpdateSymbols, which can also be
			// called on its own when only the symbols need resizing.
			this.UpdateSymbols(vCanvas);
		}

		public void UpdateSymbols(Canvas aParentCanvas) {

			Rectangle vPageRect = this.Bounds;

			System.Windows.Controls.Image vImageWarn = GetWarnImage(aParentCanvas);
			if (vImageWarn != null) {
				double xPictWidth = 60;
				double yPictHeight = 60;
				// The warning icon is scaled against a 60x60 reference, to at most half the
				// component in either direction and at most 0.6 × SymbolZoomFactor. Example: a
				// 300x120 component gives 2.5 and 1.0, and with a zoom factor of 1 the cap of 0.6
				// wins. It is centred using the scaled source size.
				double vWidth = vPageRect.Width * 0.5 / xPictWidth;
				double vHeight = vPageRect.Height * 0.5 / yPictHeight;
				double vScale = Math.Min(Math.Min(vWidth, vHeight), SymbolZoomFactor * 0.6);
				double vDWidth = vImageWarn.Source.Width * vScale;
				double vDHeight = vImageWarn.Source.Height * vScale;
				Canvas.SetLeft(vImageWarn, vPageRect.Width / 2 - vDWidth / 2);
				Canvas.SetTop(vImageWarn, vPageRect.Height / 2 - vDHeight / 2);
				// Whenever the canvas carries a rotation, the icon is turned back by -FreeRotation
				// about the centre of its scaled size, so it stays upright. The scale is listed
				// first in the group, so it is applied before the turn.
				if (aParentCanvas.RenderTransform == null) {
					vImageWarn.RenderTransform = new ScaleTransform(vScale, vScale);
				} else {
					TransformGroup vTransformGroup = new TransformGroup();
					vTransformGroup.Children.Add(new ScaleTransform(vScale, vScale));
					vTransformGroup.Children.Add(new RotateTransform(-this.FreeRotation / 1000.0, vDWidth / 2, vDHeight / 2));
					vImageWarn.RenderTransform = vTransformGroup;
				}
			}

			System.Windows.Controls.Image vRectDragger = GetDragger(aParentCanvas) as System.Windows.Controls.Image;
			if (vRectDragger != null) {
				// The handle bitmap uses the same scaling and centring rule as the warning icon,
				// but measured against its own source size rather than the 60x60 reference.
				double vWidth = vPageRect.Width * 0.5 / vRectDragger.Source.Width;
				double vHeight = vPageRect.Height * 0.5 / vRectDragger.Source.Height;
				double vScale = Math.Min(Math.Min(vWidth, vHeight), SymbolZoomFactor * 0.6);
				double vDWidth = vRectDragger.Source.Width * vScale;
				double vDHeight = vRectDragger.Source.Height * vScale;
				Canvas.SetLeft(vRectDragger, vPageRect.Width / 2 - vDWidth / 2);
				Canvas.SetTop(vRectDragger, vPageRect.Height / 2 - vDHeight / 2);
				if (aParentCanvas.RenderTransform == null) {
					vRectDragger.RenderTransform = new ScaleTransform(vScale, vScale);
				} else {
					TransformGroup vTransformGroup = new TransformGroup();
					vTransformGroup.Children.Add(new ScaleTransform(vScale, vScale));
					vTransformGroup.Children.Add(new RotateTransform(-this.FreeRotation / 1000.0, vDWidth / 2, vDHeight / 2));
					vRectDragger.RenderTransform = vTransformGroup;
				}
			}

			// When the dragger is the canvas kind, only its inset is refreshed here.
			Canvas vCanvasDragger = GetDragger(aParentCanvas) as Canvas;
			if (vCanvasDragger != null) {
				UpdateRectDragger(vCanvasDragger);
			}
		}

		private double fSizePatch = 0;
		/// <summary>
		/// Converts a 20 pixel screen inset into component units using the inverse of the view
		/// scale. With ScaleX = 2, for example, fSizePatch becomes 10. That inset is then applied
		/// to this component's canvas dragger. Other dragger kinds are left alone.
		/// </summary>
		public void UpdateWPFPixelGraphics(ScaleTransform aTransform, FrameworkElement aParent) {
			if (aTransform == null || aParent == null || !(aParent is Canvas)) {
				return;
			}
			Canvas vCanvas = (Canvas)aParent;
			Canvas vRectDragger = GetDragger(vCanvas) as Canvas;
			if (vRectDragger != null) {
				System.Windows.Point vPt = aTransform.Inverse.Transform(new System.Windows.Point(20, 20));
				fSizePatch = vPt.X;
				UpdateRectDragger(vRectDragger);
			}
		}

		/// <summary>
		/// Insets the dragger by fSizePatch on each side while that leaves more than half the size,
		/// which holds when the inset is below a quarter of the size. Otherwise it uses the middle
		/// half. Example on a width of 100: an inset of 10 gives width 80 at left 10, and an inset
		/// of 30 fails the test and gives width 50 at left 25. Height follows the same rule.
		/// </summary>
		private void UpdateRectDragger(Canvas aDragger) {
			double vTotalWidth = this.Width - 2 * fSizePatch;
			if (vTotalWidth > (this.Width - vTotalWidth)) {
				aDragger.Width = vTotalWidth;
				Canvas.SetLeft(aDragger, fSizePatch);
			} else {
				aDragger.Width = this.Width / 2;
				Canvas.SetLeft(aDragger, this.Width / 4);
			}
			double vTotalHeight = Height - 2 * fSizePatch;
			if (vTotalHeight > (Height - vTotalHeight)) {
				aDragger.Height = Height - 2 * fSizePatch;
				Canvas.SetTop(aDragger, fSizePatch);
			} else {
				aDragger.Height = this.Height / 2;
				Canvas.SetTop(aDragger, this.Height / 4);
			}
		}

		/// <summary>
		/// Returns the main picture element, or null when the component currently has no grid,
		/// which is the case when no picture is shown.
		/// </summary>
		public System.Windows.Controls.Image GetWPFImage(Canvas aParent) {
			Canvas vGrid = Zendavio.Common.WPF.WPFUtils.ChildByName(aParent.Children, "Image" + this.ID + "_Grid") as Canvas;
			return (vGrid != null) ? Zendavio.Common.WPF.WPFUtils.ChildByName(vGrid.Children, "Image" + this.ID + "_Main") as System.Windows.Controls.Image : null;
		}

		static public bool ImageDragger = false;
		static public double SymbolZoomFactor = 1.0;

		/// <summary>
		/// Static, so the component is not needed: the ID is taken from the EdObjectInfo that
		/// GenerateWPFControl stores in the canvas Tag. Returns null for a null canvas or one
		/// without that tag.
		/// </summary>
		static public FrameworkElement GetDragger(Canvas aParentCanvas) {
			if (aParentCanvas != null && aParentCanvas.Tag != null && aParentCanvas.Tag is EdObjectInfo) {
				var vInfo = aParentCanvas.Tag as EdObjectInfo;
				return Zendavio.Common.WPF.WPFUtils.ChildByName(aParentCanvas.Children, "Image" + vInfo.ObjectID + "_Dragger");
			}
			return null;
		}

		static public System.Windows.Controls.Image GetWarnImage(Canvas aParentCanvas) {
			if (aParentCanvas != null && aParentCanvas.Tag != null && aParentCanvas.Tag is EdObjectInfo) {
				var vInfo = aParentCanvas.Tag as EdObjectInfo;
				return Zendavio.Common.WPF.WPFUtils.ChildByName(aParentCanvas.Children, "Image" + vInfo.ObjectID + "_Warning") as System.Windows.Controls.Image;
			}
			return null;
		}

		/// <summary>
		/// Swaps the handle between its normal and hover bitmaps. A null dragger is ignored.
		/// </summary>
		static public void SetDraggerHover(System.Windows.Controls.Image aDragger, bool aHover) {
			if (aDragger != null) {
				if (aHover) {
					aDragger.Source = PictDraggerImageHover;
				} else {
					aDragger.Source = PictDraggerImage;
				}
			}
 		}

		#endregion
	}
}
