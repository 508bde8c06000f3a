/*
 * Declares the integer-backed enumerations used as shared constants: error codes, rights and form
 * IDs, rounding modes, series kinds, table IDs, task and to-do values, VAT settings and zone
 * types. Each enum carries the same [ModuleType("ModuleCommons")] attribute, imported from
 * Zendavio.Common.Data. No member holds logic, so each one's meaning is its number. Renumbering a
 * member changes what an integer converted to or from that enum maps to. Renaming one changes only
 * the results of ToString and Enum.Parse.
 */
using Zendavio.Common.Data;

namespace Zendavio.SQL.Module
{
    /// <summary>
    /// Members come in pairs, one negative and one positive. For k from 1 to 10 the negative member
    /// -20000-k pairs with the positive 51000+k, for example GeneratorOverflow at -20010 and 51010.
    /// The AdHoc pair breaks the pattern with -20000 and 50000. No member is 0, so
    /// default(enUserDefinedExceptions) and an unset field of this type hold an unnamed value.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enUserDefinedExceptions
    {
        udexOraAdHoc = -20000,

        /// <summary>
        /// At 50000 this sits below the 51001–51010 run used by the other positive members, so a
        /// range test over that run does not include it.
        /// </summary>
        udexAdHoc = 50000,

        udexOraIdentity = -20001,

        udexIdentity = 51001,

        udexOraGeneratorRights = -20002,

        udexGeneratorRights = 51002,

        udexOraGeneratorInvalid = -20003,

        udexGeneratorInvalid = 51003,

        udexOraRefreshRequired = -20004,

        udexRefreshRequired = 51004,

        udexOraInternalError = -20005,

        udexInternalError = 51005,

        udexOraCheckError = -20006,

        udexCheckError = 51006,

        udexOraCheckError2 = -20007,

        udexCheckError2 = 51007,

        udexOraCheckError3 = -20008,

        udexCheckError3 = 51008,

        udexOraNotImported = -20009,

        udexNotImported = 51009,

        /// <summary>
        /// -20010 and 51010 end their runs. A new pair that keeps the pattern would take -20011 and
        /// 51011, which no member uses yet.
        /// </summary>
        udexOraGeneratorOverflow = -20010,

        udexGeneratorOverflow = 51010,
    }

