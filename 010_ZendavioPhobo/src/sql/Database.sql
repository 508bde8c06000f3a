/* Schema of the Phobo database (callavia.fdb), Firebird 3, dialect 3, UTF8.
   Run into an empty database; the installer copies the result to the central folder.
   Numbers stored in SMALLINT state and kind columns are the members of the enums in
   Zendavio.SQL.Calroren (PhoboEnums.cs). Every column is declared in PhoboDatabaseInfo.FillFields.
   Ids of rows made locally are negative (publications, pictures of pages and templates) or come
   from the ISEQ_<TABLE> sequences (DBConnection.GetIdentity). */

CREATE TABLE I_Version (
  verVersion INTEGER NOT NULL,
  verTriggerVersion INTEGER NOT NULL,
  verTriggerMD5 VARCHAR(32),
  verDBGUID VARCHAR(32)
);

CREATE TABLE Hotfix (
  hotID INTEGER NOT NULL PRIMARY KEY,
  hotName VARCHAR(50),
  hotBase SMALLINT DEFAULT 0 NOT NULL
);

CREATE TABLE "RELEASE" (
  relID INTEGER NOT NULL PRIMARY KEY,
  relName VARCHAR(50),
  relDate TIMESTAMP
);

CREATE TABLE Language (
  lngID INTEGER NOT NULL PRIMARY KEY,
  lngISOCode VARCHAR(10) NOT NULL,
  lngName VARCHAR(50),
  lngDefault SMALLINT DEFAULT 0 NOT NULL
);

/* Texts shown to the user, one row per text and language */
CREATE TABLE Localization (
  lorID INTEGER NOT NULL,
  lngID INTEGER NOT NULL,
  lorValue VARCHAR(1000),
  PRIMARY KEY (lorID, lngID)
);

CREATE TABLE Product (
  proID INTEGER NOT NULL PRIMARY KEY,
  proState SMALLINT DEFAULT 1 NOT NULL,
  proKind SMALLINT DEFAULT 0 NOT NULL,
  proPublicationType SMALLINT DEFAULT 0 NOT NULL,
  proCoverType SMALLINT DEFAULT 0 NOT NULL,
  proSizeType SMALLINT DEFAULT 0 NOT NULL,
  proPaperSizeX INTEGER,
  proPaperSizeY INTEGER,
  proCoverSizeX INTEGER,
  proCoverSizeY INTEGER,
  proNote VARCHAR(250),
  proOrder INTEGER DEFAULT 0 NOT NULL,
  picID INTEGER,
  lorIDName INTEGER,
  lorIDDescription INTEGER
);

CREATE TABLE ProductVariant (
  pvaID INTEGER NOT NULL PRIMARY KEY,
  proID INTEGER NOT NULL,
  pvaPageCount INTEGER NOT NULL,
  pvaBackSize INTEGER
);

/* relIDLocal: release of the design's templates in this database, -1 = not downloaded;
   relIDWWW: newest release on the web */
CREATE TABLE Design (
  degID INTEGER NOT NULL PRIMARY KEY,
  degName VARCHAR(100),
  degPublicationType SMALLINT DEFAULT 0 NOT NULL,
  degResolution INTEGER NOT NULL,
  degPageWidth INTEGER,
  degPageHeight INTEGER,
  relIDLocal INTEGER DEFAULT -1 NOT NULL,
  relIDWWW INTEGER DEFAULT 0 NOT NULL,
  degLineStrokeWidth INTEGER,
  degLineStrokeColor INTEGER,
  degRectStrokeWidth INTEGER,
  degRectStrokeColor INTEGER,
  degRectColor INTEGER,
  degPictStrokeWidth INTEGER,
  degPictStrokeColor INTEGER,
  degTextStrokeWidth INTEGER,
  degTextStrokeColor INTEGER,
  degTextColor INTEGER,
  degTextStyle INTEGER
);

CREATE TABLE Theme (
  theID INTEGER NOT NULL PRIMARY KEY,
  degIDInner INTEGER NOT NULL,
  degIDCover INTEGER,
  theOrder INTEGER DEFAULT 0 NOT NULL,
  picID INTEGER,
  lorIDName INTEGER
);

