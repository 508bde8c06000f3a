/*
 * Defines shared enumerations that code elsewhere compares and stores by number, grouped into
 * regions for general commons, running information, the action log, design frames and reporting.
 * Every enum carries the same ModuleType attribute with the argument "ModuleCommons". There are no
 * methods and no shared state. Most members have explicit numbers, so the number, not the name or
 * the position, identifies a member. Some enums hold only negative reserved ids. Some are bit
 * masks or values shifted by 65536, and several are built from arithmetic expressions that the
 * compiler folds into constants.
 */
using Zendavio.Common.Data;

namespace Zendavio.SQL.Module
{
    #region Commons

    /// <summary>
    /// Each value is stored, so existing numbers must stay fixed. Add new states with new numbers
    /// rather than renumbering.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enDBUserState
    {
        /// <summary>
        /// usrstCreated is 0, so default(enDBUserState), or any field never assigned, reads as
        /// Created rather than Hired or Fired.
        /// </summary>
        usrstCreated   =   0,
        usrstHired     =   1,
        usrstFired     =   2
    }

    /// <summary>
    /// Uživatelé databáze
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enDBUserID
    {
        /// <summary>
        /// All six members are negative, from -6 up to -1, and none is 0. So default(enDBUserID) is
        /// an unnamed value, and Enum.IsDefined returns false for it. The numbers do not follow
        /// declaration order: this first member is the lowest, -6, and usridSA is -1.
        /// </summary>
        usridZendavioWeb    =  -6,
        usridImageSrv   =  -5,
        usridDBOwner    =  -4,
        usridDefaultFA  =  -3,
        usridSystem     =  -2,
        usridSA         =  -1
    }

    /// <summary>
    /// The four formats do not map onto separate bits. 1 and 2 are compressed, 0 and 3 are not, and
    /// 2 and 3 are XML. Testing bit 0 for compression would read 2 as uncompressed and 3 as
    /// compressed, so compare against the named members instead.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enExceptionFormat
    {
        excfmtUncompr     = 0, //Nekomprimovaný formát
        excfmtCompr       = 1, //Komprimovaný formát
        excfmtComprXML    = 2, //Komprimovaný XML formát
        excfmtUncomprXML  = 3  //Nekomprimovaný XML formát
    }

    /// <summary>
    /// Only -1 is named. C# allows any int to be cast to an enum type, so other values of this type
    /// are legal at run time but have no name, and ToString renders them as plain digits.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enCountryID
    {
        cntidDefault = -1
    }

    /// <summary>
    /// Same convention as enCountryID: -1 marks the default.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enCurrencyID
    {
        crcidDefault = -1
    }

    /// <summary>
    /// Same convention as enCountryID: -1 marks the default.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enFirmID
    {
        frmidDefault = -1
    }

    /// <summary>
    /// Same convention as enCountryID: -1 marks the default.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enReferencePeriodID
    {
        rpeidDefault = -1
    }

    /// <summary>
    /// Same convention as enCountryID: -1 marks the default.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enOfficeID
    {
        ofiidDefault = -1
    }

    /// <summary>
    /// The named filters use every number from -6 to -1, and 0 has no name. A new reserved filter
    /// needs a number outside that run, such as -7, or it would clash with an existing one.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enFilterID
    {
        fidDocumentFilter   = -6,
        fidBugExceptionFilter = -5,
        fidRuleFilter       = -4,
        fidTemporaryFilter  = -3,
        fidSystemFilterChild = -2,
        fidSystemFilter     = -1
    }

    /// <summary>
    /// fipPrivate is 0, so an unassigned value reads as private. fipHard is 2, one above fipPublic,
    /// so a comparison such as value &gt;= fipPublic matches both public and hard.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enFilterPublic
    {
        fipPrivate = 0,
        fipPublic  = 1,
        fipHard    = 2
    }

    /// <summary>
    /// dividAll is -2 and dividOther is -1. 0 has no name, so default(enDivisionID) matches
    /// neither.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enDivisionID
    {
        dividAll            = -2,
        dividOther          = -1
    }

    /// <summary>
    /// lngidSystem is the only named language. Any other language number cast to this type is valid
    /// but unnamed.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enLanguageID
    {
        lngidSystem         = -1
    }

    /// <summary>
    /// odcmFlat is 0, so default(enOfficeDocMode) is the flat mode, not odcmOwnerID.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enOfficeDocMode
    {
        odcmFlat            = 0,
        odcmOwnerID         = 1
    }

    /// <summary>
    /// dftNumber is 0, so an unassigned format type reads as number, not date.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enDispFormatType
    {
        dftNumber           = 0,
        dftDate             = 1
    }

    /// <summary>
    /// Numbering starts at 1, so 0, the default of any enum field, matches neither ctDisable nor
    /// ctEnable. A value that was never set can be told apart from both members.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enCancelType
    {
        ctDisable       = 1,
        ctEnable        = 2
    }

    /// <summary>
    /// The three members run 1 to 3 and 0 has no name, so an unset value matches none of them.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enReadyEditType
    {
        retReady    = 1,
        retEdit     = 2,
        retEnable   = 3
    }

    /// <summary>
    /// Like enCancelType, this starts at 1, so 0 is an unnamed default, distinct from both
    /// reservation kinds.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enReservationType
    {
        rstReservation      = 1,
        rstEditReservation  = 2
    }

    /// <summary>
    /// adviVisible is 0 and is the default. The other three members follow at 1, 2 and 3.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enAdvVisible
    {
        adviVisible         = 0,
        adviScripting       = 1,
        adviClient          = 2,
        adviClientPreview   = 3
    }

    /// <summary>
    /// gacCanRead (1) and gacCanInsert (2) are distinct powers of two, so 1 | 2 = 3 holds both bits
    /// without equalling either name. 0 has no name.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enGeneratorAccessRights
    {
        gacCanRead      = 1,
        gacCanInsert    = 2
    }