    /// <summary>
    /// Members run in ascending order with no duplicate values, from -2 up to 7910, and leave wide
    /// gaps. Related names cluster in small runs, such as 180–187 for the invoice entries and
    /// 660–669 for the edition entries. Casting an integer that falls in a gap gives an unnamed
    /// value: Enum.IsDefined returns false for it, and ToString returns the number itself.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enRightsAndForms
    {
        /// <summary>
        /// riIDSubMenu and riIDNone are the only negative members, so a test such as value &gt;= 0
        /// separates them from every other entry.
        /// </summary>
        riIDSubMenu = -2,

        riIDNone = -1,

        /// <summary>
        /// Because this member is 0, it is also default(enRightsAndForms). An unassigned field of
        /// this type therefore reads as riIDGroupRights, not riIDNone.
        /// </summary>
        riIDGroupRights = 0,

        riIDPositions = 10,

        riIDOUsers = 20,

        riIDSubject = 30,

        riIDSubjectInfo = 31,

        riIDSalesInfo = 32,

        riIDTurnoverInfo = 33,

        riIDSubjCommunication = 34,

        riIDMailing = 40,

        riIDMailingAddr = 41,

        riIDPhoneCall = 50,

        riIDSelection = 60,

        riIDCustomAttr = 70,

        riIDCatalogue = 80,

        riIDLogin = 90,

        riIDExceptions = 95,

        riIDOrder = 125,

        riIDOrderSubject = 127,

        riIDOverdrawCredit = 130,

        riIDSetOrderReady = 131,

        riIDOrderSetRounding = 132,

        riIDOrderSetSurcharges = 133,

        /// <summary>
        /// Shares its base name with riIDOverdrawCredit but holds the separate value 134 against
        /// 130, so the two never compare equal.
        /// </summary>
        riIDOverdrawCredit1 = 134,

        riIDOrderSetSigned = 135,

        riIDEditAccesibleSeriesOnly = 136,

        riIDRoundCat = 160,

        riIDInvoice = 180,

        riIDAccExport = 181,

        riIDInvEditSpec = 182,

        riIDInvoicePaidChange = 183,

        riIDInvoiceTake = 184,

        riIDInvoiceAccountPer = 185,

        riIDInvoiceSetRounding = 186,

        riIDInvoiceCancelExport = 187,

        riIDCatStruc = 190,

        riIDSeriesDef = 210,

        riIDSeeAllSubjects = 230,

        riIDModifySalesInfo = 232,

        riIDModifyResponsible = 234,

        riIDModifyCredit = 235,

        riIDModifyAddrAndInvInfo = 236,

        riIDDisableEditOtherAddr = 238,

        riIDTexts = 250,

        riIDLetters = 260,

        riIDBankCode = 330,

        riIDConstantCode = 340,

        riIDCurrencyCode = 360,

        riIDAmaCategory = 365,

        riIDDebts = 420,

        riIDAdvanceInv = 440,

        riIDAdvancePaidChange = 441,

        riIDPayment = 445,

        riIDInvPayment = 446,

        riIDCashPayment = 450,

        riIDDirectPayment = 452,

        riIDMeeting = 460,

        riIDToDo = 470,

        riIDActionLog = 480,

        riIDPrintInfoLog = 490,

        riIDCommission = 500,

        riIDSubjectCategory = 530,

        riIDModifyPrintTemplate = 570,

        riIDFilterManager = 571,

        riIDCampaign = 580,

        riIDTitle = 600,

        riIDLayout = 650,

        riIDCostsPlan = 652,

        riIDLayoutDistr = 653,

        /// <summary>
        /// At 659 this sits just below the 660–668 run of edition entries, so a range test that
        /// starts at 660 leaves it out.
        /// </summary>
        riIDEditionWoodwing = 659,

        riIDEdition = 660,

        riIDEditionAdverts = 661,

        riIDEditionRelease = 662,

        riIDEditionRALock = 663,

        riIDEditionPoweredUpdAdv = 664,

        riIDEditionChecking = 665,

        riIDEditionAALock = 666,

        riIDEditionClearToCheck = 667,

        riIDEditionDistr = 668,

        riIDWizWoodwing = 669,

        riIDRowAdverts = 670,

        riIDRowAdvertsCheck = 671,

        riIDRowAdvertsAccExport = 672,

        riIDRALog = 673,

        riIDPairingRA = 674,

        riIDRWALayout = 675,

        riIDRALogDelete = 676,

        riIDRALogAddPayment = 677,

        riIDRALogCancelExport = 678,

        riIDAdverts = 680,

        riIDAdvPacket = 681,

        riIDCombo = 682,

        riIDAdvSplits = 685,

        riIDPacketCatalogue = 686,

        riIDCommodity = 690,

        riIDDiscountCat = 700,

        riIDKickbackCat = 710,

        riIDDivision = 720,

        riIDTurnoverPer = 730,

        riIDRepayment = 740,

        riIDCommunication = 750,

        riIDBarter = 760,

        riIDSaleActType = 765,

        riIDSaleAction = 770,

        riIDProjectType = 775,

        riIDProject = 780,

        riIDPriceSet = 790,

        riIDAmountAgr = 795,

        riIDCancelRepay = 800,

        riIDOrderRepay = 801,

        riIDUserRepay = 805,

        riIDAgentAgr = 806,

        riIDAgentRepay = 807,

        riIDMaturityRepay = 808,

        riIDCreditRepay = 809,

        riIDSurchargeSet = 810,

        riIDUserAgr = 815,

        riIDUserAgrAllowed = 816,

        riIDExchangeRate = 820,

        riIDFreeDays = 830,

        riIDNameDays = 831,

        riIDSubRegions = 840,

        riIDInDesignColors = 900,

        riIDInDesignFonts = 905,

        riIDDisplayFormats = 910,

        riIDCountries = 915,

        riIDAccountPer = 916,

        riIDArticle = 1000,

        riIDArticleEditor = 1001,

        riIDArticleRedactor = 1002,

        riIDArticleProof = 1003,

        riIDArticleGraph = 1004,

        riIDComplaint = 1010,

        riIDReminder = 1020,

        riIDReminderInv = 1021,

        riIDAccount = 1030,

        riIDRivalTitles = 1040,

        riIDRivalCommodity = 1042,

        riIDRivalMonitoring = 1050,

        riIDRivalMonitoringBatchUpdate = 1051,

        riIDWizExpAccount = 1060,

        riIDWizExpAccountAuto = 1061,

        riIDTariffs = 1070,

        riIDAdvSurcharges = 1071,

        riIDExpViewer = 1080,

        riIDExportDir = 1090,

        riIDLogo = 1100,

        riIDVATCategory = 1110,

        riIDDirectColors = 1120,

        riIDPaddings = 1130,

        riIDPlanning = 1140,

        riIDImportPayments = 1150,

        riIDImportCommissions = 1151,

        riIDImportRivalMonitoring = 1152,

        riIDImportPaymentsSAP = 1153,

        riIDRALogList = 1160,

        riIDAdvSources = 1170,

        riIDLepCopies = 1200,

        riIDDistrPlaces = 1210,

        riIDEdiDistribution = 1220,

        riIDElCopies = 1230,

        riIDOnlinePack = 1240,

        riIDCreative = 1241,

        riIDOnlineAdvertWeb = 1242,

        riIDOnlineAdvert = 1243,

        riIDZIPCode = 1305,

        riIDSubscriber = 1310,

        riIDSubscription = 1311,

        riIDScrPayments = 1313,

        riIDBookOrder = 1314,

        riIDBCScannerCfg = 1315,

        riIDScrPresents = 1316,

        riIDProDispatchKind = 1317,

        riIDFutureIncomes = 1318,

        riIDScrOrdSource = 1319,

        riIDRecvInvoice = 1320,

        riIDCreditLimit = 1321,

        riIDOnlineSection = 1330,

        riIDOnlineIndex = 1331,

        riIDAReports = 1400,

        riIDARInvoice1 = 1401,

        riIDARAdvert1 = 1403,

        riIDARControlling = 1410,

        riIDARBulletin = 1411,

        riIDARKubPohledavky = 1418,

        riIDManuFormula = 1450,

        riIDManuSum = 1460,

        riIDManuSumDistr = 1461,

        riIDManuSumManu = 1463,

        riIDAdsChangesLog = 1470,

        riIDMailLog = 1480,

        riIDChannelTitle = 1481,

        riIDBulletin = 1490,

        riIDQuotation = 1491,

        riIDQuotationApprove = 1492,

        /// <summary>
        /// From here the numbering moves in blocks by thousands: 2040–2220, 3000–3560, 4000–4060,
        /// 5000–5500, 6000–6009 and 7000–7910.
        /// </summary>
        riIDPicCollection = 2040,

        riIDPicDelTerm = 2050,

        riIDPicDelivery = 2055,

        riIDPicOrder = 2060,

        riIDWishlist = 2065,

        riIDPicCategory = 2070,

        riIDPicShow = 2080,

        riIDPicMultiDel = 2083,

        riIDPicAgrKind = 2090,

        riIDPicParam = 2100,

        riIDPicCheck = 2101,

        riIDPicSeries = 2105,

        riIDWEBView = 2110,

        riIDWEBOrder = 2120,

        riIDWEBAcces = 2130,

        riIDInetUsers = 2140,

        riIDCanSetWebAdmin = 2141,

        riIDInetUserMultiDel = 2142,

        riIDInetNews = 2150,

        riIDInetActionLog = 2160,

        riIDClearDatabase = 2170,

        riIDServerConversion = 2180,

        riIDPicSuppliers = 2190,

        riIDPicSizes = 2200,

        riIDPayTypes = 2210,

        riIDQueue = 2220,

        riIDNews = 3000,

        riIDDeleteFromNews = 3001,

        riIDNewsUsage = 3010,

        riIDTitles = 3020,

        riIDChannels = 3030,

        riIDRedaction = 3040,

        riIDAuthors = 3050,

        riIDProduction = 3060,

        riIDWWWRoleRedactor = 3500,

        riIDWWWRoleArchivist = 3520,

        riIDWWWRoleAdmin = 3540,

        riIDWWWDescribeOwn = 3550,

        riIDWWWDescribeAll = 3560,

        riIDCatalog = 4000,

        riIDPages = 4010,

        riIDItem = 4020,

        riIDChanges = 4030,

        riIDWizImport = 4040,

        riIDWizImportHiRes = 4050,

        riIDPictogram = 4060,

        riIDCatalogs = 5000,

        riIDCatLayouts = 5010,

        riIDLayoutItems = 5020,

        riIDCatLayout = 5030,

        riIDAdvancedTools = 5035,

        riIDScripting = 5036,

        riIDObjectTemplate = 5040,

        riIDPageTemplate = 5045,

        riIDItems = 5050,

        riIDWizItemImport = 5060,

        riIDDictionary = 5070,

        riIDCatStrucProp = 5080,

        riIDWizPictureImport = 5090,

        riIDValueChanges = 5100,

        riIDLayChangesLog = 5105,

        riIDImages = 5110,

        riIDChapterProp = 5120,

        riIDWizIntegrityCheck = 5130,

        riIDCatImages = 5140,

        riIDOfflineImages = 5150,

        riIDSelCatalog = 5500,

        riIDBugReport = 6000,

        riIDUploadsLog = 6001,

        riIDBRExceptions = 6002,

        riIDStats = 6003,

        riIDReplication = 6004,

        riIDVSSMerging = 6005,

        riIDUpdateVersionInfo = 6006,

        riIDBRSetup = 6007,

        riIDProjMod = 6008,

        riIDProducts = 6009,

        riIDTheme = 7000,

        riIDPhoImages = 7001,

        riIDLanguages = 7002,

        riIDLocalizations = 7004,

        riIDPhoCatalogue = 7010,

        riIDPhoCatStruc = 7011,

        riIDPhoPriceSet = 7012,

        riIDPhoTariff = 7013,

        riIDPhoOrder = 7014,

        riIDPhoSubject = 7015,

        riIDPhoAdvance = 7016,

        riIDPhoVoucher = 7017,

        riIDPhoInvoice = 7018,

        riIDPhoCreditRepay = 7019,

        riIDDesigns = 7020,

        riIDDesignsStyle = 7021,

        riIDPublicate = 7025,

        riIDPublicateDesign = 7026,

        riIDPublications = 7030,

        riIDPhoSurchargeSet = 7045,

        riIDPhoOffice = 7050,

        riIDPhoZone = 7051,

        riIDTransport = 7052,

        riIDDomain = 7053,

        riIDPhoAccount = 7054,

        riIDPhoExpViewer = 7055,

        riIDProductCategory = 7056,

        riIDProductCategoryDescr = 7057,

        riIDIntegrityCheck = 7060,

        riIDManufactureQueue = 7070,

        riIDManufacture = 7080,

        riIDSetPrinted = 7083,

        riIDSetManufactured = 7085,

        riIDSetCompleted = 7086,

        riIDSetDispatched = 7087,

        riIDGetOtherPartBatch = 7088,

        riIDCreateExpPack = 7089,

        riIDPhoComplaint = 7090,

        riIDCreateCzechPostBatch = 7091,

        riIDComplaintType = 7092,

        riIDPhoExpedition = 7100,

        riIDCheckoutLog = 7110,

        riIDManufactureBatch = 7120,

        riIDManuBatchRebuild = 7124,

        riIDContentCategory = 7130,

        riIDMailTemplate = 7140,

        riIDOfflineClient = 7900,

        riIDPublicationPage = 7905,

        riIDPhoPageTemplate = 7910,
    }