CREATE TABLE ThemePictures (
  tpiID INTEGER NOT NULL PRIMARY KEY,
  theID INTEGER NOT NULL,
  tpiOrder INTEGER DEFAULT 0 NOT NULL,
  picID INTEGER NOT NULL
);

/* Page sequence of a design for a product (and product variant); layCover 1 = cover pages */
CREATE TABLE Layout (
  layID INTEGER NOT NULL PRIMARY KEY,
  degID INTEGER NOT NULL,
  proID INTEGER NOT NULL,
  pvaID INTEGER,
  layCover SMALLINT DEFAULT 0 NOT NULL,
  layPageCount INTEGER NOT NULL
);

CREATE TABLE LayoutPages (
  lpgID INTEGER NOT NULL PRIMARY KEY,
  layID INTEGER NOT NULL,
  lpgPositionOrder INTEGER NOT NULL,
  lpgLeftRight SMALLINT NOT NULL,
  pgtID INTEGER
);

/* ptxXML: zlib-compressed EdXML (stream version 11) of the template; picID, picIDMirror: its
   thumbnail and, for one-side templates, the mirrored thumbnail */
CREATE TABLE PageTemplate (
  pgtID INTEGER NOT NULL PRIMARY KEY,
  degID INTEGER NOT NULL,
  pgtName VARCHAR(100),
  pgtOrder INTEGER DEFAULT 0 NOT NULL,
  pgtPictureCount INTEGER NOT NULL,
  pgtSuitable SMALLINT NOT NULL,
  pgtInteligence SMALLINT DEFAULT 0 NOT NULL,
  picID INTEGER,
  picIDMirror INTEGER,
  ptxXML BLOB SUB_TYPE 0
);

CREATE TABLE DesignStyle (
  dstID INTEGER NOT NULL PRIMARY KEY,
  degID INTEGER NOT NULL,
  dstXID INTEGER NOT NULL,
  dstName VARCHAR(100)
);

CREATE TABLE Colors (
  colID INTEGER NOT NULL PRIMARY KEY,
  colName VARCHAR(100),
  colModel SMALLINT DEFAULT 0 NOT NULL,
  colSpace SMALLINT DEFAULT 0 NOT NULL,
  colAlpha SMALLINT DEFAULT 255 NOT NULL,
  colColorValue0 INTEGER DEFAULT 0 NOT NULL,
  colColorValue1 INTEGER DEFAULT 0 NOT NULL,
  colColorValue2 INTEGER DEFAULT 0 NOT NULL,
  colColorValue3 INTEGER DEFAULT 0 NOT NULL,
  colRGBPreview INTEGER
);

CREATE TABLE Fonts (
  fonID INTEGER NOT NULL PRIMARY KEY,
  fonFamilyName VARCHAR(100),
  fonStyleName VARCHAR(100),
  fonDisplayName VARCHAR(100),
  fonFontPack SMALLINT DEFAULT 0 NOT NULL,
  fonWPFFamily VARCHAR(100),
  fonWPFStyle VARCHAR(50),
  fonWPFWeight VARCHAR(50),
  fonWPFStretch VARCHAR(50)
);

CREATE TABLE DesignColors (
  dclID INTEGER NOT NULL PRIMARY KEY,
  degID INTEGER NOT NULL,
  colID INTEGER
);

CREATE TABLE DesignColorVariants (
  dclID INTEGER NOT NULL,
  dstID INTEGER NOT NULL,
  colID INTEGER NOT NULL,
  PRIMARY KEY (dclID, dstID)
);

CREATE TABLE DesignTextStyles (
  dtsID INTEGER NOT NULL PRIMARY KEY,
  degID INTEGER NOT NULL,
  dtsXID INTEGER NOT NULL,
  fonID INTEGER NOT NULL,
  fonIDFallback INTEGER,
  dtsFontSize INTEGER NOT NULL,
  dclID INTEGER,
  dclIDBack INTEGER,
  dtsUsage SMALLINT DEFAULT 0 NOT NULL,
  dtsResizable SMALLINT DEFAULT 0 NOT NULL,
  dtsAlign SMALLINT DEFAULT 0 NOT NULL,
  dtsIndent INTEGER DEFAULT 0 NOT NULL,
  dtsLeftMargin INTEGER DEFAULT 0 NOT NULL,
  dtsRightMargin INTEGER DEFAULT 0 NOT NULL,
  dtsTopMargin INTEGER DEFAULT 0 NOT NULL,
  dtsBottomMargin INTEGER DEFAULT 0 NOT NULL,
  dtsLineSpacing INTEGER
);