    /// <summary>
    /// Each value is N * 65536, which is N shifted left by 16 bits, so the low 16 bits are always
    /// zero and N sits in the upper bits. The largest, 34 * 65536 = 2228224, fits in int. These are
    /// not single bits: 3 * 65536 equals (1 * 65536) | (2 * 65536), so combining roles with | gives
    /// a different role. value &gt;&gt; 16 recovers N, for example 2228224 &gt;&gt; 16 = 34.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enJoinDBUser
    {
        /// <summary>
        /// Role 0 is 0 * 65536 = 0, so this member is the same as having no role bits set.
        /// </summary>
        jousrdocResponsible      = 0,
        jousrdocCreatedBy        = 1 * 65536,
        jousrdocSalesman         = 2 * 65536,
        jousrdocCheckby          = 3 * 65536,
        jousrsifSalesman         = 4 * 65536,
        jousrposUser             = 5 * 65536,
        jousrodcAuthor           = 6 * 65536,
        jousrmaiSent             = 7 * 65536,
        jousrsacManager          = 8 * 65536,
        jousrsacSupervisor       = 9 * 65536,
        jousrtodNextUser         = 10 * 65536,
        jousrtodIssuedBy         = 11 * 65536,
        jousrrwaProofBy          = 12 * 65536,
        jousrprlPrintedBy        = 13 * 65536,
        jousrartEditor           = 14 * 65536,
        jousrinvResponsible      = 15 * 65536,
        jousrordSalesman         = 16 * 65536,
        jousraelExportedBy       = 17 * 65536,
        jousrsifSalesmanSubject  = 18 * 65536,
        jousrsifSalesmanSponsor  = 19 * 65536,
        jousrsifSalesmanAgency   = 20 * 65536,
        jousrsifSalesmanClient   = 21 * 65536,
        jousrsifSalesmanCrAgency = 22 * 65536,
        jousrdocChanged          = 23 * 65536,
        jousrporCompleted        = 24 * 65536,
        jousriusINetUser         = 25 * 65536,
        jousrssrResponsible      = 26 * 65536,
        jousrssrResponsibleAbo2  = 27 * 65536,
        /// <summary>
        /// jousrsifSalesman1 to jousrsifSalesman5 take N = 28 to 32, while jousrsifSalesman is 4
        /// and the other sif roles are 18 to 22, so roles sharing a prefix are not one run of N.
        /// </summary>
        jousrsifSalesman1        = 28 * 65536,
        jousrsifSalesman2        = 29 * 65536,
        jousrsifSalesman3        = 30 * 65536,
        jousrsifSalesman4        = 31 * 65536,
        jousrsifSalesman5        = 32 * 65536,
        jousradvSalesman         = 33 * 65536,
        jousrquoApprovedBy       = 34 * 65536
    }

    /// <summary>
    /// exrvaManual is 0, so an unassigned validity reads as manual rather than as a valid import.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enExchangeRateValid
    {
        exrvaManual      = 0,
        exrvaValidImport = 1
    }

    /// <summary>
    /// taJustify (3) comes after the three base alignments 0 to 2. For taJustifyLeft to
    /// taJustifyRight, subtracting 4 gives the base member with the same suffix, for example 6 - 4
    /// = 2, taRight.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enEdTextBoxAlign
    {
        taLeft     = 0,
        taCenter   = 1,
        taRight    = 2,
        taJustify  = 3,
        taJustifyLeft   = 4,
        taJustifyCenter = 5,
        taJustifyRight  = 6
    }

    /// <summary>
    /// The three positions take 0 to 2, with vaTop as the default. vaStretch comes last at 3.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enEdTextBoxVerticalAlign
    {
        vaTop      = 0,
        vaCenter   = 1,
        vaBottom   = 2,
        vaStretch  = 3
    }

    /// <summary>
    /// The two bind types are 1 and 2, so 0, the default, matches neither.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enLogoBindTypes
    {
        lbtTitle       = 1,
        lbtText        = 2
    }

    /// <summary>
    /// hofissDate is 0 and is the default. The two mixed orders are 1 and 2, and the plain
    /// subdirectory is 3.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enHotFoldersIncludeSourceSubDir
    {
        hofissDate          = 0, //Datumova slozka
        hofissDateSubDir    = 1, //Datumova slozka -> zdrojovy podadresar
        hofissSubDirDate    = 2, //Zdrojovy podadresar -> Datumova slozka
        hofissSubDir        = 3  //Zdrojovy podadresar
    }

    /// <summary>
    /// exddDefault is -1 and the other members count down from it to -6. 0 has no name.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enExportDirDefaults
    {
        exddExportRAOnline       = -6,    //Export pocitaje pro RA online
        exddExportSubjectAdVantage = -5, //Export pocitaje pro SubjectAdVantage
        exddPDFReports           = -4,   //Tisk sestav
        exddExportSubject        = -3,   //Export pocitaje
        exddImport               = -2,   //Import
        exddDefault              = -1    //Export do adresare databaze
    }