    /// <summary>
    /// Values are not consecutive, and most are large. The base, Up, Down, Abs, AbsUp and AbsDown
    /// forms repeat for the 1, 1Cent and 10Cent groups, each with the same offsets from its base
    /// member: +256, +768, +4096, +4352 and +4864. For example, 16646145 + 256 = 16646401 for
    /// rocRound1CentUp. No member is 0, so default(enRoundConst) has no name.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enRoundConst
    {
        rocRound1 = 1,

        /// <summary>
        /// rocRound50Cent is the only member with no Up, Down or Abs forms, and it does not follow
        /// the offsets shared by the three groups.
        /// </summary>
        rocRound50Cent = 5,

        rocRound1Up = 257,

        rocRound1Down = 769,

        rocRound1Abs = 4097,

        rocRound1AbsUp = 4353,

        rocRound1AbsDown = 4865,

        rocRound1Cent = 16646145,

        rocRound1CentUp = 16646401,

        rocRound1CentDown = 16646913,

        rocRound1CentAbs = 16650241,

        rocRound1CentAbsUp = 16650497,

        rocRound1CentAbsDown = 16651009,

        rocRound10Cent = 16711681,

        rocRound10CentUp = 16711937,

        rocRound10CentDown = 16712449,

        rocRound10CentAbs = 16715777,

        rocRound10CentAbsUp = 16716033,

        rocRound10CentAbsDown = 16716545,
    }

