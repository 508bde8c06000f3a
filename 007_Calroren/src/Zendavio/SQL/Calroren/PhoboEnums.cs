using Zendavio.Common.Data;

namespace Zendavio.SQL.Calroren
{
	/// <summary>
	/// The enums whose numbers the Phobo database stores. Each member is also a SQL macro "%%_Name"
	/// (ModuleResources.CreateDBMacros), so the schema, the named scripts and the data packages use
	/// these numbers; never renumber a member. Names that stand twice in one enum are aliases the
	/// two program versions use for the same value. A member whose name another enum already
	/// registers as a macro has ModuleTypeDBMacro(false).
	/// </summary>
	[ModuleType("Phobo")]
	public enum enPublicationState
	{
		psInProgress = 0,
		Working = 0,
		Opened = 0,
		Ordering = 1,
		Ordered = 2,
		IsOrdered = 2,
		ORDERED = 2,
		ImagesSend = 3,
		Stored = 3,
		[ModuleTypeDBMacro(false)]
		Uploaded = 3,
		FinalDataSend = 4,
		Sent = 4,
		Closed = 5,
		IsNotCompleted = 6,
		OrderedAndImported = 7,
		SUPPORT = 8,
		ORDERCOVER = 9,
		HANDLED = 10
	}

	[ModuleType("Phobo")]
	public enum enPublicationType
	{
		Normal = 0,
		PublicationDefault = 0,
		Album = 1,
		Catalog = 2
	}

	/// <summary>
	/// The web service's answer to a basket: 0 when it was created, 1 when it stands as it was;
	/// any other code is an error, whose text ModuleResources gives.
	/// </summary>
	[ModuleType("Phobo")]
	public enum enCreateBasketErrorState
	{
		cbsOK = 0,
		cbsDoNotRecalculate = 1
	}

	/// <summary>
	/// The web service's answer to ordering a basket: 0 when it was ordered; any other code is an
	/// error, whose text ModuleResources gives.
	/// </summary>
	[ModuleType("Phobo")]
	public enum enOrderBasketErrorState
	{
		obsOK = 0
	}

	/// <summary>
	/// BasketInfo.ordPaymentKind sent to the web service; not stored.
	/// </summary>
	public enum enPaymentKind
	{
		Cash = 0,
		Other = 1
	}

	/// <summary>
	/// Subject.subPersonKind the web service returns; 2 is the kind whose invoice address is the
	/// delivery address (ucOrderDeliveryInfo). Not stored.
	/// </summary>
	public enum enPersonKind
	{
		JuridicalPerson = 2
	}

	/// <summary>
	/// Import, Copying and Checking are the states a new picture starts in (temporary folder,
	/// removable media, linked file); Copied and Checking wait for thumbnails. NoCachedCopy and
	/// NoThumbs are never stored: StateRemainingCount counts the pictures waiting for a copy or for
	/// thumbnails with them.
	/// </summary>
	[ModuleType("Phobo")]
	public enum enOfflineImageState
	{
		Import = 1,
		Copying = 2,
		Checking = 3,
		Copied = 4,
		NotCopied = 5,
		Changed = 6,
		SourceDifferent = 6,
		Processed = 7,
		Ready = 7,
		Ok = 7,
		OK = 7,
		osAvailable = 7,
		Duplicate = 8,
		ProcessingError = 9,
		Error = 9,
		SetToUpload = 10,
		Transferring = 11,
		enTransfer = 11,
		Uploaded = 12,
		enExportedToServerWithinOffline = 12,
		Missing = 13,
		FileNotFound = 13,
		NoSourceFound = 13,
		SS_srcFileMissing = 13,
		Deleted = 14,
		ScheduleDelete = 15,
		ReadyToProcess = 16,
		mustCreateThumbnail = 16,
		Requested = 17,
		Queued = 18,
		enTransferPending = 18,
		enTransferWaiting = 19,
		ScheduleCache = 20,
		ImgDoesntMatchSrc = 21,
		SS_srcFileDiffers = 21,
		osSourceDiffers = 21,
		SrcFoundOk = 22,
		SrcFoundNew = 23,
		MissingReplaced = 24,
		MovedFrom = 25,
		MovedTo = 26,
		ErrFindMissingFile = 27,
		ErrRotationDifference = 28,
		NotSupported = 29,
		[ModuleTypeDBMacro(false)]
		Insufficient = 30,
		ImgServiceReady = 31,
		OfflineOriginalExists = 32,
		OkPlacementCheckDone = 33,
		ThumbSpread = 34,
		mustCheckUpdate = 35,
		original = 36,
		osMarkInUse = 37,
		SS_noRelativeThumbVerSet = 38,
		SSD_includingSrc = 39,
		SSD_includingCachedDIS = 40,
		SSD_waitingForOriginal = 41,
		NoCachedCopy = 100,
		NoThumbs = 101
	}