    /// <summary>
    /// Numbers 7, 8, 12, 13, 27, 31 to 59 and 61 to 69 have no member here. Where a template and a
    /// storage member share a name, storage is always the template plus one: 1/2, 9/10, 14/15,
    /// 25/26, 73/74. The template is odd in some pairs and even in others, so parity cannot tell
    /// them apart.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enPathsTable
    {
        phIDFileServer             =  0,
        phIDMailingTemplate        =  1,
        phIDMailingStorage         =  2,
        phIDEmpDocsTemplate        =  3,
        phIDEmpDocsStorage         =  4,
        phIDSubjectDocsTemplate    =  5,
        phIDSubjectDocsStorage     =  6,
        phIDLettersDocsTemplate    =  9,
        phIDLettersDocsStorage     = 10,
        phIDReportBuilderTemplates = 11,
        phIDDefaultsDocsTemplate   = 14,
        phIDDefaultsDocsStorage    = 15,
        phIDBarterDocsTemplate     = 16,
        phIDBarterDocsStorage      = 17,
        phIDUserAgrDocsTemplate    = 18,
        phIDUserAgrDocsStorage     = 19,
        phIDAmountAgrDocsTemplate  = 20,
        phIDAmountAgrDocsStorage   = 21,
        phIDAgentAgrDocsTemplate   = 22,
        phIDAgentAgrDocsStorage    = 23,
        /// <summary>
        /// phIDArticleDocsTemplate (24) has no storage partner, and 25 is the complaint template,
        /// so template plus one does not give a storage member here.
        /// </summary>
        phIDArticleDocsTemplate    = 24,
        phIDComplaintDocsTemplate  = 25,
        phIDComplaintDocsStorage   = 26,
        phIDRubricHeadersTemplates = 28,
        phIDPageTemplates          = 29,
        phIDPageHeaderTemplates    = 30,
        /// <summary>
        /// phIDHotFolderRoot is 60 and phIDHotFolder is 70. From 70 the numbers run up to 74
        /// without a gap.
        /// </summary>
        phIDHotFolderRoot          = 60,
        phIDHotFolder              = 70,
        phIDDataRoot               = 71,
        phIDOutputRoot             = 72,
        phIDPhoComplaintDocsTemplate = 73,
        phIDPhoComplaintDocsStorage  = 74
    }

    /// <summary>
    /// Every value is a constant expression the compiler folds into an int, and the members rise
    /// strictly from 60 to 79200, each with its own value. The early members use N * 60, for
    /// example 15 * 60 = 900. The later ones use (H * 60 + M) * 60, for example (3 * 60 + 30) * 60
    /// = 12600. Several results, such as 3600, 5400, 10800, 12600 and 18000, are also values of
    /// enZendavioBackup, so a bare int does not show which type it came from.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enDailyJobs
    {
        jobsAdvanceInvoiceToDo      =    1 *  60,
        /// <summary>
        /// 1 * 70 = 70 and 1 * 80 = 80 do not follow the N * 60 pattern of the neighbouring
        /// members. They keep these jobs distinct from the 60-second jobsAdvanceInvoiceToDo.
        /// </summary>
        jobsBarterToDo              =    1 *  70,
        jobsOrderToDo               =    1 *  80,
        jobsCheckExchangeRate       =    2 *  60,
        jobsCheckVATValidation      =    4 *  60,
        jobsRecalcAdvYears          =    5 *  60,
        jobsUpdateUserAgreement     =   10 *  60,
        /// <summary>
        /// 10 * 63 = 630, which sits apart from jobsUpdateUserAgreement at 10 * 60 = 600.
        /// </summary>
        jobsUpdateAgentAgreement    =   10 *  63,
        jobsUpdateMaturityRepayment =   11 *  60,
        jobsCheckFutureExported     =   14 *  60,
        jobsUpdateSubjectTurnover   =   15 *  60,
        jobsUpdateAmountAgreement   =   18 *  60,
        jobsCheckDBMaster           =   20 *  60,
        jobsCheckDBmsdb             =   25 *  60,
        jobsCheckDB                 =   30 *  60,
        jobsRunTests                =   35 *  60,
        jobsOLAPWatchDog            =   55 *  60,
        jobsVATWatchDog             =   56 *  60,
        jobsAccountingExport        =   60 *  60,
        /// <summary>
        /// The + 1 and + 2 keep the three jobs at 3600 distinct: 3600, 3601 and 3602. Without them
        /// the three members would share one value and could not be told apart by value.
        /// </summary>
        jobsPictureFillRandOrder    =   60 *  60 + 1,
        jobsDBBackupFull            =   60 *  60 + 2,
        /// <summary>
        /// After the 3600 group the order stays ascending: 65 * 60 = 3900, then 4800, 5100 and
        /// 5400.
        /// </summary>
        jobsRemoveQueueFinished     =   65 *  60,
        jobsCheckIdentity           =   80 *  60,
        jobsGatherSchemaStats       =   85 *  60,
        jobsResetIdentity           =   90 *  60,
        /// <summary>
        /// (2 * 60 + 50) * 60 = 10200, which is 02:50 on the seconds-from-midnight scale.
        /// </summary>
        jobsLorvanorShutdown         = (   2* 60 + 50) * 60,
        /// <summary>
        /// (3 * 60) * 60 = 10800. The next members add 1, 2, 5, 30 and 50 inside the parentheses,
        /// so each step of one there moves the value by 60, not 1: 10860, 10920, 11100, 12600 and
        /// 13200. A + 1 outside the parentheses, as at 3601 or 16801, moves it by exactly 1.
        /// </summary>
        jobsImportOV                = (   3 * 60) * 60,
        jobsDeleteRelease           = (   3 * 60 + 1) * 60,
        jobsDeleteWebQueryKeys      = (   3 * 60 + 2) * 60,
        jobsPlanNewsDelete          = (   3 * 60 + 5) * 60,
        jobsExpireNews              = (   3 * 60 + 30) * 60,
        jobsPublicatePrivateNews    = (   3 * 60 + 40) * 60,
        jobsClearTargetRoot         = (   3 * 60 + 50) * 60,
        jobsSynchronizeFulltext     = (   4 * 60) * 60,
        jobsOptimizeFulltext        = (   4 * 60 + 30) * 60,
        /// <summary>
        /// (4 * 60 + 40) * 60 + 1 = 16801. The + 1 follows the same convention of offsetting a
        /// job's value by one.
        /// </summary>
        jobsPhoboCleanup            = (   4 * 60 + 40) * 60 + 1,
        /// <summary>
        /// (5 * 60) * 60 = 18000. The members that follow are 22200, 23400 and 27000, and
        /// jobsImportDaily at 79200 is the largest.
        /// </summary>
        jobsEventNotification       = (   5 * 60) * 60,
        jobsLorvanorStartup          = (   6 * 60 + 10) * 60,
        jobsRAOnlineExport          = (   6 * 60 + 30) * 60,
        jobsRevenuesExport          = (   7 * 60 + 30) * 60,
        jobsImportDaily             = (22 * 60) * 60 // 22:00
    }