    /// <summary>
    /// Members ascend from 0 with gaps, in runs 0–84, 101–103, 150, 200–210 and 230.
    /// oriEmployeeDocs is 0, so it is default(enSerieKind) and the value of any unassigned field of
    /// this type.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enSerieKind
    {
        oriEmployeeDocs = 0,

        oriSubjectDocs = 1,

        oriEmployee = 2,

        oriMailingDocs = 3,

        oriOrder = 5,

        oriInvoice = 7,

        oriLetters = 9,

        oriAdvanceInv = 18,

        oriCampaign = 25,

        oriAdvert = 27,

        oriRowAdvert = 28,

        oriInsetAdvert = 29,

        oriBarter = 30,

        oriBarterDocs = 31,

        oriSaleAction = 32,

        oriProject = 33,

        oriPriceSet = 34,

        oriUserAgr = 35,

        oriUserAgrDocs = 36,

        oriAmountAgr = 37,

        oriAmountAgrDocs = 38,

        oriAgentAgr = 41,

        oriAgentAgrDocs = 42,

        oriArticle = 43,

        oriArticleSource = 44,

        oriComplaint = 49,

        oriReminder = 50,

        oriComplaintDocs = 51,

        oriRAAdvice = 60,

        oriRAInvoice = 61,

        oriSubscriber = 66,

        oriSubscription = 67,

        oriCardSubscription = 68,

        oriBookOrder = 69,

        oriPostLetter = 70,

        oriPostParcel = 71,

        oriPostCheque = 72,

        oriCommonInvScrExport = 73,

        oriCommonEditionExport = 74,

        oriRepayment = 75,

        oriOrderRepayment = 76,

        oriCancelRepayment = 77,

        oriCreditRepayment = 78,

        oriMaturityRepayment = 79,

        oriUserRepayment = 80,

        oriAgentRepayment = 81,

        oriOnlineAdvert = 82,

        oriOnlinePack = 83,

        oriQuotation = 84,

        oriPicture = 101,

        oriPicOrder = 102,

        oriPicCollection = 103,

        oriKeys = 150,

        oriPhoPriceSet = 200,

        oriPhoOrder = 201,

        oriPhoAdvance = 202,

        oriPhoVoucher = 203,

        oriPhoInvoice = 204,

        oriPhoCreditRepayment = 205,

        oriPhoComplaint = 206,

        oriPhoExpedition = 207,

        oriPhoPPL = 208,

        oriPhoCP = 209,

        oriPhoComplaintDocs = 210,

        orimBaseNewsOrder = 230,
    }