CREATE TABLE GUIDUser (
  gurID INTEGER NOT NULL PRIMARY KEY,
  gurGUID CHAR(40) NOT NULL,
  gurName VARCHAR(100)
);

CREATE TABLE Publication (
  pubID INTEGER NOT NULL PRIMARY KEY,
  pubName VARCHAR(50) NOT NULL,
  pubState SMALLINT DEFAULT 0 NOT NULL,
  pubPublicationType SMALLINT DEFAULT 0 NOT NULL,
  pubResolution INTEGER NOT NULL,
  pubCreated TIMESTAMP DEFAULT CURRENT_TIMESTAMP NOT NULL,
  pubUploaded TIMESTAMP,
  pubHidden SMALLINT DEFAULT 0 NOT NULL,
  pubDefaults BLOB SUB_TYPE 0,
  proID INTEGER NOT NULL,
  pvaID INTEGER,
  theID INTEGER NOT NULL,
  degIDInner INTEGER NOT NULL,
  degIDCover INTEGER,
  lngID INTEGER
);

/* ppgXML: zlib-compressed EdXML of the page; picID: its thumbnail (negative) */
CREATE TABLE PublicationPage (
  ppgID INTEGER NOT NULL PRIMARY KEY,
  pubID INTEGER NOT NULL,
  ppgPositionOrder INTEGER NOT NULL,
  ppgLeftRight SMALLINT NOT NULL,
  ppgCover SMALLINT DEFAULT 0 NOT NULL,
  ppgSuitable SMALLINT NOT NULL,
  ppgInteligence SMALLINT DEFAULT 0 NOT NULL,
  ppgPictureCount INTEGER DEFAULT 0 NOT NULL,
  ppgLowQualityPictCount INTEGER DEFAULT 0 NOT NULL,
  ppgOverflowTextCount INTEGER DEFAULT 0 NOT NULL,
  ppgAutoVariants SMALLINT DEFAULT 0 NOT NULL,
  ppgXML BLOB SUB_TYPE 0,
  pgtID INTEGER,
  dstID INTEGER,
  picID INTEGER
);

/* picParentID: the page or template a generated picture belongs to, or the publication its
   JPEG cover picture belongs to; relIDWWW: release the picture came with (1 for pictures made here) */
CREATE TABLE Picture (
  picID INTEGER NOT NULL PRIMARY KEY,
  picParentID INTEGER,
  picFileType SMALLINT DEFAULT 0 NOT NULL,
  picColorType SMALLINT DEFAULT 0 NOT NULL,
  picWidth INTEGER,
  picHeight INTEGER,
  picResolutionX DOUBLE PRECISION,
  picResolutionY DOUBLE PRECISION,
  picThumbFileType SMALLINT,
  picThumbWidth INTEGER,
  picThumbHeight INTEGER,
  picThumbFixedWidth INTEGER,
  picThumbFixedHeight INTEGER,
  picHiResFileDate TIMESTAMP,
  picHiResFileSize BIGINT,
  picHiResMD5 VARCHAR(32),
  relIDWWW INTEGER
);

CREATE TABLE PicThumbs (
  picID INTEGER NOT NULL PRIMARY KEY,
  thuThumb BLOB SUB_TYPE 0,
  thuThumbFixed BLOB SUB_TYPE 0,
  relIDLocal INTEGER
);

/* Pictures of a publication: unplaced ones have ppgID NULL and oimOrder 1..n, placed ones the
   negative order DataCommon.GetPlacedImageOrder gives */
CREATE TABLE OfflineImages (
  oimID INTEGER NOT NULL PRIMARY KEY,
  oimGUID CHAR(16) CHARACTER SET OCTETS NOT NULL,
  pubID INTEGER NOT NULL,
  picID INTEGER NOT NULL,
  ppgID INTEGER,
  oimIDSrc INTEGER,
  oimFileName VARCHAR(1000),
  oimOriginFileName VARCHAR(1000),
  oimOrder INTEGER DEFAULT 0 NOT NULL,
  oimRotation SMALLINT DEFAULT 0 NOT NULL,
  oimState SMALLINT NOT NULL,
  oimQuality SMALLINT,
  oimCached SMALLINT DEFAULT 0 NOT NULL,
  oimDeleted SMALLINT DEFAULT 0 NOT NULL,
  oimUploadedSize INTEGER DEFAULT 0 NOT NULL
);