    [ModuleType("ModuleCommons")]
    public enum enZendavioBackup
    {
        /// <summary>
        /// Values are written as literals rather than as the products used in enDailyJobs. Full and
        /// daily pairs differ by one, as in 3600/3601, 5400/5401, 13500/13501 and 18000/18001.
        /// </summary>
        ebkpPortalBackupFull             =  3600,
        ebkpPortalBackupDaily            =  3601,
        ebkpWXPServerBackupKerioFull     =  3602,
        ebkpWXPServerBackupKerioDaily    =  3603,
        ebkpBuilderBackupVSS             =  3604,
        /// <summary>
        /// 4500 stands alone, 5400 to 5402 and 7200 to 7201 form groups, and the four build members
        /// step by 600: 10800, 11400, 12000, 12600.
        /// </summary>
        ebkpBuilderBackupDaisy           =  4500,
        ebkpWXPServerBackupFull1         =  5400,
        ebkpWXPServerBackupDaily1        =  5401,
        ebkpBuilderBackupSuSE9           =  5402,
        ebkpWXPServerDefrag              =  7200,
        ebkpBuilderDefrag                =  7201,
        ebkpBuilderBuildLocalizace       = 10800,
        ebkpBuilderBuildIntegraceTest    = 11400,
        ebkpBuilderBuildIntegraceSkoleni = 12000,
        ebkpBuilderBuildIntegraceOstra   = 12600,
        ebkpBuilderBackupFull            = 13500,
        ebkpBuilderBackupDaily           = 13501,
        ebkpWXPServerBackupFull2         = 18000,
        ebkpWXPServerBackupDaily2        = 18001
    }

    [ModuleType("ModuleCommons")]
    public enum enFontPack
    {
        /// <summary>
        /// fonpUnknown (0) and fonpNone (1) are different values, and default(enFontPack) is
        /// Unknown, not None. The other packs are grouped by tens digit: 10 to 12, 20, 30 to 32, 40
        /// and 50. For example 31 / 10 = 3 puts 31 in the same group as 30 and 32.
        /// </summary>
        fonpUnknown              =   0 ,
        fonpNone                 =   1 ,
        fonpWindowsXP            =   10,
        fonpWindowsVista         =   11,
        fonpWindows7             =   12,
        fonpInDesignCS4          =   20,
        fonpOffice2003           =   30,
        fonpOffice2007           =   31,
        fonpOffice2010           =   32,
        fonpWebDownload          =   40,
        fonpPhoboDistribution    =   50
    }

    [ModuleType("ModuleCommons")]
    public enum enInDesignFontStatus
    {
        /// <summary>
        /// idfsOK is 0, so a zero-initialised status reads as OK.
        /// </summary>
        idfsOK       = 0,
        idfsDisabled = 1,
        idfsUnpaired = 2
    }

    [ModuleType("ModuleCommons")]
    public enum enInDesignSystemColor
    {
        /// <summary>
        /// The three system colours are -3 to -1, and 0 has no name.
        /// </summary>
        idscPaper       = -3,   //INDESIGN Papír
        idscBlack       = -2,   //INDESIGN Černá
        idscNone        = -1    //INDESIGN bez celoplošného použití
    }

    [ModuleType("ModuleCommons")]
    public enum enColorsModel
    {
        /// <summary>
        /// The members run 0 to 3 with the mixed-ink model at 3, as in enColorsSpace. They are
        /// separate types: 0 is spot here but RGB there, so casting between them by number changes
        /// the meaning.
        /// </summary>
        comSpot          = 0,
        comProcess       = 1,
        comRegistration  = 2,
        comMixedInkModel = 3
    }

    [ModuleType("ModuleCommons")]
    public enum enColorsSpace
    {
        /// <summary>
        /// cosRGB is 0 and is the default. Each space has its own number up to cosMixedInk at 3.
        /// </summary>
        cosRGB      = 0,
        cosCMYK     = 1,
        cosLAB      = 2,
        cosMixedInk = 3
    }

    /// <summary>
    /// Bitove priznaky pro vyhodnoceni sily hesla
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enInvalidPasswordInfo
    {
        /// <summary>
        /// Each failure is its own power of two, so several can be held in one value with |. For
        /// example, too short and no digits give 1 | 16 = 17, and (value &amp; ipiForceNumChars) !=
        /// 0 tests one bit. ipiOK is 0, meaning no bit set. The enum has no Flags attribute, so
        /// ToString of 17 returns "17" rather than member names.
        /// </summary>
        ipiOK                  = 0, //Pokud je to OK
        ipiTooShort            = 1, //Heslo je prilis kratke
        ipiNoNames             = 2, //Heslo obsahuje jmena uzivatelu
        ipiDictionary          = 4, //Heslo je ve slovniku
        ipiNoSameChars         = 8, //Heslo obsahuje shodne znaky
        ipiForceNumChars       = 16, //Heslo neobsahuje nutne cisla
        ipiForcePunctuation    = 32, //Heslo neobsahuje nutne interpuntacni znamenka
        ipiForceDifference     = 64  //Heslo nema opakujici se znaky
    }