    /// <summary>
    /// The single member is negative. The zero value, which default(enSystemFonts) returns, has no
    /// name here.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enSystemFonts
    {
        /// <summary>syfoBarCode: Bar Code text </summary>
        syfoBarCode = -1,
    }

    /// <summary>
    /// Members ascend with no duplicates. A dense run 0–52 is followed by sparse values from 2022
    /// up to 7006, and values such as 1, 8 and 14 are skipped. tidNoMaster is 0, so
    /// default(enTables) and any unset field of this type read as tidNoMaster.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTables
    {
        tidNoMaster = 0,

        tidOrder = 2,

        tidInvoice = 3,

        tidDBUser = 4,

        tidSubject = 5,

        tidContact = 6,

        tidSubjectHist = 7,

        tidSaleActions = 9,

        tidSaleActPhase = 10,

        tidCurrencyCode = 11,

        tidSubjectCategory = 12,

        tidOffice = 13,

        tidSubjectInfo = 15,

        tidSubjectEx = 16,

        tidAdvert = 19,

        tidPasswordProfiles = 21,

        tidTitle = 22,

        tidTitRubric = 23,

        tidTitRegion = 24,

        tidSubRegions = 25,

        tidCommodity = 26,

        tidAdvanceInvoice = 27,

        tidProduct = 28,

        tidCampaign = 29,

        tidBarter = 30,

        tidDivision = 31,

        tidLayout = 32,

        tidLayEditionPlan = 33,

        tidRowRubric = 34,

        tidTariffs = 35,

        tidExportDir = 36,

        tidLayPages = 37,

        tidTitGroupRubric = 38,

        tidSubscriber = 39,

        tidSubscriberHist = 40,

        tidSubscriptionLines = 41,

        tidLepCopies = 42,

        tidAccountExportLog = 43,

        tidScrPresent = 44,

        tidScrOrderSource = 45,

        tidAccountPeriod = 46,

        tidAmaCategory = 47,

        tidInvoiceOrder = 48,

        tidSubscriptionCopy = 49,

        tidOnlineSection = 50,

        tidSifAdvYears = 51,

        tidOnlineWeb = 52,

        tidInetUserAddress = 2022,

        tidInetUserDelivery = 2023,

        tidInetUserContact = 2024,

        tidTitles = 3000,

        tidPicThumbs = 3010,

        tidNews = 3020,

        tidNewsExtra = 3030,

        tidAttrValue = 5000,

        tidItems = 5100,

        tidBugVersionInfo = 6000,

        tidDomain = 7001,

        tidLanguage = 7002,

        tidProductCategory = 7003,

        tidLayoutCoef = 7004,

        tidCostsSummary = 7005,

        tidCountries = 7006,
    }