/* Tables the later program version (009 BusLa, CallaViaUtilities) uses */
/* One thumbnail of a template per variant, colour style (dstID, NULL when the design has none)
   and mirroring */
CREATE TABLE PageTemplatePictures (
  pgtID INTEGER NOT NULL,
  dstID INTEGER,
  ptpVariant INTEGER NOT NULL,
  ptpMirror SMALLINT DEFAULT 0 NOT NULL,
  picID INTEGER NOT NULL PRIMARY KEY
);

CREATE TABLE UnplacedTexts (
  utxID INTEGER NOT NULL PRIMARY KEY,
  pubID INTEGER NOT NULL,
  utxText VARCHAR(4000)
);

/* One XPS file per text box (pxpGUID) of a publication page */
CREATE TABLE PublicationXPS (
  pubID INTEGER NOT NULL,
  ppgID INTEGER NOT NULL,
  pxpGUID VARCHAR(40) NOT NULL,
  pxpFile BLOB SUB_TYPE 0,
  PRIMARY KEY (pubID, ppgID, pxpGUID)
);

/* xfoInstalled: the web site has the font */
CREATE TABLE XPSFonts (
  xfoHash VARCHAR(32) NOT NULL PRIMARY KEY,
  xfoFile BLOB SUB_TYPE 0,
  xfoInstalled SMALLINT DEFAULT 0 NOT NULL
);

/* The fonts each text box's XPS file uses */
CREATE TABLE PublicationXPSFonts (
  pubID INTEGER NOT NULL,
  ppgID INTEGER NOT NULL,
  pxfGUID VARCHAR(40) NOT NULL,
  xfoHash VARCHAR(32) NOT NULL
);

CREATE TABLE PublishedPublication (
  pubID INTEGER NOT NULL PRIMARY KEY,
  ppuPublicGUID VARCHAR(40),
  ppuAuthorGUID VARCHAR(40)
);

CREATE TABLE Monitors (
  monOrder INTEGER NOT NULL PRIMARY KEY,
  monWidth INTEGER NOT NULL,
  monHeight INTEGER NOT NULL
);

CREATE INDEX IX_OfflineImages_pubID ON OfflineImages (pubID);
CREATE INDEX IX_OfflineImages_state ON OfflineImages (oimState);
CREATE INDEX IX_PublicationPage_pubID ON PublicationPage (pubID);
CREATE INDEX IX_LayoutPages_layID ON LayoutPages (layID);

/* Key lists of the data packages (MergeDataTable.DeleteOld) */
CREATE TABLE QueryKeys1 (qryID SMALLINT NOT NULL, qryOrder INTEGER NOT NULL, keyID1 INTEGER NOT NULL);
CREATE TABLE QueryKeys2 (qryID SMALLINT NOT NULL, qryOrder INTEGER NOT NULL, keyID1 INTEGER NOT NULL, keyID2 INTEGER);
CREATE TABLE QueryKeys3 (qryID SMALLINT NOT NULL, qryOrder INTEGER NOT NULL, keyID1 INTEGER NOT NULL, keyID2 INTEGER, keyID3 INTEGER);

CREATE SEQUENCE ISEQ_PUBLICATION;
CREATE SEQUENCE ISEQ_PUBLICATIONPAGE;
CREATE SEQUENCE ISEQ_PICTURE;
CREATE SEQUENCE ISEQ_OFFLINEIMAGES;
CREATE SEQUENCE ISEQ_GUIDUSER START WITH 1;
CREATE SEQUENCE ISEQ_UNPLACEDTEXTS;

CREATE EXCEPTION ERROR 'ERROR';

/* Version row at enSQLVer.sqlVersion; hotfix 2040 is the base of every enHotFixes member */
INSERT INTO I_Version (verVersion, verTriggerVersion) VALUES (2040, 2040);
INSERT INTO Hotfix (hotID, hotName, hotBase) VALUES (2040, '20071127PK', 1);

COMMIT;