    [ModuleType("ModuleCommons")]
    public enum enPicFileType
    {
        /// <summary>
        /// Some numbers have two names: 9 is both piftPNG and PNG, and 11 is both Original and
        /// Unknown. Enum.GetName and ToString do not guarantee which of two names they return, and
        /// a switch cannot list two aliases as separate case labels because they are the same
        /// constant.
        /// </summary>
        piftJPEG   = 0,
        piftTIFF   = 1,
        piftEPS    = 2,
        piftBMP    = 3,
        piftGIF    = 4,
        piftPCD    = 5,
        piftAI     = 6,
        piftPDF    = 7,
        piftPSD    = 8,
        piftPNG    = 9,
        PNG        = 9,
        piftFontIcon = 10,
        /// <summary>
        /// (enPicFileType)11 == Original and == Unknown are both true, so code cannot tell these
        /// two names apart by value.
        /// </summary>
        Original   = 11,
        Unknown    = 11,
        /// <summary>
        /// piftEmpty is 255, leaving 12 to 254 unnamed.
        /// </summary>
        piftEmpty  = 255
    }

    [ModuleType("ModuleCommons")]
    public enum enPicColorSpace
    {
        /// <summary>
        /// picospCMYK is 0 and is the default. The spaces run 0 to 14 with one name each, except 6.
        /// </summary>
        picospCMYK        =  0,
        picospGray        =  1,
        picospHSL         =  2,
        picospHWB         =  3,
        picospLAB         =  4,
        picospOHTA        =  5,
        picospRGB         =  6,
        /// <summary>
        /// RGB repeats 6, the value of picospRGB, so both names compare equal.
        /// </summary>
        RGB               =  6,
        picospsRGB        =  7,
        picospTransparent =  8,
        picospXYZ         =  9,
        picospYCbCr       = 10,
        picospYCC         = 11,
        picospYIZ         = 12,
        picospYPbPr       = 13,
        picospYUV         = 14,
        /// <summary>
        /// Undefined is 15, directly after the last named space, while picospEmpty is 255, leaving
        /// 16 to 254 unnamed.
        /// </summary>
        Undefined         = 15,
        picospEmpty = 255
    }

    #endregion

    #region Informace pro provoz

    /// <summary>
    /// The single member makes the number available as a compile-time constant:
    /// (int)enConstVer.constVersion yields 4205. The ": int" base type is the default for C# enums
    /// anyway.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enConstVer : int
    {
        constVersion = 4205
    }

    #endregion

    #region Actions log