    /// <summary>
    /// Only two values exist. Success is 0 and is therefore what default(enTaskParentEvent)
    /// returns.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTaskParentEvent
    {
        tskpeSuccess = 0,

        tskpeFailure = 1,
    }

    /// <summary>
    /// Values run from 10 to 32767 with no duplicates and no member at 0, so
    /// default(enTaskPriority) is unnamed. Some members share their number with the enTaskType
    /// member of the same suffix, such as ReleaseInfo 6000, DeleteRelease 6010 and PhoboCleanup
    /// 7001. Others differ: GenFixedImageThumb is 5000 here but 5020 there, and
    /// MoveFailedToSolvePhobo is 7000 here but 7100 there. Casting between the two enums therefore
    /// does not reliably preserve the name.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTaskPriority
    {
        tskpriDefault = 10,

        tskpriDatabaseBackup = 50,

        tskpriOLAPWatchDogNotify = 500,

        tskpriPaddingConvert = 1050,

        tskpriReadAdvSources = 1060,

        tskpriValidateVAT = 1070,

        tskpriValidateDIC = 1071,

        tskpriValidateVATManual = 1072,

        tskpriValidateDICManual = 1073,

        tskpriImportDailyExRate = 1100,

        tskpriImportYearlyExRate = 1101,

        tskpriImportOV = 1102,

        tskpriAccountingExport = 1105,

        tskpriWoodwingExport = 1200,

        tskpriPDFMailing = 1250,

        tskpriFTPUpload = 1999,

        tskpriMailFulltextQueries = 3070,

        tskpriDeleteEmptyDirs = 3080,

        tskpriDeleteNews = 3090,

        tskpriDeleteFile = 3091,

        tskpriUpdateFullTextFull = 3092,

        tskpriGeneralTrash = 3100,

        tskpriArchiv = 3110,

        tskpriTransformHiRes = 3400,

        tskpriOwnFiles = 3490,

        tskpriNewsFiles = 3500,

        tskpriGenSmallerThumbs = 3900,

        tskpriEventNotification = 3950,

        tskpriGenFixedImageThumb = 5000,

        tskpriGenImageThumb = 5010,

        tskpriReleaseInfo = 6000,

        tskpriDeleteRelease = 6010,

        tskpriMoveFailedToSolvePhobo = 7000,

        tskpriPhoboCleanup = 7001,

        tskpriCheckPayMuzo = 7010,

        tskpriGenFixedImagePhobo = 7020,

        tskpriSendInfoEmail = 7030,

        /// <summary>
        /// 32767 is short.MaxValue, the largest value a signed 16-bit integer holds, so every
        /// member of this enum fits that type.
        /// </summary>
        tskpriMailNotification = 32767,
    }

    /// <summary>
    /// The five states are consecutive from 0 to 4. tskstWaiting is 0 and is therefore
    /// default(enTaskState).
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTaskState
    {
        tskstWaiting = 0,

        tskstFinished = 1,

        tskstError = 2,

        tskstDependent = 3,

        tskstCancel = 4,
    }