	[ModuleType("Phobo")]
	public enum enOfflineImageQuality
	{
		Sufficient = 0,
		High = 0,
		oqExact = 0,
		[ModuleTypeDBMacro(false)]
		Ok = 0,
		Acceptable = 1,
		ImgValidAcceptable = 1,
		Degraded = 1,
		oqAcceptable = 1,
		Insufficient = 2,
		oqInsufficient = 2
	}

	[ModuleType("Phobo")]
	public enum enOfflineImageCached
	{
		No = 0,
		Yes = 1,
		YesProcessed = 2
	}

	/// <summary>
	/// Stored for templates (pgtSuitable), publication pages (ppgSuitable) and the sides of layout
	/// and publication pages (lpgLeftRight, ppgLeftRight). psNotUsed is the right page of a spread
	/// whose left page carries a double-page template, and a layout page without a template.
	/// </summary>
	[ModuleType("Phobo")]
	public enum enPageTemplateSuitable
	{
		psNotUsed = 0,
		NotUsed = 0,
		[ModuleTypeDBMacro(false)]
		None = 0,
		LeftAndRightPage = 0,
		HalfPage = 0,
		tkClear = 0,
		psLeft = 1,
		Left = 1,
		OnlyLeftPage = 1,
		psRight = 2,
		Right = 2,
		OnlyRightPage = 2,
		Both = 3,
		LeftRight = 3,
		psDoubleLeft = 4,
		DoublePage = 4,
		BoardPage = 4,
		CoverPage = 5,
		Cover = 5,
		COVER = 5,
		psLeftPage = 10,
		LeftPage = 10,
		Even = 10,
		psRightPage = 11,
		RightPage = 11,
		Odd = 11,
		RIGHT = 11,
		LeftRightSplit = 12,
		RightLeftSplit = 13,
		ForeLeftBackRight = 14,
		ForeRightBackLeft = 15,
		LeftMost = 16,
		RightMost = 17,
		Landscape = 18,
		Portrait = 19,
		LandscapeFirstPlace = 20,
		Block = 21,
		Application = 22,
		ApplicationForm = 23,
		INFOPAGE = 24,
		TITLE = 25
	}

	/// <summary>
	/// How a template chooses its variant: not at all, one variant per portrait/landscape
	/// combination, or one per number of portraits.
	/// </summary>
	[ModuleType("Phobo")]
	public enum enPageTemplateInteligence
	{
		PageTemplateInteligence_NoInteligence = 0,
		piNotInteligence = 0,
		Standard = 0,
		Empty = 0,
		Defined = 0,
		Completed = 0,
		[ModuleTypeDBMacro(false)]
		None = 0,
		PageTemplateInteligence_AllVariants = 1,
		PortraitLandscape = 1,
		All = 1,
		Automatic = 1,
		PageTemplateInteligence_NumberPicturesInFrame = 2,
		AllPortraits = 2,
		Alternative = 2,
		Slave = 2
	}

	[ModuleType("Phobo")]
	public enum enProductState
	{
		Visible = 1
	}

	/// <summary>
	/// Product.proKind; the program names no kind.
	/// </summary>
	[ModuleType("Phobo")]
	public enum enProductKind
	{
	}

	[ModuleType("Phobo")]
	public enum enCoverType
	{
		cctSoft = 0,
		Suplle = 0,
		cctExclusive = 1
	}

	[ModuleType("Phobo")]
	public enum enSizeType
	{
		Smallest = 0,
		Small = 1,
		Variable = 2
	}

	[ModuleType("Phobo")]
	public enum enReleaseID
	{
		None = 0
	}

	/// <summary>
	/// Whether a design's templates are in the local database, computed from Design.relIDLocal and
	/// Design.relIDWWW; relIDLocal -1 means never downloaded.
	/// </summary>
	[ModuleType("Phobo")]
	public enum DesignAvailability
	{
		NotAvailable = 0,
		Obsolete = 1,
		Available = 2
	}

	/// <summary>
	/// Which templates a template list shows; not stored.
	/// </summary>
	public enum PageTemplateSuitable
	{
		None,
		LeftPage,
		RightPage,
		DoublePage
	}
}