    /// <summary>
    /// Members are grouped by the letters after "ala", and many groups use consecutive numbers for
    /// Ready, Edited, Disabled and Enabled, for example alapro 50 to 53 and alasac 1120 to 1123.
    /// Every member has its own value. Numbers such as 9, 1205 and 6005 have no name.
    /// </summary>
    [ModuleType("ModuleCommons")]
    public enum enActionLogAction: int
    {
        aladocCreated               = 0,
        aladocInserted              = 1,
        aladocUpdated               = 2,
        aladocDeleted               = 3,
        aladocApprove               = 4,
        aladocApproved              = 5,
        aladocNotApproved           = 6,
        aladocGiven                 = 7,
        aladocTaken                 = 8,
        alaolapSuccess              = 10,
        alainvEditTaxFilling        = 15,
        alainvEditIssue             = 16,
        /// <summary>
        /// alaralExported is 17, while alaralImportedPaid is 1250. Members with the same prefix are
        /// not always next to each other, so always search the whole list before picking a number.
        /// </summary>
        alaralExported              = 17,
        alainvExported2             = 20,
        alainvReady                 = 21,
        alainvExported              = 22,
        alainvImportedPaid          = 23,
        alainvCancel                = 24,
        alainvRevised               = 25,
        alainvWizardCreated         = 26,
        alainvWizardReady           = 27,
        alainvEdited                = 28,
        alainvAdvanceChange         = 29,
        alatodIssued                = 30,
        alatodVerified              = 31,
        alainvGeneratePaid          = 35,
        alainvCancelExported        = 36,
        alainvPrintCausePDFExport   = 37,
        alainvPDFExported           = 38,
        alainvPDFExportOmitted      = 39,
        alamaoReady                 = 40,
        alaproReady                 = 50,
        alaproEdited                = 51,
        alaproDisabled              = 52,
        alaproEnabled               = 53,
        alasubReady                 = 61,
        alasubEdited                = 62,
        alasubDisabled              = 63,
        alasubPlatformChanged       = 64,
        alasubEnabled               = 65,
        alasubAdvPayChange          = 66,
        alasifCredit1Change         = 67,
        alasifCredit2Change         = 68,
        alasifCredit3Change         = 69,
        alamaiReady                 = 70,
        alamaiSent                  = 71,
        alamaiCancel                = 72,
        alaphoReady                 = 80,
        alaphoEdited                = 81,
        alaphoDisabled              = 82,
        alaphoEnabled               = 83,
        alametReady                 = 90,
        alametEdited                = 91,
        alametDisabled              = 92,
        alametEnabled               = 93,
        alaletReady                 = 100,
        alaletEdited                = 101,
        alaletDisabled              = 102,
        alaletEnabled               = 103,
        aladelReady                 = 110,
        aladelCancel                = 111,
        aladelRevised               = 112,
        alawpoReady                 = 120,
        alawpoMade                  = 121,
        alawpoCancel                = 122,
        alaordReady                 = 130,
        alaordCancel                = 131,
        alaordInvEnabled            = 132,
        alaordCalcEnabled           = 133,
        alaordEdit                  = 134,
        alaordEnable                = 135,
        alaordReservation           = 136,
        alaordCredit1Overdraw       = 137,
        alaordCredit2Overdraw       = 138,
        alaordCredit3Overdraw       = 139,
        alacalReady                 = 140,
        alacalTerminated            = 141,
        alacamReady                 = 150,
        alacamCancel                = 151,
        alacamEdited                = 152,
        alacamEnabled               = 153,
        aladnoReady                 = 160,
        aladnoCancel                = 161,
        alapagSend                  = 170,
        alapagAccepted              = 171,
        alapagRevised               = 172,
        alapagRefused               = 173,
        alapagCanceled              = 174,
        alapagEdited                = 175,
        alaToDoIssued               = 180,
        alaToDoFinished             = 181,
        alaToDoUnFinished           = 182,
        alaToDoCanceled             = 183,
        alaainExported              = 230,
        alaainImportedPaid          = 231,
        alaainReady                 = 232,
        alaainEdited                = 233,
        alaainDisabled              = 234,
        alaainEnabled               = 235,
        /// <summary>
        /// alausrLoggedIn is 500, while other alausr members sit at 1224 to 1229 and 3000 to 3002,
        /// so this prefix has three separate ranges.
        /// </summary>
        alausrLoggedIn              = 500,
        alatitReady                 = 1000,
        alatitEdited                = 1001,
        alatitDisabled              = 1002,
        alatitEnabled               = 1003,
        alalayReady                 = 1020,
        alalayEdited                = 1021,
        alalayDisabled              = 1022,
        alarwaReady                 = 1030,
        alarwaEdited                = 1031,
        alarwaExported              = 1032,
        alarwaDisabled              = 1033,
        alarwaEnabled               = 1034,
        alarwaChecked               = 1035,
        alarwaChecking              = 1036,
        alarwaUnExported            = 1037,
        alarwaExportedAcc           = 1038,
        alarwaEditedReady           = 1039,
        alaediReleased              = 1040,
        alaediLocked                = 1041,
        alaediUnLocked              = 1042,
        alaediRALocked              = 1043,
        alaediRAUnLocked            = 1044,
        alaediReady                 = 1045,
        alaediEdited                = 1046,
        alaediUnReleased            = 1047,
        alaadvPlaced                = 1050,
        alaadvPosChanged            = 1051,
        alaadvReady                 = 1052,
        alaadvCancel                = 1053,
        alaadvUnCancel              = 1054,
        alaadvUpdated               = 1055,
        alaadvMutated               = 1056,
        alaadvDeMutated             = 1057,
        alaadvChecked               = 1058,
        alaadvUnChecked             = 1059,
        alaadvExportedReserve       = 1060,
        alaadvReserve               = 1061,
        alaadvCancelReservation     = 1062,
        alaadvUnCancelReservation   = 1063,
        /// <summary>
        /// alarwaExportedOnline is 1080, away from the other alarwa members at 1030 to 1039.
        /// </summary>
        alarwaExportedOnline        = 1080,
        alabarReady                 = 1100,
        alabarEdited                = 1101,
        alabarTerminated            = 1102,
        alabarUnTerminated          = 1103,
        alabarExported              = 1104,
        alaorpReady                 = 1105,
        alaorpEdited                = 1106,
        alaorpDisable               = 1107,
        alaorpCancel                = 1108,
        alacrpReady                 = 1110,
        alacrpEdited                = 1111,
        alacrpDisable               = 1112,
        alacrpCancel                = 1113,
        alarepReady                 = 1114,
        alarepEdited                = 1115,
        alarepDisabled              = 1116,
        /// <summary>
        /// alacrpRDChanged is 1117, which sits inside the alarep range 1114 to 1119. Check each
        /// number across the whole list, not only against the members with the same prefix.
        /// </summary>
        alacrpRDChanged             = 1117,
        alarepExported              = 1118,
        alarepWaitingForCancelExported = 1119,
        alasacReady                 = 1120,
        alasacEdited                = 1121,
        alasacDisabled              = 1122,
        alasacEnabled               = 1123,
        alaprjReady                 = 1130,
        alaprjEdited                = 1131,
        alaprjDisabled              = 1132,
        alaprjEnabled               = 1133,
        alaprsReady                 = 1140,
        alaprsEdited                = 1141,
        alaprsDisabled              = 1142,
        alaprsEnabled               = 1143,
        alausaReady                 = 1150,
        alausaEdited                = 1151,
        alausaDisabled              = 1152,
        alausaEnabled               = 1153,
        alaasaReady                 = 1155,
        alaasaEdited                = 1156,
        alaasaDisabled              = 1157,
        alaasaEnabled               = 1158,
        alaamaReady                 = 1160,
        alaamaEdited                = 1161,
        alaamaDisabled              = 1162,
        alaamaEnabled               = 1163,
        alaurpReady                 = 1170,
        alaurpEdited                = 1171,
        alaurpPaid                  = 1172,
        alaurpDisabled              = 1173,
        alaarpReady                 = 1180,
        alaarpEdited                = 1181,
        alaarpPaid                  = 1182,
        alaarpDisabled              = 1183,
        alaartRedactorAvail         = 1200,
        alaartRedactorReady         = 1201,
        alaartProofAvail            = 1202,
        alaartProofReady            = 1203,
        alaartAllReady              = 1204,
        /// <summary>
        /// alaartDisabled is 1206 and 1205 has no name, so the alaart members are not one unbroken
        /// run.
        /// </summary>
        alaartDisabled              = 1206,
        alaartEnabled               = 1207,
        alacaiReady                 = 1210,
        alacaiEdited                = 1211,
        alacaiDisabled              = 1212,
        alacaiEnabled               = 1213,
        alacaiSolved_w_Accept       = 1214,
        alacaiSolved_w_Reject       = 1215,
        alaremReady                 = 1220,
        alaremEdited                = 1221,
        alaremDisabled              = 1222,
        alaremEnabled               = 1223,
        alausrHired                 = 1224,
        alausrFired                 = 1225,
        alausrGrantAccess           = 1226,
        alausrRevokeAccess          = 1227,
        alausrGrantWebAccess        = 1228,
        alausrRevokeWebAccess       = 1229,
        /// <summary>
        /// These alaedi members at 1230 to 1232 and 1235 to 1237 add to the alaedi range 1040 to
        /// 1047 above.
        /// </summary>
        alaediResizing              = 1230,
        alaediResized               = 1231,
        alaediResizeGroup           = 1232,
        alaediChecking              = 1235,
        alaediChecked               = 1236,
        alaediUnchecked             = 1237,
        alatffReady                 = 1240,
        alatffEdited                = 1241,
        alatffDisabled              = 1242,
        alatffEnabled               = 1243,
        alaralImportedPaid          = 1250,
        alasubExported              = 1280,
        alasubValueChanged          = 1281,
        alasubExported2             = 1282,
        alasubUsrRespChanged        = 1283,
        alaedsReady                 = 1290,
        alaedsEdited                = 1291,
        alaedsReleased              = 1292,
        alaedsUnReleased            = 1293,
        alarlhDisabled              = 1300,
        alarlhEnabled               = 1301,
        alarlhEdited                = 1302,
        alarlhReady                 = 1303,
        alarlhCancelExported        = 1304,
        alassrValueChanged          = 1310,
        alassrReady                 = 1311,
        alassrEdited                = 1312,
        alassrDisabled              = 1313,
        alassrEnabled               = 1314,
        alascrReady                 = 1315,
        alascrEdited                = 1316,
        alascrDisabled              = 1317,
        alascrEnabled               = 1318,
        alascrSendPB                = 1319,
        alascrPaid                  = 1320,
        alascrDetachPaid            = 1321,
        alascrEmboss                = 1322,
        alascrDispatched            = 1323,
        alascrExported              = 1324,
        alascrRefused               = 1325,
        alascrPaidManual            = 1326,
        alascrPaidEx                = 1327,
        alascrRenewed               = 1328,
        alascrLepIDChanged          = 1329,
        alaborReady                 = 1330,
        alaborEdited                = 1331,
        alaborDisabled              = 1332,
        alaborEnabled               = 1333,
        alaborSend                  = 1334,
        alaborPaid                  = 1335,
        alaborRefused               = 1336,
        alaborExported              = 1337,
        alaborDetachPaid            = 1338,
        alaborPaidEx                = 1339,
        alaborPaidManual            = 1340,
        alaborReadyToSend           = 1350,
        /// <summary>
        /// aladocEURConvert is 1352, far from the other aladoc values 0 to 8.
        /// </summary>
        aladocEURConvert            = 1352,
        alaquoReady                 = 1360,
        alaquoEdited                = 1361,
        alaquoDisabled              = 1362,
        alaquoEnabled               = 1363,
        alaquoApproved              = 1364,
        alaquoRefused               = 1365,
        alacrmImported              = 1380,
        /// <summary>
        /// The alapco block begins at 2052, and 2000 to 2051 have no name.
        /// </summary>
        alapcoReady                 = 2052,
        alapcoEdited                = 2053,
        alapcoDisabled              = 2054,
        alapcoEnabled               = 2055,
        alaporWishlist              = 2060,
        alaporReady                 = 2061,
        alaporEdited                = 2062,
        alaporDisabled              = 2063,
        alaporEnabled               = 2064,
        alapicReady                 = 2065,
        alapicEdited                = 2066,
        alapicDisabled              = 2067,
        alapicEnabled               = 2068,
        alapseReady                 = 2070,
        alapseEdited                = 2071,
        alapseDisabled              = 2072,
        alapseEnabled               = 2073,
        /// <summary>
        /// alaporCompleted is 2074, right after the alapse block 2070 to 2073, not next to the
        /// other alapor members at 2060 to 2064.
        /// </summary>
        alaporCompleted             = 2074,
        alausrFulltextSearchNormal  = 3000, // normal fulltext search
        alausrFulltextSearchString  = 3001,
        alausrFulltextSearchExact   = 3002,
        alacagReady                 = 5000,
        alacagEdited                = 5001,
        alacagFinished              = 5002,
        alacagDisabled              = 5003,
        alacagEnabled               = 5004,
        alaclyReady                 = 5010,
        alaclyEdited                = 5011,
        alaclyFinished              = 5012,
        alaclyDisabled              = 5013,
        alaclyEnabled               = 5014,
        alaclyDuplicated            = 5015,
        alaclyDropped               = 5016,
        alalaySetPageMilestone      = 5020,
        alalayManualUnlockSpread    = 5030,
        alapsubValueChanged         = 6000,
        alapsubReady                = 6001,
        alapsubEdited               = 6002,
        alapsubDisabled             = 6003,
        alapsubEnabled              = 6004,
        /// <summary>
        /// alapord runs from 6006 to 6019, but 6015 to 6017 inside that range belong to alavou.
        /// </summary>
        alapordForceConfirmed       = 6006,
        alapordDuplicated           = 6007,
        alapordWebCanceled          = 6008,
        alapordConfirmed            = 6009,
        alapordReady                = 6010,
        alapordEdited               = 6011,
        alapordCanceled             = 6012,
        alapordEnabled              = 6013,
        alapordExported             = 6014,
        alavouPublished             = 6015,
        alavouDisabled              = 6016,
        alavouExpired               = 6017,
        alapordHeliosPaid           = 6018,
        alapordCancelExported       = 6019,
        alapinvReady                = 6020,
        alapinvEdited               = 6021,
        alapinvCanceled             = 6022,
        alapinvExported             = 6023,
        alapinvWizardCreated        = 6026,
        alapinvWizardReady          = 6027,
        alapinvFromOrdCreated       = 6028,
        alapinvFromExpCreated       = 6029,
        /// <summary>
        /// alavouUpdated is 6030, between alapinvFromExpCreated (6029) and alapinvFromExpReady
        /// (6031).
        /// </summary>
        alavouUpdated               = 6030,
        alapinvFromExpReady         = 6031,
        alapusrPublicate            = 6035, // Publikace news
        alapusrPublicateDesign      = 6036, // Publikace design news
        alapcaiReady                = 6040,
        alapcaiEdited               = 6041,
        alapcaiDisabled             = 6042,
        alapcaiEnabled              = 6043,
        alapcaiSolvedAccept         = 6044,
        alapcaiSolvedReject         = 6045,
        alapexpReady                = 6050,
        alapexpEdited               = 6051,
        alapexpDisabled             = 6052,
        alapexpEnabled              = 6053,
        alapexpCompleted            = 6054,
        alapexpDispatched           = 6055,
        alapexpReturned             = 6056,
        alapexpPostRefGenerated     = 6057, // postRef vygenerovan
        alapexpPostRefCleared       = 6058, // postRef smazan
        alapordQuickManufactured    = 6060,
        alapordComplaintCreated     = 6061,
        alapordForceManufactured    = 6062,
        aladegUpdatedTest           = 6070,
        aladegUpdatedOrig           = 6071
    }