    /// <summary>
    /// Members ascend with no duplicate values. Several Min/Max pairs mark numeric bands rather
    /// than single kinds: ImageThumb 0–8999, FTPUpload 9100–9199 and PhoboSvc 17000–18999, plus an
    /// open-ended band from CustomMin at 30000. A value can fall inside a band without matching any
    /// named member.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTaskType
    {
        /// <summary>
        /// At 0 this is also default(enTaskType). With tsktyImageThumbMax at 8999, the test Min
        /// &lt;= v &lt;= Max covers every member from 0 through 7100. tsktyMail at 9999 lies
        /// outside that range.
        /// </summary>
        tsktyImageThumbMin = 0,

        tsktyImageConvert = 1,

        tsktyImageThumbnail = 2,

        tsktyDatabaseBackup = 50,

        tsktyGenThumb = 100,

        tsktyGenThumb_WM = 105,

        tsktyGenThumb_IPTC = 110,

        tsktyGenThumb_WM_IPTC = 115,

        tsktyGenAdvSourceThumb = 300,

        tsktyDelAdvSourceThumb = 301,

        tsktyImportDailyExRate = 500,

        tsktyImportYearlyExRate = 501,

        tsktyValidateVAT = 502,

        tsktyValidateDIC = 503,

        tsktyAccExportSubject = 504,

        tsktyAccExportInvoice = 505,

        tsktyAccExportAdvanceInv = 506,

        tsktyAccExportRALog = 507,

        tsktyAccExportReserves = 508,

        tsktyExportRAOnline = 509,

        tsktyExportRevenues = 510,

        tsktyExportSubjectAdVantage = 520,

        tsktyPaddingConvert = 600,

        tsktyGenArticleSourceThumb = 610,

        tsktyReadAdvSources = 650,

        tsktySendPDFInvoice = 670,

        tsktyTestSendPDFInvoiceResult = 671,

        tsktyImportOV = 700,

        tsktyGeneralTrash = 1000,

        tsktyUpdateFullText = 1001,

        tsktyDeleteNews = 1002,

        tsktyDeleteFile = 1003,

        tsktyUpdateFullTextFull = 1004,

        tsktyPhotos = 1005,

        tsktyArticles = 1007,

        tsktyGenerateSmallerThumbs = 1009,

        tsktyCTKJPG = 1010,

        tsktyCTKTXT = 1011,

        tsktyCTKAI = 1012,

        tsktyCTKMP3 = 1013,

        tsktyCTKXML = 1014,

        tsktyCTKXMLZIP = 1015,

        tsktyAFPXML = 1020,

        tsktyAFPTXT = 1021,

        tsktyAFPJPG = 1022,

        tsktyAPTXT = 1030,

        tsktyAPJPG = 1031,

        tsktyNEWTONXML = 1040,

        tsktyANOPRESSTXT = 1050,

        tsktySITAXML = 1060,

        tsktyTASRDAT = 1070,

        tsktyTASRJPG = 1071,

        tsktyTASRFIX = 1079,

        tsktyREUTERSXML = 1080,

        tsktyREUTERSJPG = 1081,

        tsktyEPAJPG = 1090,

        tsktyDPAIPTC = 1095,

        tsktyEventNotification = 1200,

        tsktyEuroskopINF = 1300,

        tsktyEuroskopLAY = 1301,

        tsktyEuroskopHiRes = 1302,

        tsktyEuroskopNCHiRes = 1303,

        tsktyLorvanorNaxos = 1304,

        tsktyLorvanorNaxosHiRes = 1305,

        tsktyLorvanorNaxosPreprocess = 1306,

        tsktyLorvanorNaxosXML = 1307,

        tsktyDirectoryHiRes = 1308,

        tsktyLorvanorJpg = 1320,

        tsktyArchivPDFFaktur = 1330,

        tsktyArchivPDFNovin = 1331,

        tsktyMoveFailedToSolvemBase = 1399,

        tsktyDeleteEmptyDirs = 1400,

        tsktyDumpThumbs = 1401,

        tsktyTransformHiRes = 1410,

        tsktyGenerateThumbs = 5000,

        tsktyGenImageThumb = 5003,

        tsktyGenImageThumbUpload = 5005,

        tsktyGenFixedImageThumb = 5020,

        tsktyMoveFailedToSolve = 5100,

        tsktyReleaseInfo = 6000,

        tsktyDeleteRelease = 6010,

        tsktyPhoboCleanup = 7001,

        tsktyCheckPayMuzo = 7010,

        tsktyGenFixedImagePhobo = 7020,

        tsktyMoveFailedToSolvePhobo = 7100,

        tsktyImageThumbMax = 8999,

        /// <summary>
        /// No named member lies strictly between 9100 and 9199. A cast such as (enTaskType)9150
        /// falls inside this band, yet ToString gives "9150".
        /// </summary>
        tsktyFTPUploadMin = 9100,

        tsktyFTPUploadMax = 9199,

        tsktyRuleEval = 9996,

        tsktyBugEval = 9997,

        tsktyWaitForFile = 9998,

        tsktyMail = 9999,

        /// <summary>
        /// The band 17000–18999 encloses the named members 17001–17004 and 17200–17203, leaving the
        /// rest of the band unnamed.
        /// </summary>
        tsktyPhoboSvcMin = 17000,

        tsktyPublicate = 17001,

        tsktyUploadData = 17002,

        tsktySendEmail = 17003,

        tsktyPublicateDesign = 17004,

        tsktyCreateIssue = 17200,

        tsktyCreateAdverts = 17201,

        tsktyImportAdverts = 17202,

        tsktyImportTitle = 17203,

        tsktyPhoboSvcMax = 18999,

        /// <summary>
        /// There is no matching Max member, so a test v &gt;= tsktyCustomMin also admits
        /// tsktyImageError at 32000.
        /// </summary>
        tsktyCustomMin = 30000,

        /// <summary>
        /// At 32000 this is the largest value in the enum.
        /// </summary>
        tsktyImageError = 32000,
    }

