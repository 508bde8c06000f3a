/*
 * Gathers the module's shared string constants and one start-up call into a sealed class that
 * holds no instance state. Most members are cs_riID keys. Each is either a stem value such as
 * "TfrmOrder" or a derived value that adds a leading underscore and usually a digit, such as
 * "_TfrmOrder3". The tm_ and to_ members come in pairs that hold the same clock time as a quoted
 * literal in two layouts, and the to_ one puts "0 " before the time. Initialize is the only
 * behaviour: it passes this module's own assembly to ModuleResources.CreateDBMacros and keeps
 * nothing afterwards.
 */
namespace Zendavio.SQL.Module
{
	using System.Reflection;
	using Zendavio.Common;
	using Zendavio.Common.Data;
	using ModuleResources = Zendavio.Common.Data.ModuleResources;

	/// <summary>
	/// Module constants
	/// </summary>
	[ModuleType("ModuleCommons")]
	public sealed class ModuleCommons
	{
		/// <summary>
		/// Paper color scheme
		/// </summary>
		public const string cs_idscPaper = "Paper";
		/// <summary>
		/// Black color scheme
		/// </summary>
		public const string cs_idscBlack = "Black";		
		/// <summary>
		/// None color scheme
		/// </summary>
		public const string cs_idscNone = "None";	
		/// <summary>
		/// Despite the name, the value is the fixed text "TxtConst", not a number.
		/// </summary>
		public const string cs_constVersion = "TxtConst";
		/// <summary>
		/// The value of each cs_riID constant is what matters, and it does not always echo the
		/// constant name: cs_riIDProjectType holds "TfrmProjType", cs_riIDTheme holds "TfrmThemes"
		/// and cs_riIDNewsUsage holds "TfrmUsage". When tracing where a key is used, search for the
		/// value as well as the name. Some values differ by only a letter or two, so "TfrmCatalog",
		/// "TfrmCatalogs" and "TfrmCatalogue" are three separate keys, as are "TfrmTitle" and
		/// "TfrmTitles".
		/// </summary>
		public const string cs_riIDGroupRights = "TfrmGroupRights";
		public const string cs_riIDPositions = "TfrmPosition";
		public const string cs_riIDOUsers = "TfrmOUsers";
		public const string cs_riIDSubject = "TfrmAddress";
		/// <summary>
		/// Keys derived from the "TfrmAddress" stem of cs_riIDSubject start here with
		/// "_TfrmAddress", "_TfrmAddress1" and "_TfrmAddress2", and the group continues further
		/// down with suffixes 3 to 8. Give a new derived key a suffix not yet used under its stem.
		/// Reusing one makes two constants equal, and nothing in the class would flag it.
		/// </summary>
		public const string cs_riIDSalesInfo = "_TfrmAddress";
		public const string cs_riIDTurnoverInfo = "_TfrmAddress1";
		public const string cs_riIDSubjCommunication = "_TfrmAddress2";
		public const string cs_riIDMailing = "TfrmMailing";
		public const string cs_riIDPhoneCall = "TfrmPhoneCall";
		public const string cs_riIDSelection = "TfrmSelection";
		public const string cs_riIDCustomAttr = "TfrmCustomAttr";
		public const string cs_riIDCatalogue = "TfrmCatalogue";
		public const string cs_riIDLogin = "TfrmLogin";
		public const string cs_riIDExceptions = "TfrmExceptions";
		public const string cs_riIDOrder = "TfrmOrder";
		/// <summary>
		/// The Order group runs from "_TfrmOrder" to "_TfrmOrder6". Constant names and suffixes do
		/// not line up: cs_riIDOverdrawCredit takes the bare "_TfrmOrder", while
		/// cs_riIDOverdrawCredit1 takes "_TfrmOrder4". The trailing 1 in a name therefore says
		/// nothing about the digit in its value.
		/// </summary>
		public const string cs_riIDOverdrawCredit = "_TfrmOrder";
		public const string cs_riIDSetOrderReady = "_TfrmOrder1";
		public const string cs_riIDOrderSetRounding = "_TfrmOrder2";
		public const string cs_riIDOrderSetSurcharges = "_TfrmOrder3";
		public const string cs_riIDOverdrawCredit1 = "_TfrmOrder4";
		public const string cs_riIDOrderSetSigned = "_TfrmOrder5";
		public const string cs_riIDEditAccesibleSeriesOnly = "_TfrmOrder6";
		public const string cs_riIDRoundCat = "TfrmRoundCat";
		public const string cs_riIDInvoice = "TfrmInvoice";
		/// <summary>
		/// The Invoice group has the same layout as the Order group: a bare "_TfrmInvoice", then
		/// "_TfrmInvoice1" through "_TfrmInvoice6". All of them sit under the "TfrmInvoice" stem
		/// held by cs_riIDInvoice.
		/// </summary>
		public const string cs_riIDAccExport = "_TfrmInvoice";
		public const string cs_riIDInvEditSpec = "_TfrmInvoice1";
		public const string cs_riIDInvoicePaidChange = "_TfrmInvoice2";
		public const string cs_riIDInvoiceTake = "_TfrmInvoice3";
		public const string cs_riIDInvoiceAccountPer = "_TfrmInvoice4";
		public const string cs_riIDInvoiceSetRounding = "_TfrmInvoice5";
		public const string cs_riIDInvoiceCancelExport = "_TfrmInvoice6";
		public const string cs_riIDCatStruc = "TfrmCatStruc";
		public const string cs_riIDSeriesDef = "TfrmSeriesDef";
		/// <summary>
		/// These six constants continue the Address group with "_TfrmAddress3" to "_TfrmAddress8".
		/// Together with the three earlier ones, the stem has the bare underscore value plus
		/// suffixes 1 to 8, so the next unused suffix there is 9.
		/// </summary>
		public const string cs_riIDSeeAllSubjects = "_TfrmAddress3";
		public const string cs_riIDModifySalesInfo = "_TfrmAddress4";
		public const string cs_riIDModifyResponsible = "_TfrmAddress5";
		public const string cs_riIDModifyCredit = "_TfrmAddress6";
		public const string cs_riIDModifyAddrAndInvInfo = "_TfrmAddress7";
		public const string cs_riIDDisableEditOtherAddr = "_TfrmAddress8";
		public const string cs_riIDTexts = "TfrmTexts";
		public const string cs_riIDLetters = "TfrmLetters";
		public const string cs_riIDBankCode = "TfrmBankCode";
		public const string cs_riIDConstantCode = "TfrmConstantCode";
		public const string cs_riIDCurrencyCode = "TfrmCurrencyCode";
		public const string cs_riIDAmaCategory = "TfrmAmaCategory";
		public const string cs_riIDDebts = "TfrmDebts";
		public const string cs_riIDAdvanceInv = "TfrmAdvanceInv";
		/// <summary>
		/// The AdvanceInv stem has a single derived key, and it starts at "_TfrmAdvanceInv1". No
		/// bare "_TfrmAdvanceInv" value exists, so a group need not begin with an undigited entry.
		/// </summary>
		public const string cs_riIDAdvancePaidChange = "_TfrmAdvanceInv1";
		public const string cs_riIDMeeting = "TfrmMeeting";
		public const string cs_riIDToDo = "TfrmToDo";
		public const string cs_riIDActionLog = "TfrmActionLog";
		public const string cs_riIDPrintInfoLog = "TfrmPrintInfoLog";
		public const string cs_riIDCommission = "TfrmCommission";
		public const string cs_riIDSubjectCategory = "TfrmSubjectCategory";
		/// <summary>
		/// The value "-" is shared by fifteen constants in this class. They are these two, the
		/// three import keys, the three WEB keys, cs_riIDInetNews, cs_riIDClearDatabase and the
		/// five WWW keys. Equal const values cannot be told apart by value, and two of them cannot
		/// both be case labels in one switch, because C# rejects duplicate case labels.
		/// </summary>
		public const string cs_riIDModifyPrintTemplate = "-";
		public const string cs_riIDFilterManager = "-";
		public const string cs_riIDCampaign = "TfrmCampaign";
		public const string cs_riIDTitle = "TfrmTitle";
		public const string cs_riIDLayout = "TfrmLayout";
		/// <summary>
		/// The Layout group has only "_TfrmLayout1" and "_TfrmLayout2" under the "TfrmLayout" stem
		/// of cs_riIDLayout, with no bare underscore value.
		/// </summary>
		public const string cs_riIDCostsPlan = "_TfrmLayout1";
		public const string cs_riIDLayoutDistr = "_TfrmLayout2";
		/// <summary>
		/// This derived key holds the highest Edition suffix, 9, yet it is declared before the
		/// "TfrmEdition" stem and its suffixes 1 to 8. The declaration order of const fields has no
		/// effect; only the value counts.
		/// </summary>
		public const string cs_riIDEditionWoodwing = "_TfrmEdition9";
		public const string cs_riIDEdition = "TfrmEdition";
		public const string cs_riIDEditionAdverts = "_TfrmEdition1";
		public const string cs_riIDEditionRelease = "_TfrmEdition2";
		public const string cs_riIDEditionRALock = "_TfrmEdition3";
		public const string cs_riIDEditionPoweredUpdAdv = "_TfrmEdition4";
		public const string cs_riIDEditionChecking = "_TfrmEdition5";
		public const string cs_riIDEditionAALock = "_TfrmEdition6";
		public const string cs_riIDEditionClearToCheck = "_TfrmEdition7";
		public const string cs_riIDEditionDistr = "_TfrmEdition8";
		/// <summary>
		/// This leading-underscore value has no matching stem value among the constants of this
		/// class.
		/// </summary>
		public const string cs_riIDWizWoodwing = "_TfrmWizWoodwing";
		/// <summary>
		/// The name is plural, but the value is the singular "TfrmRowAdvert". Its derived keys run
		/// from "_TfrmRowAdvert" to "_TfrmRowAdvert6". cs_riIDRWALayout sits between them with its
		/// own stem, "TfrmRWALayout", and is not part of the group.
		/// </summary>
		public const string cs_riIDRowAdverts = "TfrmRowAdvert";
		public const string cs_riIDRowAdvertsCheck = "_TfrmRowAdvert";
		public const string cs_riIDRowAdvertsAccExport = "_TfrmRowAdvert1";
		public const string cs_riIDRALog = "_TfrmRowAdvert2";
		public const string cs_riIDPairingRA = "_TfrmRowAdvert3";
		public const string cs_riIDRWALayout = "TfrmRWALayout";
		public const string cs_riIDRALogDelete = "_TfrmRowAdvert4";
		public const string cs_riIDRALogAddPayment = "_TfrmRowAdvert5";
		public const string cs_riIDRALogCancelExport = "_TfrmRowAdvert6";
		public const string cs_riIDAdverts = "TfrmAdvert";
		public const string cs_riIDCommodity = "TfrmCommodity";
		public const string cs_riIDDiscountCat = "TfrmDiscountCat";
		public const string cs_riIDKickbackCat = "TfrmKickbackCat";
		public const string cs_riIDDivision = "TfrmDivision";
		public const string cs_riIDTurnoverPer = "TfrmTurnoverPer";
		public const string cs_riIDRepayment = "TfrmRepayment";
		public const string cs_riIDCommunication = "TfrmCommunication";
		public const string cs_riIDBarter = "TfrmBarter";
		public const string cs_riIDSaleActType = "TfrmSaleActType";
		public const string cs_riIDSaleAction = "TfrmSaleAction";
		public const string cs_riIDProjectType = "TfrmProjType";
		public const string cs_riIDProject = "TfrmProject";
		public const string cs_riIDPriceSet = "TfrmPriceSet";
		public const string cs_riIDAmountAgr = "TfrmAmountAgr";
		public const string cs_riIDCancelRepay = "TfrmCancelRepay";
		public const string cs_riIDOrderRepay = "TfrmOrderRepay";
		public const string cs_riIDUserRepay = "TfrmUserRepay";
		public const string cs_riIDAgentAgr = "TfrmAgentAgr";
		public const string cs_riIDAgentRepay = "TfrmAgentRepay";
		public const string cs_riIDMaturityRepay = "TfrmMaturityRepay";
		public const string cs_riIDCreditRepay = "TfrmCreditRepay";
		public const string cs_riIDUserAgr = "TfrmUserAgr";
		/// <summary>
		/// A derived key may carry no digit at all. "_TfrmUserAgr" is the only derived value for
		/// the "TfrmUserAgr" stem, just as "_TfrmRivalMonitoring", "_TfrmPicShow" and "_TfrmNews"
		/// are for theirs.
		/// </summary>
		public const string cs_riIDUserAgrAllowed = "_TfrmUserAgr";
		public const string cs_riIDExchangeRate = "TfrmExchangeRate";
		public const string cs_riIDFreeDays = "TfrmFreeDays";
		public const string cs_riIDNameDays = "TfrmNameDays";
		public const string cs_riIDSubRegions = "TfrmSubRegions";
		public const string cs_riIDInDesignColors = "TfrmInDesignColors";
		public const string cs_riIDInDesignFonts = "TfrmInDesignFonts";
		public const string cs_riIDDisplayFormats = "TfrmDisplayFormats";
		public const string cs_riIDCountries = "TfrmCountries";
		public const string cs_riIDAccountPer = "TfrmAccountPer";
		public const string cs_riIDArticle = "TfrmArticle";
		public const string cs_riIDArticleEditor = "_TfrmArticle1";
		public const string cs_riIDArticleRedactor = "_TfrmArticle2";
		public const string cs_riIDArticleProof = "_TfrmArticle3";
		public const string cs_riIDArticleGraph = "_TfrmArticle4";
		public const string cs_riIDComplaint = "TfrmComplaint";
		public const string cs_riIDReminder = "TfrmReminder";
		public const string cs_riIDAccount = "TfrmAccount";
		public const string cs_riIDRivalTitles = "TfrmRivalTitles";
		public const string cs_riIDRivalCommodity = "TfrmRivalCommodity";
		public const string cs_riIDRivalMonitoring = "TfrmRivalMonitoring";
		public const string cs_riIDRivalMonitoringBatchUpdate = "_TfrmRivalMonitoring";
		public const string cs_riIDWizExpAccount = "TfrmWizExpAccount";
		public const string cs_riIDTariffs = "TfrmTariffs";
		public const string cs_riIDExpViewer = "TfrmExpViewer";
		public const string cs_riIDExportDir = "TfrmExportDir";
		public const string cs_riIDLogo = "TfrmLogo";
		public const string cs_riIDVATCategory = "TfrmVatCategory";
		public const string cs_riIDDirectColors = "TfrmDirectColors";
		public const string cs_riIDPaddings = "TfrmPaddings";
		public const string cs_riIDPlanning = "TfrmPlanning";
		/// <summary>
		/// These three import keys hold "-", so they are equal to each other and to every other "-"
		/// constant in the class.
		/// </summary>
		public const string cs_riIDImportPayments = "-";
		public const string cs_riIDImportCommissions = "-";
		public const string cs_riIDImportRivalMonitoring = "-";
		public const string cs_riIDRALogList = "TfrmRALogList";
		public const string cs_riIDAdvSources = "TfrmAdvSources";
		public const string cs_riIDDistrPlaces = "TfrmDistrPlaces";
		public const string cs_riIDEdiDistribution = "TfrmEdiDistribution";
		public const string cs_riIDOnlinePack = "TfrmOnlinePack";
		public const string cs_riIDZIPCode = "TfrmZIPCode";
		public const string cs_riIDSubscriber = "TfrmSubscriber";
		public const string cs_riIDSubscription = "TfrmSubscription";
		public const string cs_riIDScrPayments = "TfrmScrPayments";
		public const string cs_riIDBookOrder = "TfrmBookOrder";
		public const string cs_riIDBCScannerCfg = "TfrmBCScannerCfg";
		public const string cs_riIDScrPresents = "TfrmScrPresents";
		public const string cs_riIDProDispatchKind = "TfrmProDispatchKind";
		public const string cs_riIDFutureIncomes = "TfrmFutureIncomes";
		public const string cs_riIDScrOrdSource = "TfrmScrOrdSource";
		public const string cs_riIDRecvInvoice = "TfrmRecvInvoice";
		public const string cs_riIDCreditLimit = "TfrmCreditLimit";
		public const string cs_riIDOnlineSection = "TfrmOnlineSection";
		public const string cs_riIDOnlineIndex = "TfrmOnlineIndex";
		public const string cs_riIDAReports = "TfrmAReports";
		/// <summary>
		/// The AReports group starts at suffix 1 and runs to 5, with no bare "_TfrmAReports" value.
		/// </summary>
		public const string cs_riIDARInvoice1 = "_TfrmAReports1";
		public const string cs_riIDARAdvert1 = "_TfrmAReports2";
		public const string cs_riIDARControlling = "_TfrmAReports3";
		public const string cs_riIDARBulletin = "_TfrmAReports4";
		public const string cs_riIDARKubPohledavky = "_TfrmAReports5";
		public const string cs_riIDManuFormula = "TfrmManuFormula";
		public const string cs_riIDManuSum = "TfrmManuSum";
		/// <summary>
		/// The ManuSum group uses suffixes 1 and 3 only, and no constant in this class holds
		/// "_TfrmManuSum2". Digits within a group are therefore not guaranteed to be consecutive.
		/// </summary>
		public const string cs_riIDManuSumDistr = "_TfrmManuSum1";
		public const string cs_riIDManuSumManu = "_TfrmManuSum3";
		public const string cs_riIDAdsChangesLog = "TfrmChangesLog";
		public const string cs_riIDMailLog = "TfrmMailLog";
		public const string cs_riIDChannelTitle = "TfrmChannelTitle";
		public const string cs_riIDBulletin = "TfrmBulletin";
		public const string cs_riIDQuotation = "TfrmQuotation";
		/// <summary>
		/// Here the derived part is a word, not a digit. "_TfrmQuotationApprove" relates to the
		/// "TfrmQuotation" stem of cs_riIDQuotation by its prefix only.
		/// </summary>
		public const string cs_riIDQuotationApprove = "_TfrmQuotationApprove";
		public const string cs_riIDPicCollection = "TfrmPicCollection";
		public const string cs_riIDPicDelTerm = "TfrmPicDelTerm";
		public const string cs_riIDPicDelivery = "TfrmPicDelivery";
		public const string cs_riIDPicOrder = "TfrmPicOrder";
		public const string cs_riIDWishlist = "TfrmWishlist";
		public const string cs_riIDPicCategory = "TfrmPicCategory";
		public const string cs_riIDPicShow = "TfrmPicShow";
		public const string cs_riIDPicMultiDel = "_TfrmPicShow";
		public const string cs_riIDPicAgrKind = "TfrmPicAgrK";
		public const string cs_riIDPicParam = "TfrmPicParam";
		public const string cs_riIDPicCheck = "TfrmPicCheck";
		public const string cs_riIDPicSeries = "TfrmPicSeries";
		/// <summary>
		/// The three WEB keys hold the same "-" value, so they are equal to each other and to every
		/// other "-" constant here.
		/// </summary>
		public const string cs_riIDWEBView = "-";
		public const string cs_riIDWEBOrder = "-";
		public const string cs_riIDWEBAcces = "-";
		public const string cs_riIDInetUsers = "TfrmInetUsers";
		public const string cs_riIDCanSetWebAdmin = "_TfrmInetUsers1";
		public const string cs_riIDInetUserMultiDel = "_TfrmInetUsers2";
		public const string cs_riIDInetNews = "-";
		public const string cs_riIDInetActionLog = "TfrmInetActionLog";
		public const string cs_riIDClearDatabase = "-";
		public const string cs_riIDServerConversion = "TfrmServerConversion";
		public const string cs_riIDPicSuppliers = "TfrmPicSuppliers";
		public const string cs_riIDPicSizes = "TfrmPicSizes";
		public const string cs_riIDPayTypes = "TfrmPayTypes";
		public const string cs_riIDQueue = "TfrmQueue";
		public const string cs_riIDNews = "TfrmNews";
		public const string cs_riIDDeleteFromNews = "_TfrmNews";
		public const string cs_riIDNewsUsage = "TfrmUsage";
		public const string cs_riIDTitles = "TfrmTitles";
		public const string cs_riIDChannels = "TfrmChannels";
		public const string cs_riIDRedaction = "TfrmRedaction";
		public const string cs_riIDAuthors = "TfrmAuthors";
		public const string cs_riIDProduction = "TfrmProduction";
		/// <summary>
		/// These five WWW role and describe keys also hold "-", so code cannot distinguish them
		/// from one another by value.
		/// </summary>
		public const string cs_riIDWWWRoleRedactor = "-";
		public const string cs_riIDWWWRoleArchivist = "-";
		public const string cs_riIDWWWRoleAdmin = "-";
		public const string cs_riIDWWWDescribeOwn = "-";
		public const string cs_riIDWWWDescribeAll = "-";
		public const string cs_riIDCatalog = "TfrmCatalog";
		public const string cs_riIDPages = "TfrmPages";
		public const string cs_riIDItem = "TfrmItem";
		public const string cs_riIDChanges = "TfrmChanges";
		public const string cs_riIDWizImport = "TfrmWizImport";
		public const string cs_riIDWizImportHiRes = "TfrmWizImportHiRes";
		public const string cs_riIDPictogram = "TfrmPictogram";
		public const string cs_riIDCatalogs = "TfrmCatalogs";
		public const string cs_riIDCatLayouts = "TfrmCatLayouts";
		public const string cs_riIDLayoutItems = "TfrmLayItems";
		public const string cs_riIDCatLayout = "TfrmCatLayout";
		public const string cs_riIDAdvancedTools = "_TfrmCatLayout1";
		public const string cs_riIDScripting = "_TfrmCatLayout2";
		public const string cs_riIDObjectTemplate = "TfrmObjectTemplate";
		public const string cs_riIDPageTemplate = "TfrmPageTemplate";
		public const string cs_riIDItems = "TfrmItems";
		public const string cs_riIDWizItemImport = "TfrmWizItemImport";
		public const string cs_riIDDictionary = "TfrmDictionary";
		public const string cs_riIDCatStrucProp = "TfrmCatStrucProp";
		public const string cs_riIDWizPictureImport = "TfrmWizPictureImport";
		public const string cs_riIDValueChanges = "TfrmValueChanges";
		public const string cs_riIDLayChangesLog = "TfrmLayChangesLog";
		public const string cs_riIDImages = "TfrmImages";
		public const string cs_riIDChapterProp = "TfrmChapterProp";
		public const string cs_riIDWizIntegrityCheck = "TfrmWizIntegrityCheck";
		public const string cs_riIDCatImages = "TfrmCatImages";
		public const string cs_riIDTheme = "TfrmThemes";
		public const string cs_riIDPhoImages = "TfrmPhoImages";
		public const string cs_riIDLanguages = "TfrmLanguages";
		public const string cs_riIDLocalizations = "TfrmLocalization";
		public const string cs_riIDPhoCatalogue = "TfrmPhoCatalogue";
		public const string cs_riIDPhoCatStruc = "TfrmPhoCatStruc";
		public const string cs_riIDPhoPriceSet = "TfrmPhoPriceSet";
		public const string cs_riIDPhoTariff = "TfrmPhoTariff";
		public const string cs_riIDPhoOrder = "TfrmPhoOrder";
		public const string cs_riIDPhoSubject = "TfrmPhoSubject";
		public const string cs_riIDPhoAdvance = "TfrmPhoAdvance";
		public const string cs_riIDPhoVoucher = "TfrmPhoVoucher";
		public const string cs_riIDPhoInvoice = "TfrmPhoInvoice";
		public const string cs_riIDPhoCreditRepay = "TfrmPhoCreditRepay";
		public const string cs_riIDDesigns = "TfrmDesigns";
		/// <summary>
		/// Apart from the bare "-" values, this is the only value in the class that contains a
		/// hyphen. "TfrmDesigns-Styles" extends the "TfrmDesigns" stem of cs_riIDDesigns without
		/// using a leading underscore.
		/// </summary>
		public const string cs_riIDDesignsStyle = "TfrmDesigns-Styles";
		public const string cs_riIDPublications = "TfrmPublications";
		public const string cs_riIDPhoOffice = "TfrmOffice";
		public const string cs_riIDPhoZone = "TfrmPhoZone";
		public const string cs_riIDTransport = "TfrmTransport";
		public const string cs_riIDDomain = "TfrmDomain";
		public const string cs_riIDPhoAccount = "TfrmPhoAccount";
		public const string cs_riIDPhoExpViewer = "TfrmPhoExpViewer";
		public const string cs_riIDProductCategory = "TfrmProductCategory";
		public const string cs_riIDIntegrityCheck = "TfrmIntegrityCheck";
		public const string cs_riIDManufactureQueue = "TfrmManufactureQueue";
		public const string cs_riIDManufacture = "TfrmManufacture";
		/// <summary>
		/// The barcode keys here and below share the stem "TfrmReadBarCode", followed by an inner
		/// underscore and a word. This layout differs from the leading-underscore derived keys, and
		/// no constant holds the bare "TfrmReadBarCode".
		/// </summary>
		public const string cs_riIDSetPrinted = "TfrmReadBarCode_SetPrinted";
		public const string cs_riIDSetManufactured = "TfrmReadBarCode_SetManufactured";
		public const string cs_riIDSetCompleted = "TfrmReadBarCode_DoComplete";
		public const string cs_riIDSetDispatched = "TfrmReadBarCode_Dispatched";
		public const string cs_riIDGetOtherPartBatch = "TfrmReadBarCode_GetOtherPart";
		public const string cs_riIDCreateExpPack = "TfrmReadBarCode_CreateExpPack";
		public const string cs_riIDPhoComplaint = "TfrmPhoComplaint";
		public const string cs_riIDCreateCzechPostBatch = "TfrmReadBarCode_CreateCzechPostBatch";
		public const string cs_riIDComplaintType = "TfrmComplaintType";
		public const string cs_riIDPhoExpedition = "TfrmPhoExpedition";
		public const string cs_riIDCheckoutLog = "TfrmCheckoutLog";
		public const string cs_riIDManufactureBatch = "TfrmManuBatch";
		public const string cs_riIDContentCategory = "TfrmContentCategory";
		public const string cs_riIDMailTemplate = "TfrmMailTemplate";
		/// <summary>
		/// Each tm_/to_ pair holds one clock time in two layouts, and both keep the single quotes
		/// inside the string. The tm_ member holds the bare time and the to_ member holds the same
		/// time after "0 ", for example "'00:01:00'" and "'0 00:01:00'". Because the quotes are
		/// part of the value, text built from these must not add its own quotes around them. When a
		/// time changes, update both members of the pair.
		/// </summary>
		public const string tm_jobsAdvanceInvoiceToDo = "'00:01:00'";
		public const string to_jobsAdvanceInvoiceToDo = "'0 00:01:00'";
		public const string tm_jobsBarterToDo = "'00:01:10'";
		public const string to_jobsBarterToDo = "'0 00:01:10'";
		public const string tm_jobsOrderToDo = "'00:01:20'";
		public const string to_jobsOrderToDo = "'0 00:01:20'";
		public const string tm_jobsCheckExchangeRate = "'00:02:00'";
		public const string to_jobsCheckExchangeRate = "'0 00:02:00'";
		public const string tm_jobsCheckVATValidation = "'00:04:00'";
		public const string to_jobsCheckVATValidation = "'0 00:04:00'";
		public const string tm_jobsRecalcAdvYears = "'00:05:00'";
		public const string to_jobsRecalcAdvYears = "'0 00:05:00'";
		public const string tm_jobsUpdateUserAgreement = "'00:10:00'";
		public const string to_jobsUpdateUserAgreement = "'0 00:10:00'";
		public const string tm_jobsUpdateAgentAgreement = "'00:10:30'";
		public const string to_jobsUpdateAgentAgreement = "'0 00:10:30'";
		public const string tm_jobsUpdateMaturityRepayment = "'00:11:00'";
		public const string to_jobsUpdateMaturityRepayment = "'0 00:11:00'";
		public const string tm_jobsCheckFutureExported = "'00:14:00'";
		public const string to_jobsCheckFutureExported = "'0 00:14:00'";
		public const string tm_jobsUpdateSubjectTurnover = "'00:15:00'";
		public const string to_jobsUpdateSubjectTurnover = "'0 00:15:00'";
		public const string tm_jobsUpdateAmountAgreement = "'00:18:00'";
		public const string to_jobsUpdateAmountAgreement = "'0 00:18:00'";
		public const string tm_jobsCheckDBMaster = "'00:20:00'";
		public const string to_jobsCheckDBMaster = "'0 00:20:00'";
		public const string tm_jobsCheckDBmsdb = "'00:25:00'";
		public const string to_jobsCheckDBmsdb = "'0 00:25:00'";
		public const string tm_jobsCheckDB = "'00:30:00'";
		public const string to_jobsCheckDB = "'0 00:30:00'";
		public const string tm_jobsRunTests = "'00:35:00'";
		public const string to_jobsRunTests = "'0 00:35:00'";
		public const string tm_jobsOLAPWatchDog = "'00:55:00'";
		public const string to_jobsOLAPWatchDog = "'0 00:55:00'";
		public const string tm_jobsVATWatchDog = "'00:56:00'";
		public const string to_jobsVATWatchDog = "'0 00:56:00'";
		public const string tm_jobsAccountingExport = "'01:00:00'";
		public const string to_jobsAccountingExport = "'0 01:00:00'";
		/// <summary>
		/// Values one second apart, such as 01:00:00, 01:00:01 and 01:00:02 here, are still
		/// different strings, so these three job entries stay distinct.
		/// </summary>
		public const string tm_jobsPictureFillRandOrder = "'01:00:01'";
		public const string to_jobsPictureFillRandOrder = "'0 01:00:01'";
		public const string tm_jobsDBBackupFull = "'01:00:02'";
		public const string to_jobsDBBackupFull = "'0 01:00:02'";
		public const string tm_jobsRemoveQueueFinished = "'01:05:00'";
		public const string to_jobsRemoveQueueFinished = "'0 01:05:00'";
		public const string tm_jobsCheckIdentity = "'01:20:00'";
		public const string to_jobsCheckIdentity = "'0 01:20:00'";
		public const string tm_jobsGatherSchemaStats = "'01:25:00'";
		public const string to_jobsGatherSchemaStats = "'0 01:25:00'";
		public const string tm_jobsResetIdentity = "'01:30:00'";
		public const string to_jobsResetIdentity = "'0 01:30:00'";
		public const string tm_jobsLorvanorShutdown = "'02:50:00'";
		public const string to_jobsLorvanorShutdown = "'0 02:50:00'";
		public const string tm_jobsImportOV = "'03:00:00'";
		public const string to_jobsImportOV = "'0 03:00:00'";
		public const string tm_jobsDeleteRelease = "'03:01:00'";
		public const string to_jobsDeleteRelease = "'0 03:01:00'";
		public const string tm_jobsDeleteWebQueryKeys = "'03:02:00'";
		public const string to_jobsDeleteWebQueryKeys = "'0 03:02:00'";
		public const string tm_jobsPlanNewsDelete = "'03:05:00'";
		public const string to_jobsPlanNewsDelete = "'0 03:05:00'";
		public const string tm_jobsExpireNews = "'03:30:00'";
		public const string to_jobsExpireNews = "'0 03:30:00'";
		public const string tm_jobsPublicatePrivateNews = "'03:40:00'";
		public const string to_jobsPublicatePrivateNews = "'0 03:40:00'";
		public const string tm_jobsClearTargetRoot = "'03:50:00'";
		public const string to_jobsClearTargetRoot = "'0 03:50:00'";
		public const string tm_jobsSynchronizeFulltext = "'04:00:00'";
		public const string to_jobsSynchronizeFulltext = "'0 04:00:00'";
		public const string tm_jobsOptimizeFulltext = "'04:30:00'";
		public const string to_jobsOptimizeFulltext = "'0 04:30:00'";
		public const string tm_jobsPhoboCleanup = "'04:40:01'";
		public const string to_jobsPhoboCleanup = "'0 04:40:01'";
		public const string tm_jobsEventNotification = "'05:00:00'";
		public const string to_jobsEventNotification = "'0 05:00:00'";
		public const string tm_jobsLorvanorStartup = "'06:10:00'";
		public const string to_jobsLorvanorStartup = "'0 06:10:00'";
		public const string tm_jobsRAOnlineExport = "'06:30:00'";
		public const string to_jobsRAOnlineExport = "'0 06:30:00'";
		public const string tm_jobsRevenuesExport = "'07:30:00'";
		public const string to_jobsRevenuesExport = "'0 07:30:00'";
		/// <summary>
		/// The tm_jobs values are all distinct and are listed in ascending time from 00:01:00. This
		/// entry at 22:00:00 is the last, and the only one after 07:30:00. Placing a new job at its
		/// time in the list keeps that order.
		/// </summary>
		public const string tm_jobsImportDaily = "'22:00:00'";
		public const string to_jobsImportDaily = "'0 22:00:00'";
		/// <summary>
		/// The tm_ebkp pairs form a second group with the same two layouts, again distinct and
		/// ascending within the group, from 01:00:00 to 05:00:01. The two groups overlap: 01:00:00,
		/// 01:00:02, 01:30:00, 03:00:00 and 05:00:00 each appear once in the jobs group and once
		/// here.
		/// </summary>
		public const string tm_ebkpPortalBackupFull = "'01:00:00'";
		public const string to_ebkpPortalBackupFull = "'0 01:00:00'";
		public const string tm_ebkpPortalBackupDaily = "'01:00:01'";
		public const string to_ebkpPortalBackupDaily = "'0 01:00:01'";
		public const string tm_ebkpWXPServerBackupKerioFull = "'01:00:02'";
		public const string to_ebkpWXPServerBackupKerioFull = "'0 01:00:02'";
		public const string tm_ebkpWXPServerBackupKerioDaily = "'01:00:03'";
		public const string to_ebkpWXPServerBackupKerioDaily = "'0 01:00:03'";
		public const string tm_ebkpBuilderBackupVSS = "'01:00:04'";
		public const string to_ebkpBuilderBackupVSS = "'0 01:00:04'";
		public const string tm_ebkpBuilderBackupDaisy = "'01:15:00'";
		public const string to_ebkpBuilderBackupDaisy = "'0 01:15:00'";
		public const string tm_ebkpWXPServerBackupFull1 = "'01:30:00'";
		public const string to_ebkpWXPServerBackupFull1 = "'0 01:30:00'";
		public const string tm_ebkpWXPServerBackupDaily1 = "'01:30:01'";
		public const string to_ebkpWXPServerBackupDaily1 = "'0 01:30:01'";
		public const string tm_ebkpBuilderBackupSuSE9 = "'01:30:02'";
		public const string to_ebkpBuilderBackupSuSE9 = "'0 01:30:02'";
		public const string tm_ebkpWXPServerDefrag = "'02:00:00'";
		public const string to_ebkpWXPServerDefrag = "'0 02:00:00'";
		public const string tm_ebkpBuilderDefrag = "'02:00:01'";
		public const string to_ebkpBuilderDefrag = "'0 02:00:01'";
		public const string tm_ebkpBuilderBuildLocalizace = "'03:00:00'";
		public const string to_ebkpBuilderBuildLocalizace = "'0 03:00:00'";
		public const string tm_ebkpBuilderBuildIntegraceTest = "'03:10:00'";
		public const string to_ebkpBuilderBuildIntegraceTest = "'0 03:10:00'";
		public const string tm_ebkpBuilderBuildIntegraceSkoleni = "'03:20:00'";
		public const string to_ebkpBuilderBuildIntegraceSkoleni = "'0 03:20:00'";
		public const string tm_ebkpBuilderBuildIntegraceOstra = "'03:30:00'";
		public const string to_ebkpBuilderBuildIntegraceOstra = "'0 03:30:00'";
		public const string tm_ebkpBuilderBackupFull = "'03:45:00'";
		public const string to_ebkpBuilderBackupFull = "'0 03:45:00'";
		public const string tm_ebkpBuilderBackupDaily = "'03:45:01'";
		public const string to_ebkpBuilderBackupDaily = "'0 03:45:01'";
		public const string tm_ebkpWXPServerBackupFull2 = "'05:00:00'";
		public const string to_ebkpWXPServerBackupFull2 = "'0 05:00:00'";
		public const string tm_ebkpWXPServerBackupDaily2 = "'05:00:01'";
		public const string to_ebkpWXPServerBackupDaily2 = "'0 05:00:01'";
		/// <summary>
		/// Holds no state and has no guard, so each call repeats the work below with the same
		/// argument. Nothing in this class calls it, which leaves the timing of the call to its
		/// users.
		/// </summary>
		public static void Initialize()
		{
			// GetExecutingAssembly is evaluated here, inside this module, so CreateDBMacros
			// receives the assembly that contains ModuleCommons no matter who calls Initialize.
			// Moving this expression into a helper in another assembly would change which assembly
			// is passed.
			ModuleResources.CreateDBMacros(Assembly.GetExecutingAssembly());
		}
	}
}