    #endregion

    #region Design frames

    [ModuleType("ModuleCommons")]
    public enum enEdAlign
    {
        /// <summary>
        /// alNone is 4 rather than 0, so default(enEdAlign) is alAlign, not alNone.
        /// </summary>
        alAlign          = 0,
        alAnchor         = 1,
        alStickSame      = 2,
        alStickOpposite  = 3,
        alNone           = 4
    }

    [ModuleType("ModuleCommons")]
    public enum enEdFirstBaseLine
    {
        /// <summary>
        /// No values are given, so the compiler assigns 0, 1 and 2 in declaration order. Inserting
        /// or reordering members changes the numbers of those after the change.
        /// </summary>
        fbAscent,
        fbEmbox,
        fbLeading
    }

    [ModuleType("ModuleCommons")]
    public enum enEdFlipping
    {
        /// <summary>
        /// iflBoth is 3, which equals iflVertical | iflHorizontal (1 | 2). So (value &amp;
        /// iflVertical) != 0 holds for both iflVertical and iflBoth. The enum has no Flags
        /// attribute.
        /// </summary>
        iflNone        = 0,
        iflVertical    = 1,
        iflHorizontal  = 2,
        iflBoth        = 3
    }

    [ModuleType("ModuleCommons")]
    public enum enEdImageFitting
    {
        /// <summary>
        /// ifContentAsFrame is 0 and is the default. The eleven modes use every number from 0 to 10
        /// with no gaps.
        /// </summary>
        ifContentAsFrame            = 0,
        ifFrameAsContent            = 1,
        ifCenterContent             = 2,
        ifProportionalCrop          = 3,
        ifProportionalContent       = 4,
        ifProportionalLeftAligned   = 5,
        ifProportionalTopAligned    = 6,
        ifProportionalRightAligned  = 7,
        ifProportionalBottomAligned = 8,
        ifFree                      = 9,
        ifFitContentAndFrame        = 10
    }