    /// <summary>
    /// The two values are 1 and 2, with no member at 0, so default(enTerminateType) is neither of
    /// them.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTerminateType
    {
        ttTerminate = 1,

        ttUnTerminate = 2,
    }

    /// <summary>
    /// Members run consecutively from 1 to 9 with no zero member, so default(enTextIDs) is unnamed.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTextIDs
    {
        txIDSalutationSubject = 1,

        txIDTitle = 2,

        txIDSalutationContact = 3,

        txIDTitleAfter = 4,

        txIDPosition = 5,

        txIDDepartment = 6,

        txIDLetterTypes = 7,

        txIDPhoneTypes = 8,

        txIDMeetingTypes = 9,
    }

    /// <summary>
    /// ttyUserText is 0 and therefore the default. ttyBarCode is the only other value.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enTextType
    {
        ttyUserText = 0,

        ttyBarCode = 1,
    }

    /// <summary>
    /// Values rise from 0 to 4 in the order Lowest, Low, Normal, High, Highest. Numeric comparison
    /// of members, for example tdpHigh &gt; tdpNormal being 3 &gt; 2, follows that order. tdpLowest
    /// is the default.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enToDoPriority
    {
        tdpLowest = 0,

        tdpLow = 1,

        tdpNormal = 2,

        tdpHigh = 3,

        tdpHighest = 4,
    }

    /// <summary>
    /// The ten states are consecutive from 0 to 9. tdsCreated is 0 and therefore
    /// default(enToDoState). The shown code defines the numbering only and does not define which
    /// state may follow which.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enToDoState
    {
        tdsCreated = 0,

        tdsIssued = 1,

        tdsStarted = 2,

        tdsFinished = 3,

        tdsVerified = 4,

        tdsRefused = 5,

        tdsRefuseAccepted = 6,

        tdsPostponed = 7,

        tdsTransfered = 8,

        tdsCanceled = 9,
    }

    /// <summary>
    /// No member is 0, so default(enToDoType) has no name. Values fall into separate runs: 1–2,
    /// 20–180 in uneven steps, 1000–1004 and 2000.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enToDoType
    {
        tdtdocFinish = 1,

        tdtdocApprove = 2,

        tdtinvCreate = 20,

        tdtmaiSend = 50,

        tdtmaiCheck = 51,

        tdtphoCreate = 61,

        tdtmetCreate = 71,

        tdtletCreate = 81,

        tdtwpoMade = 90,

        tdtordMade = 100,

        tdtediRelease = 110,

        tdtediResize = 111,

        tdtbarCheck = 120,

        tdtainCheck = 130,

        tdtordReadyCheck = 140,

        tdtordExpResCheck = 150,

        tdtadvExpResCheck = 160,

        tdtedsFinish = 170,

        tdtinvSyncAccounting = 180,

        tdtsubExport = 1000,

        tdtinvExport = 1001,

        tdtainExport = 1002,

        tdtrlhExport = 1003,

        tdtadvExportReserves = 1004,

        tdtcolConfirm = 2000,
    }

    /// <summary>
    /// The three kinds are consecutive from 0 to 2, and vatkiZero is the default value.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enVATKind
    {
        vatkiZero = 0,

        vatkiLow = 1,

        vatkiHi = 2,
    }

    /// <summary>
    /// varmoCoefficient is 0, so a field of this type left unset reads as varmoCoefficient rather
    /// than varmoFormulaSK.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enVATReverseMode
    {
        varmoCoefficient = 0,

        varmoFormulaSK = 1,
    }

    /// <summary>
    /// The three zone types are consecutive from 0 to 2, and zztBackground is the default. The
    /// shown code defines only the numbering, not how callers order or use the zones.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enZZoneType
    {
        zztBackground = 0,

        zztBody = 1,

        zztOverlay = 2,
    }
}