    [ModuleType("ModuleCommons")]
    public enum enEdLineDirection
    {
        /// <summary>
        /// ldLTRB (0) and ldLBRT (1) have the same numbers as lsLTRB and lsLBRT in
        /// enEdLineStrokeDirection, which adds lsBoth at 2 and lsBottom at 3.
        /// </summary>
        ldLTRB           = 0,
        ldLBRT           = 1
    }

    [ModuleType("ModuleCommons")]
    public enum enEdLineEndCap
    {
        /// <summary>
        /// lecButtEndCap is 0, so an unassigned end cap is butt.
        /// </summary>
        lecButtEndCap    = 0,
        lecRoundEndCap   = 1,
        lecSquareEndCap  = 2
    }

    [ModuleType("ModuleCommons")]
    public enum enEdLineStrokeDirection
    {
        lsLTRB = 0,
        lsLBRT = 1,
        lsBoth = 2,
        lsBottom = 3
    }

    [ModuleType("ModuleCommons")]
    public enum enEdRotation
    {
        /// <summary>
        /// Each value times 90 gives the angle in its name, for example 3 * 90 = 270. (value + 1) %
        /// 4 steps to the next name, with ir270 going to (3 + 1) % 4 = 0, irNone.
        /// </summary>
        irNone = 0,
        ir90   = 1,
        ir180  = 2,
        ir270  = 3
    }

    #endregion

    #region Reporting

    [ModuleType("ModuleCommons")]
    public enum enLDFDatePeriod
    {
        /// <summary>
        /// ldfdpCustom is 0 and is the default. The named periods use 1 to 9.
        /// </summary>
        ldfdpCustom      = 0,
        ldfdpToday       = 1,
        ldfdpTomorow     = 2,
        ldfdpYesterday   = 3,
        ldfdpThisWeek    = 4,
        ldfdpNextWeek    = 5,
        ldfdpLastWeek    = 6,
        ldfdpThisMonth   = 7,
        ldfdpNextMonth   = 8,
        ldfdpLastMonth   = 9
    }

    [ModuleType("ModuleCommons")]
    public enum enLDFDateUnit
    {
        /// <summary>
        /// The numbers rise with the length of the named unit, from day at 0 to year at 4, so
        /// ordering comparisons follow that size order.
        /// </summary>
        ldfduDay     = 0,
        ldfduWeek    = 1,
        ldfduMonth   = 2,
        ldfduQuarter = 3,
        ldfduYear    = 4
    }

    [ModuleType("ModuleCommons")]
    public enum enLDFDateFromTo
    {
        /// <summary>
        /// ldfdfThisWeek is 2 here but ldfdpThisWeek is 4 in enLDFDatePeriod, so casting between
        /// the two types by number changes the meaning.
        /// </summary>
        ldfdfFixedDate   = 0,
        ldfdfToday       = 1,
        ldfdfThisWeek    = 2,
        ldfdfThisMonth   = 3,
        ldfdfThisQuarter = 4,
        ldfdfThisYear    = 5
    }

    [ModuleType("ModuleCommons")]
    public enum enPrintInfoMultiPrint
    {
        /// <summary>
        /// prlmpIsNotMulti is 0, so an unassigned value reads as not multi.
        /// </summary>
        prlmpIsNotMulti  = 0,
        prlmpIsMulti     = 1
    }

    #endregion

}
