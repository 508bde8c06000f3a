// Named SQL scripts of the Phobo database (DBScriptList, resource
// Zendavio.Phobo.Resources.CallaViaScriptsCommon.sql). "#Name" in column 0 starts a script, "//"
// starts a comment, ":name" is a parameter, "%%_Member" the number of an enum member
// (Zendavio.SQL.Calroren.PhoboEnums, Zendavio.SQL.Module) and "%0:s" a GetFormatted argument.
// Firebird-only scripts are in CallaViaScriptsFB.sql.

// ---- Releases and designs ----------------------------------------------------------------

#GetDesignRelease
SELECT relIDLocal, relIDWWW FROM Design WHERE degID = :degID

#UpdateLocalDesignRelease
UPDATE Design SET relIDLocal = relIDWWW WHERE degID = :degID

// ---- Identities -----------------------------------------------------------------------------

#SelectUserIdentities
SELECT gurID, gurGUID, gurName FROM GUIDUser ORDER BY gurName

#InsertUserIdentity
INSERT INTO GUIDUser (gurID, gurGUID, gurName) VALUES (:gurID, :gurGUID, :gurName)

// ---- Products, themes, publication types --------------------------------------------------
// :lngID -1 means the default language.

#Select lngID by lngISOCode
SELECT lngID FROM Language WHERE lngISOCode = :lngISOCode

#SelectPublicationTypes
SELECT DISTINCT proPublicationType FROM Product
WHERE proState = %%_Visible
ORDER BY proPublicationType

#SelectProducts
SELECT p.proID, p.proNote, p.picID,
  (SELECT lorValue FROM Localization l WHERE l.lorID = p.lorIDName AND l.lngID = lng.lngID) AS ProductName,
  (SELECT lorValue FROM Localization l WHERE l.lorID = p.lorIDDescription AND l.lngID = lng.lngID) AS ProductDescription
FROM Product p, Language lng
WHERE p.proPublicationType = :proPublicationType AND p.proState = %%_Visible
  AND (lng.lngID = :lngID OR (:lngID = -1 AND lng.lngDefault = 1))
ORDER BY p.proOrder, p.proID

#Select ProductVariant
SELECT pvaID, pvaPageCount FROM ProductVariant WHERE proID = :proID ORDER BY pvaPageCount

#SelectProductVariants
SELECT pvaID, pvaPageCount FROM ProductVariant WHERE proID = :proID ORDER BY pvaPageCount

// One row per theme and inner layout of the product; DataThemes keeps the row whose page count
// matches a product variant.
#SelectThemes
SELECT t.theID, t.picID, t.degIDInner, t.degIDCover, lay.layPageCount, d.degResolution, d.degPublicationType,
  (SELECT lorValue FROM Localization l WHERE l.lorID = t.lorIDName AND l.lngID = lng.lngID) AS lorValue
FROM Theme t
  JOIN Design d ON d.degID = t.degIDInner
  JOIN Layout lay ON lay.degID = t.degIDInner AND lay.proID = :proID AND lay.layCover = 0,
  Language lng
WHERE lng.lngID = :lngID OR (:lngID = -1 AND lng.lngDefault = 1)
ORDER BY t.theOrder, t.theID, lay.layPageCount

#SelectThemePictures
SELECT tpiID, picID FROM ThemePictures WHERE theID = :theID ORDER BY tpiOrder, tpiID

// ---- Publications ---------------------------------------------------------------------------

#SelectPublications
SELECT pub.pubID, pub.pubName, pub.pubCreated, pub.pubState,
  (SELECT lorValue FROM Localization l WHERE l.lorID = p.lorIDName AND l.lngID = lng.lngID) AS ProductName
FROM Publication pub
  JOIN Product p ON p.proID = pub.proID,
  Language lng
WHERE pub.pubHidden = 0 AND (lng.lngID = :lngID OR (:lngID = -1 AND lng.lngDefault = 1))
ORDER BY pub.pubCreated DESC, pub.pubID

#SelectPublication
SELECT pub.pubID, pub.pubName, pub.pubPublicationType, pub.pubResolution, pub.pubState,
  pub.proID, pub.pvaID, pub.theID, pub.degIDInner, pub.degIDCover,
  (SELECT lorValue FROM Localization l WHERE l.lorID = p.lorIDName AND l.lngID = lng.lngID) AS ProductName,
  (SELECT lorValue FROM Localization l WHERE l.lorID = t.lorIDName AND l.lngID = lng.lngID) AS ThemeName
FROM Publication pub
  JOIN Product p ON p.proID = pub.proID
  JOIN Theme t ON t.theID = pub.theID,
  Language lng
WHERE pub.pubID = :pubID AND (lng.lngID = :lngID OR (:lngID = -1 AND lng.lngDefault = 1))

#Select Publication.pubID
SELECT pubID FROM Publication WHERE pubID = :pubID

#Select Publication.pubID.degIDInner.degIDCover
SELECT pubID, degIDInner, degIDCover FROM Publication WHERE pubID = :pubID

#InsertPublication
INSERT INTO Publication (pubID, pubName, pubState, pubPublicationType, pubResolution, pubCreated,
  proID, pvaID, theID, degIDInner, degIDCover, lngID)
VALUES (:pubID, :pubName, %%_psInProgress, :pubPublicationType, :pubResolution, CURRENT_TIMESTAMP,
  :proID, :pvaID, :theID, :degIDInner, :degIDCover, :lngID)

#UpdatePublication
UPDATE Publication SET pubName = :pubName, pubPublicationType = :pubPublicationType,
  pubResolution = :pubResolution, proID = :proID, pvaID = :pvaID, theID = :theID,
  degIDInner = :degIDInner, degIDCover = :degIDCover, lngID = :lngID
WHERE pubID = :pubID

#UpdatePublicationName
UPDATE Publication SET pubName = :pubName WHERE pubID = :pubID

#Set Publication.pubHidden
UPDATE Publication SET pubHidden = :pubHidden WHERE pubID = :pubID

#Change Publication variant
UPDATE Publication SET pvaID = :pvaID WHERE pubID = :pubID

#UpdatePublicationState
UPDATE Publication SET pubState = :pubState WHERE pubID = :pubID

#Write Publication defaults
UPDATE Publication SET pubDefaults = :pubDefaults WHERE pubID = :pubID

// Publications being made here (not yet ordered); their ids go to the web service.
#SelectPublicationsForUpload
SELECT pubID FROM Publication
WHERE pubHidden = 0 AND pubState = %%_psInProgress
ORDER BY pubID

// Ordered publications whose final data is sent: their pictures go up next.
#SelectOrderedPublications
SELECT pubID FROM Publication WHERE pubState = %%_FinalDataSend ORDER BY pubID

#SelectPublicationForValidation
SELECT pubID, proID, COALESCE(pvaID, 0) AS pvaID, pubState, pubName FROM Publication WHERE pubID = :pubID

#ReOpen Publication.OfflineImages
UPDATE OfflineImages SET oimDeleted = 0 WHERE pubID = :pubID

// The info panel's figures of one publication (AlbumBrowserControls/PublicationInfo).
#Read Publication info
SELECT pub.degIDInner, pub.degIDCover, pub.pubState, pva.pvaPageCount, pub.pubCreated, pub.pubUploaded,
  (SELECT SUM(ppg.ppgOverflowTextCount) FROM PublicationPage ppg WHERE ppg.pubID = pub.pubID) AS ppgOverflowTextCount
FROM Publication pub
  LEFT JOIN ProductVariant pva ON pva.pvaID = pub.pvaID
WHERE pub.pubID = :pubID

#Read Publication image info
SELECT COUNT(*) AS ImageCount,
  SUM(CASE WHEN oimQuality = %%_Insufficient THEN 1 ELSE 0 END) AS LowQualityCount,
  SUM(CASE WHEN oimState = %%_Changed THEN 1 ELSE 0 END) AS ChangedCount,
  SUM(CASE WHEN oimState = %%_Missing THEN 1 ELSE 0 END) AS MissingCount
FROM OfflineImages
WHERE pubID = :pubID AND oimDeleted = 0

// ---- Layouts and page templates -------------------------------------------------------------

#Get Inner LayoutID
SELECT layID FROM Layout WHERE degID = :degID AND proID = :proID AND layCover = 0
ORDER BY layPageCount

#Get Inner LayoutID variant
SELECT layID FROM Layout WHERE degID = :degID AND proID = :proID AND pvaID = :pvaID AND layCover = 0

#Get Cover LayoutID
SELECT layID FROM Layout WHERE degID = :degID AND proID = :proID AND layCover = 1

#Select PublicationPages info from
SELECT lpg.lpgPositionOrder, lpg.lpgLeftRight, lpg.pgtID,
  pgt.pgtPictureCount, pgt.pgtSuitable, pgt.pgtInteligence, pgt.ptxXML
FROM LayoutPages lpg
  LEFT JOIN PageTemplate pgt ON pgt.pgtID = lpg.pgtID
WHERE lpg.layID = :layID AND lpg.lpgPositionOrder >= :lpgPositionOrder
ORDER BY lpg.lpgPositionOrder

#SelectPageTemplateInfo
SELECT pgtID, pgtPictureCount, pgtSuitable, pgtInteligence FROM PageTemplate WHERE pgtID = :pgtID

#Select PagetTemplateXML by pgtID
SELECT pgtID, ptxXML FROM PageTemplate WHERE pgtID = :pgtID

#Select PageTemplateXML&Suitable by pgtID
SELECT pgtID, ptxXML, pgtSuitable, picID, picIDMirror FROM PageTemplate WHERE pgtID = :pgtID

// Templates of the designs in this database that still lack their thumbnails.
#Select PageTemplate without PNG
SELECT pgt.pgtID FROM PageTemplate pgt
  JOIN Design d ON d.degID = pgt.degID
WHERE d.relIDLocal <> -1
  AND (pgt.picID IS NULL OR (pgt.picIDMirror IS NULL AND pgt.pgtSuitable IN (%%_psLeft, %%_psRight)))
ORDER BY pgt.pgtID

// The thumbnail a template shows on the page side: one-side templates of the other side show
// their mirrored thumbnail.
#Select PageTemplates for left page
SELECT pgtID, CASE WHEN pgtSuitable = %%_psRight THEN picIDMirror ELSE picID END AS picID
FROM PageTemplate
WHERE degID = :degID AND pgtSuitable IN (%%_psLeft, %%_psRight, %%_Both)
  AND (CASE WHEN pgtSuitable = %%_psRight THEN picIDMirror ELSE picID END) IS NOT NULL
ORDER BY pgtOrder, pgtPictureCount, pgtID

#Select PageTemplates for right page
SELECT pgtID, CASE WHEN pgtSuitable = %%_psLeft THEN picIDMirror ELSE picID END AS picID
FROM PageTemplate
WHERE degID = :degID AND pgtSuitable IN (%%_psLeft, %%_psRight, %%_Both)
  AND (CASE WHEN pgtSuitable = %%_psLeft THEN picIDMirror ELSE picID END) IS NOT NULL
ORDER BY pgtOrder, pgtPictureCount, pgtID

#Select PageTemplates for double page
SELECT pgtID, picID FROM PageTemplate
WHERE degID = :degID AND pgtSuitable = %%_psDoubleLeft AND picID IS NOT NULL
ORDER BY pgtOrder, pgtPictureCount, pgtID

#UPDATE PageTemplate.picID
UPDATE PageTemplate SET picID = :picID WHERE pgtID = :pgtID

#UPDATE PageTemplate.picIDMirror
UPDATE PageTemplate SET picIDMirror = :picIDMirror WHERE pgtID = :pgtID

#Update PageTemplate Picture
UPDATE Picture SET picThumbWidth = :picThumbWidth, picThumbHeight = :picThumbHeight
WHERE picID = :picID

#Update PageTemplate PicThumbs
UPDATE PicThumbs SET thuThumb = :thuThumb WHERE picID = :picID

// ---- Publication pages ----------------------------------------------------------------------

#SelectPublicationPages
SELECT ppgID, ppgPositionOrder, ppgLeftRight, ppgCover, ppgPictureCount, ppgLowQualityPictCount,
  ppgInteligence, ppgSuitable, ppgXML, pgtID, picID
FROM PublicationPage WHERE pubID = :pubID
ORDER BY ppgPositionOrder

#Select PublicationPage by ppgID
SELECT ppgID, ppgPositionOrder, ppgLeftRight, ppgCover, ppgPictureCount, ppgLowQualityPictCount,
  ppgInteligence, ppgSuitable, ppgXML, pgtID, picID
FROM PublicationPage WHERE ppgID = :ppgID

#INSERT PublicationPage
INSERT INTO PublicationPage (ppgID, pubID, ppgPositionOrder, ppgLeftRight, ppgCover, ppgSuitable,
  ppgInteligence, ppgPictureCount, pgtID, picID)
VALUES (:ppgID, :pubID, :ppgPositionOrder, :ppgLeftRight, :ppgCover, :ppgSuitable,
  :ppgInteligence, :ppgPictureCount, :pgtID, :picID)

#UpdatePublicationPage
UPDATE PublicationPage SET ppgPictureCount = :ppgPictureCount, ppgSuitable = :ppgSuitable,
  ppgInteligence = :ppgInteligence, pgtID = :pgtID
WHERE ppgID = :ppgID

// The right page of a spread whose left page now carries a double-page template.
#UpdatePublicationPage to NotUsed
UPDATE PublicationPage SET ppgSuitable = %%_psNotUsed, ppgInteligence = %%_piNotInteligence,
  ppgPictureCount = 0, ppgLowQualityPictCount = 0, pgtID = NULL, ppgXML = NULL
WHERE ppgID = :ppgID

#Reorder PublicationPage
UPDATE PublicationPage SET ppgPositionOrder = :ppgPositionOrder WHERE ppgID = :ppgID

#Update PublicationPage.ppgXML
UPDATE PublicationPage SET ppgXML = :ppgXML WHERE ppgID = :ppgID

#Update PublicationPage ppgLowQualityPictCount
UPDATE PublicationPage SET ppgLowQualityPictCount = :ppgLowQualityPictCount WHERE ppgID = :ppgID

#Clean PublicationPages ppgLowQualityPictCount
UPDATE PublicationPage SET ppgLowQualityPictCount = 0 WHERE pubID = :pubID

#INSERT PublicationPage Picture
INSERT INTO Picture (picID, picParentID, picFileType, picThumbFileType, relIDWWW)
VALUES (:picID, :picParentID, %%_piftPNG, %%_piftPNG, 1)

#INSERT PageTemplate Picture
INSERT INTO Picture (picID, picParentID, picFileType, picThumbFileType, relIDWWW)
VALUES (:picID, :picParentID, %%_piftPNG, %%_piftPNG, 1)

#INSERT Empty PicThumbs
INSERT INTO PicThumbs (picID, relIDLocal) VALUES (:picID, %%_None)

#Update PublicationPage Picture
UPDATE Picture SET picThumbWidth = :picThumbWidth, picThumbHeight = :picThumbHeight
WHERE picID = (SELECT picID FROM PublicationPage WHERE ppgID = :ppgID)

#Update PublicationPage PicThumbs
UPDATE PicThumbs SET thuThumb = :thuThumb
WHERE picID = (SELECT picID FROM PublicationPage WHERE ppgID = :ppgID)

#Select Required pictures count
SELECT COALESCE(SUM(ppgPictureCount), 0) AS PictureCount FROM PublicationPage WHERE pubID = :pubID

// ---- Pictures and thumbnails ----------------------------------------------------------------

#PictureThumb
SELECT thuThumb FROM PicThumbs WHERE picID = :picID

#PictureThumbFixed
SELECT thuThumbFixed FROM PicThumbs WHERE picID = :picID

#InsertPicture
INSERT INTO Picture (picID, picFileType, picColorType, picHiResFileSize, picHiResFileDate, relIDWWW)
VALUES (:picID, :picFileType, :picColorType, :picHiResFileSize, :picHiResFileDate, 1)

#DeletePicture
DELETE FROM Picture WHERE picID = :picID

#CheckDuplicateHash
SELECT picID FROM Picture WHERE picHiResMD5 = :picHiResMD5

#UpdatePictureProcessed
UPDATE Picture SET picWidth = :picWidth, picHeight = :picHeight,
  picResolutionX = :picResolutionX, picResolutionY = :picResolutionY,
  picThumbWidth = :picThumbWidth, picThumbHeight = :picThumbHeight,
  picThumbFixedWidth = :picThumbFixedWidth, picThumbFixedHeight = :picThumbFixedHeight,
  picHiResMD5 = :picHiResMD5
WHERE picID = :picID

#InsertThumb
INSERT INTO PicThumbs (picID, thuThumb, thuThumbFixed, relIDLocal)
VALUES (:picID, :thuThumb, :thuThumbFixed, :relIDLocal)

// ---- Offline images (the pictures of a publication) -----------------------------------------

#InsertImageForProcessing
INSERT INTO OfflineImages (oimID, oimGUID, pubID, picID, oimFileName, oimOriginFileName, oimState, oimOrder)
VALUES (:oimID, :oimGUID, :pubID, :picID, :oimFileName, :oimOriginFileName, :oimState,
  (SELECT COALESCE(MAX(oimOrder), 0) + 1 FROM OfflineImages WHERE pubID = :pubID AND ppgID IS NULL))

// Pictures still in the import pipeline of a publication.
#Cancel ImageProcessing
DELETE FROM OfflineImages
WHERE pubID = :pubID AND oimState IN (%%_Import, %%_Copying, %%_Checking, %%_Copied)

#UpdateImageState
UPDATE OfflineImages SET oimState = :oimState WHERE oimID = :oimID

#UpdateImageUploadedSize
UPDATE OfflineImages SET oimUploadedSize = :oimUploadedSize WHERE oimID = :oimID

#ConfirmCopyToCache
UPDATE OfflineImages SET oimFileName = :oimFileName, oimCached = 1, oimState = %%_Copied
WHERE oimID = :oimID

#DeleteImage
DELETE FROM OfflineImages WHERE oimID = :oimID

#SelectImagesForCopyToCache
SELECT oim.oimID, oim.picID, oim.oimFileName, oim.oimOriginFileName, pic.picHiResFileSize, pic.picHiResFileDate
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimState = %%_Import
ORDER BY oim.oimID

// Pictures waiting for a copy (NoCachedCopy) or for thumbnails (NoThumbs), or in the given state.
#StateRemainingCount
SELECT COUNT(*) FROM OfflineImages
WHERE oimState = :oimState
  OR (:oimState = %%_NoCachedCopy AND oimState = %%_Copying)
  OR (:oimState = %%_NoThumbs AND oimState IN (%%_Checking, %%_Copied))

// The pictures of a publication that have left the import pipeline (the others are added one
// by one when their thumbnails are made).
#SelectImagesByPubID
SELECT oim.oimID, oim.oimOriginFileName, oim.oimFileName, oim.picID, oim.ppgID, oim.oimOrder,
  oim.oimRotation, oim.oimCached, pic.picWidth, pic.picHeight, pic.picHiResFileDate
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.pubID = :pubID AND oim.oimDeleted = 0
  AND oim.oimState NOT IN (%%_Import, %%_Copying, %%_Checking, %%_Copied)
ORDER BY oim.oimOrder, oim.oimID

#SelectImagesByOimID
SELECT oim.oimID, oim.oimOriginFileName, oim.oimFileName, oim.picID, oim.ppgID, oim.oimOrder,
  oim.oimRotation, oim.oimCached, pic.picWidth, pic.picHeight, pic.picHiResFileDate
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimID = :oimID

#Update OfflineImage.oimOrder
UPDATE OfflineImages SET oimOrder = :oimOrder WHERE oimID = :oimID

#Update OfflineImage.oimRotation
UPDATE OfflineImages SET oimRotation = :oimRotation WHERE oimID = :oimID

#Update OfflineImage.ppgID.oimOrder
UPDATE OfflineImages SET ppgID = :ppgID, oimOrder = :oimOrder WHERE oimID = :oimID

#Update OfflineImage.oimOrder.ppgID
UPDATE OfflineImages SET ppgID = :ppgID, oimOrder = :oimOrder WHERE oimID = :oimID

#Unplace OfflineImage
UPDATE OfflineImages SET ppgID = NULL, oimOrder = :oimOrder WHERE oimID = :oimID

#CLEAR OfflineImages.ppgID
UPDATE OfflineImages SET ppgID = NULL WHERE pubID = :pubID

#Delete OfflineImage
DELETE FROM OfflineImages WHERE oimID = :oimID

// A picture is shared by an image and its duplicates; it goes with the last of them.
#Delete OfflineImage.PicThumbs
DELETE FROM PicThumbs WHERE picID = :picID
  AND NOT EXISTS (SELECT 1 FROM OfflineImages WHERE picID = :picID)

#Delete OfflineImage.Picture
DELETE FROM Picture WHERE picID = :picID
  AND NOT EXISTS (SELECT 1 FROM OfflineImages WHERE picID = :picID)

#Delete OfflineImage.Reorder
UPDATE OfflineImages SET oimOrder = oimOrder - 1
WHERE pubID = :pubID AND ppgID IS NULL AND oimOrder > :oimOrder

#Get OfflineImage by oimFileName
SELECT oimID FROM OfflineImages WHERE oimFileName = :oimFileName

#Duplicate OfflineImage
INSERT INTO OfflineImages (oimID, oimGUID, pubID, picID, ppgID, oimIDSrc, oimFileName, oimOriginFileName,
  oimOrder, oimRotation, oimState, oimQuality, oimCached, oimDeleted, oimUploadedSize)
SELECT :oimID, :oimGUID, src.pubID, src.picID, NULL, src.oimID, src.oimFileName, src.oimOriginFileName,
  (SELECT COALESCE(MAX(o.oimOrder), 0) + 1 FROM OfflineImages o WHERE o.pubID = src.pubID AND o.ppgID IS NULL),
  src.oimRotation, src.oimState, src.oimQuality, src.oimCached, 0, 0
FROM OfflineImages src WHERE src.oimID = :oimIDSrc

// Unplaced pictures at or after the drop position move one place on.
#Reorder OfflineImages after remove
UPDATE OfflineImages SET oimOrder = oimOrder + 1
WHERE pubID = :pubID AND ppgID IS NULL AND oimOrder >= :oimOrder

// Unplaced pictures after the one just placed close its gap.
#Reorder OfflineImages after place
UPDATE OfflineImages SET oimOrder = oimOrder - 1
WHERE pubID = :pubID AND ppgID IS NULL AND oimOrder > :oimOrder

// Make room for :oimOrder pictures at the start of the unplaced ones.
#Reorder unplaced OfflineImages
UPDATE OfflineImages SET oimOrder = oimOrder + :oimOrder
WHERE pubID = :pubID AND ppgID IS NULL

#Prepare for UnplaceToBegin
UPDATE OfflineImages SET oimOrder = oimOrder + :oimOrder
WHERE pubID = :pubID AND ppgID IS NULL AND oimOrder > 0

#Reorder PublicationPage Images
UPDATE OfflineImages SET oimOrder = oimOrder + :oimOrder WHERE ppgID = :ppgID

#Select placed OfflineImages by pubID,Order
SELECT oim.oimID FROM OfflineImages oim
  JOIN PublicationPage ppg ON ppg.ppgID = oim.ppgID
WHERE oim.pubID = :pubID AND ppg.ppgPositionOrder >= :ppgPositionOrder
ORDER BY oim.oimOrder

// Placed pictures of a publication not yet sent to the web service.
#SelectImagesToUpload
SELECT oim.oimID, oim.picID, pic.picHiResMD5, oim.oimFileName, oim.oimUploadedSize
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.pubID = :pubID AND oim.ppgID IS NOT NULL AND oim.oimDeleted = 0
  AND oim.oimState <> %%_Uploaded
ORDER BY oim.oimID

// ---- Hotfixes 2031, 2037, 2040 (HfxUtils) ---------------------------------------------------

#HF2031 - Select all PageTemplate
SELECT pgtID FROM PageTemplate ORDER BY pgtID

#HF2037 - Select all Publication
SELECT pubID FROM Publication ORDER BY pubID

#HF2037 - Select all PublicationPage
SELECT ppgID FROM PublicationPage WHERE pubID = :pubID ORDER BY ppgPositionOrder

#HF2037 - Select PublicationPage.ppgXML
SELECT ppgXML FROM PublicationPage WHERE ppgID = :ppgID

#HF2037 - Clear OfflineImage.ppgID
UPDATE OfflineImages SET ppgID = NULL, oimOrder = :oimOrder WHERE oimID = :oimID

#HF2037 - Update OfflineImage.oimRotation
UPDATE OfflineImages SET oimRotation = :oimRotation WHERE oimID = :oimID

#HF2040 - Select all Publication
SELECT pubID FROM Publication ORDER BY pubID

#HF2040 - Select all PublicationPage
SELECT ppgID FROM PublicationPage WHERE pubID = :pubID ORDER BY ppgPositionOrder

// ---- Colours, fonts and design styles (Zendavio.BrimeRel) -----------------------------------

#Read Colors
SELECT colID, colName, colModel, colSpace, colAlpha, colColorValue0, colColorValue1, colColorValue2,
  colColorValue3, colRGBPreview
FROM Colors ORDER BY colID

#Read Fonts
SELECT fonID, fonFamilyName, fonStyleName, fonDisplayName, fonFontPack, fonWPFFamily, fonWPFStyle,
  fonWPFWeight, fonWPFStretch
FROM Fonts ORDER BY fonID

#Read Picture
SELECT pic.picID, pic.picFileType, pic.picThumbFileType, COALESCE(pic.picHeight, 0) AS picHeight,
  COALESCE(pic.picWidth, 0) AS picWidth, COALESCE(pic.picThumbHeight, 0) AS picThumbHeight,
  COALESCE(pic.picThumbWidth, 0) AS picThumbWidth, thu.thuThumb
FROM Picture pic LEFT JOIN PicThumbs thu ON thu.picID = pic.picID
WHERE pic.picID = :picID

#Read Picture States
SELECT oimID, ppgID, oimState, oimQuality, picID FROM OfflineImages
WHERE oimDeleted = 0 AND %0:s

#Read DesignColors
SELECT dclID, colID FROM DesignColors WHERE degID = :degID ORDER BY dclID

#Read DesignColorVariants
SELECT dcv.dclID, dcv.dstID, dcv.colID FROM DesignColorVariants dcv
  JOIN DesignColors dcl ON dcl.dclID = dcv.dclID
WHERE dcl.degID = :degID
ORDER BY dcv.dclID, dcv.dstID

#Read DesignTextStyles
SELECT dtsID, dtsXID, fonID, fonIDFallback, dtsFontSize, dclID, dclIDBack, dtsUsage, dtsResizable,
  dtsAlign, dtsIndent, dtsLeftMargin, dtsRightMargin, dtsTopMargin, dtsBottomMargin, dtsLineSpacing
FROM DesignTextStyles WHERE degID = :degID ORDER BY dtsID

#Read DesignDefaults
SELECT degLineStrokeWidth, degLineStrokeColor, degRectStrokeWidth, degRectStrokeColor, degRectColor,
  degPictStrokeWidth, degPictStrokeColor, degTextStrokeWidth, degTextStrokeColor, degTextColor,
  degTextStyle
FROM Design WHERE degID = :degID

// ---- Image processing of the later version (009 BusLa.ImageProcessing and its threads) --------
// A new picture waits as ReadyToProcess for its thumbnails, or as Copied with oimCached 0 (only its
// file name stored) for the copy into the cache, after which ConfirmCopyToCache sets oimCached.

#SelectOldPictureWidth
SELECT picWidth FROM Picture WHERE picID = :picID

#SelectOldPictureHeight
SELECT picHeight FROM Picture WHERE picID = :picID

#SelectOldPictureHash
SELECT picHiResMD5 FROM Picture WHERE picID = :picID

#UpdatePictureFileInfo
UPDATE Picture SET picHiResFileDate = :picHiResFileDate, picHiResFileSize = :picHiResFileSize
WHERE picID = :picID

#UpdatePictureWidthHeight
UPDATE Picture SET picWidth = :picWidth, picHeight = :picHeight WHERE picID = :picID

// The rotation the picture's file asks for, on every image of the picture.
#ResetOfflineImageRotation
UPDATE OfflineImages SET oimRotation = :oimRotation WHERE picID = :picID

#ExistsThumb
SELECT picID FROM PicThumbs WHERE picID = :picID

#UpdateThumb
UPDATE PicThumbs SET thuThumb = :thuThumb, thuThumbFixed = :thuThumbFixed WHERE picID = :picID

#SelectAllImagesToCopy
SELECT oimID, oimOriginFileName FROM OfflineImages
WHERE oimState = %%_Copied AND oimCached = 0 AND oimDeleted = 0
ORDER BY oimID

#SelectImageToCopy
SELECT oim.oimFileName, oim.pubID, pic.picHiResFileDate, pic.picHiResFileSize
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimID = :oimID

#SelectAllImagesToThumbCreate
SELECT oimID, oimFileName FROM OfflineImages
WHERE oimDeleted = 0 AND (oimState = %%_ReadyToProcess OR (oimState = %%_Copied AND oimCached <> 0))
ORDER BY oimID

// Processed pictures whose thumbnails were made for other sizes than :ThumbSize (0: the size
// comes from the screens, not checked) and :ThumbSizeFixed; the size is that of the longer side.
#SelectAllImagesToThumbReCreate
SELECT oim.oimID, oim.oimFileName FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimDeleted = 0 AND oim.oimState IN (%%_Ready, %%_Changed) AND pic.picThumbFixedWidth IS NOT NULL
  AND ((CASE WHEN pic.picWidth > pic.picHeight THEN pic.picThumbFixedWidth ELSE pic.picThumbFixedHeight END) <> :ThumbSizeFixed
    OR (:ThumbSize > 0 AND (CASE WHEN pic.picWidth > pic.picHeight THEN pic.picThumbWidth ELSE pic.picThumbHeight END) <> :ThumbSize))
ORDER BY oim.oimID

#SelectImageToThumbCreate
SELECT oim.picID, oim.ppgID, pic.picHiResFileDate, pic.picHiResFileSize
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimID = :oimID

#SelectImagesToCheck
SELECT oim.oimID, oim.pubID, oim.picID, oim.ppgID, oim.oimFileName, oim.oimState,
  pic.picHiResFileDate, pic.picHiResFileSize, pic.picHiResMD5
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.pubID = :pubID AND oim.oimDeleted = 0
ORDER BY oim.oimID

// Pictures still to copy, to make thumbnails of and to make again (see the three scripts above),
// a row each.
#SelectRemainingCount
SELECT CAST(COUNT(*) AS INTEGER) AS CNT FROM OfflineImages
WHERE oimState = %%_Copied AND oimCached = 0 AND oimDeleted = 0
UNION ALL
SELECT CAST(COUNT(*) AS INTEGER) AS CNT FROM OfflineImages
WHERE oimDeleted = 0 AND (oimState = %%_ReadyToProcess OR (oimState = %%_Copied AND oimCached <> 0))
UNION ALL
SELECT CAST(COUNT(*) AS INTEGER) AS CNT FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimDeleted = 0 AND oim.oimState IN (%%_Ready, %%_Changed) AND pic.picThumbFixedWidth IS NOT NULL
  AND ((CASE WHEN pic.picWidth > pic.picHeight THEN pic.picThumbFixedWidth ELSE pic.picThumbFixedHeight END) <> :ThumbSizeFixed
    OR (:ThumbSize > 0 AND (CASE WHEN pic.picWidth > pic.picHeight THEN pic.picThumbWidth ELSE pic.picThumbHeight END) <> :ThumbSize))

#Select Hidden Publications
SELECT pubID FROM Publication WHERE pubHidden <> 0 ORDER BY pubID

// The copies in the cache (never the user's own files); a file another publication's image
// also names stays.
#Select Cached Publication Images
SELECT oim.oimFileName FROM OfflineImages oim
WHERE oim.pubID = :pubID AND oim.oimCached <> 0
  AND NOT EXISTS (SELECT 1 FROM OfflineImages o WHERE o.oimFileName = oim.oimFileName AND o.pubID <> oim.pubID)

#Select Deleted OfflineImages
SELECT oimID, picID FROM OfflineImages WHERE oimDeleted <> 0 ORDER BY oimID

// The image's copy in the cache (never the user's own file), unless another image names it too.
#Select FileName to delete
SELECT oim.oimFileName FROM OfflineImages oim
WHERE oim.oimID = :oimID AND oim.oimCached <> 0
  AND NOT EXISTS (SELECT 1 FROM OfflineImages o WHERE o.oimFileName = oim.oimFileName AND o.oimID <> oim.oimID)

// ---- Scripts of the later program version (009 BusLa, DataPublication, DesignStyles) --------
// A publication's own picture (its cover thumbnails, rendered as JPEG) is the Picture whose
// picParentID is the publication and whose picFileType is JPEG; page and template pictures are PNG.

#Read Publication defaults
SELECT pubDefaults FROM Publication WHERE pubID = :pubID

// Sizes of the product (mm) and of the inner and cover design pages. Without a cover size of its
// own a product's cover is its page size, and without a cover design the inner design's pages count.
#Read Publication
SELECT pub.pubID, pub.degIDInner, pub.degIDCover, pva.pvaBackSize,
  p.proPaperSizeX, p.proPaperSizeY,
  COALESCE(p.proCoverSizeX, p.proPaperSizeX) AS proCoverSizeX,
  COALESCE(p.proCoverSizeY, p.proPaperSizeY) AS proCoverSizeY,
  d.degPageWidth, d.degPageHeight,
  COALESCE(dc.degPageWidth, d.degPageWidth) AS degcPageWidth,
  COALESCE(dc.degPageHeight, d.degPageHeight) AS degcPageHeight
FROM Publication pub
  JOIN Product p ON p.proID = pub.proID
  JOIN Design d ON d.degID = pub.degIDInner
  LEFT JOIN Design dc ON dc.degID = pub.degIDCover
  LEFT JOIN ProductVariant pva ON pva.pvaID = pub.pvaID
WHERE pub.pubID = :pubID

#INSERT Publication Picture
INSERT INTO Picture (picID, picParentID, picFileType, picThumbFileType, relIDWWW)
VALUES (:picID, :picParentID, %%_piftJPEG, %%_piftJPEG, 1)

#Get Publication PicID
SELECT pic.picID FROM PublicationPage ppg
  JOIN Picture pic ON pic.picParentID = ppg.pubID AND pic.picFileType = %%_piftJPEG
WHERE ppg.ppgID = :ppgID

#Update Publication PicThumbs
UPDATE PicThumbs SET thuThumb = :thuThumb WHERE picID = :picID

#Update Publication PicThumbs fixed
UPDATE PicThumbs SET thuThumbFixed = :thuThumbFixed WHERE picID = :picID

#Update Publication Picture
UPDATE Picture SET picThumbWidth = :picThumbWidth, picThumbHeight = :picThumbHeight,
  picThumbFixedWidth = :picThumbFixedWidth, picThumbFixedHeight = :picThumbFixedHeight
WHERE picID = :picID

#GetPublicationThumbnail
SELECT thu.thuThumbFixed FROM Picture pic
  JOIN PicThumbs thu ON thu.picID = pic.picID
WHERE pic.picParentID = :pubID AND pic.picFileType = %%_piftJPEG AND thu.thuThumbFixed IS NOT NULL

#SelectPublicationsWithoutPublicationPicture
SELECT pub.pubID FROM Publication pub
WHERE NOT EXISTS (SELECT 1 FROM Picture pic WHERE pic.picParentID = pub.pubID AND pic.picFileType = %%_piftJPEG)
ORDER BY pub.pubID

// The publication's picture follows it to its new id.
#UpdatePublicationPictureID
UPDATE Picture SET picParentID = :newPicParentID
WHERE picParentID = :picParentID AND picFileType = %%_piftJPEG

// Layout pages with their templates; a page takes the first colour style of its template's design.
#Select LayoutPages info from
SELECT lpg.lpgPositionOrder, lpg.lpgLeftRight, lpg.pgtID,
  pgt.pgtPictureCount, pgt.pgtSuitable, pgt.pgtInteligence, pgt.ptxXML, dst.dstID, dst.dstXID
FROM LayoutPages lpg
  LEFT JOIN PageTemplate pgt ON pgt.pgtID = lpg.pgtID
  LEFT JOIN DesignStyle dst ON dst.dstID = (SELECT MIN(d.dstID) FROM DesignStyle d WHERE d.degID = pgt.degID)
WHERE lpg.layID = :layID AND lpg.lpgPositionOrder >= :lpgPositionOrder
ORDER BY lpg.lpgPositionOrder

#Read PublicationPages
SELECT ppgID, ppgPositionOrder, ppgLeftRight, ppgCover, ppgPictureCount, ppgLowQualityPictCount,
  ppgOverflowTextCount, ppgSuitable, ppgInteligence, ppgAutoVariants, ppgXML, pgtID, picID, dstID
FROM PublicationPage WHERE pubID = :pubID
ORDER BY ppgPositionOrder

// Pages with content, for their text boxes.
#Read PublicationPages XML plus
SELECT ppgID, ppgPositionOrder, ppgCover, dstID, ppgXML
FROM PublicationPage WHERE pubID = :pubID AND ppgXML IS NOT NULL
ORDER BY ppgPositionOrder

#Update PublicationPage AutoVariants
UPDATE PublicationPage SET ppgAutoVariants = :ppgAutoVariants WHERE ppgID = :ppgID

#Update PublicationPage ppgOverflowTextCount
UPDATE PublicationPage SET ppgOverflowTextCount = :ppgOverflowTextCount WHERE ppgID = :ppgID

#Read PictureThumb
SELECT thuThumb FROM PicThumbs WHERE picID = :picID

#SelectProductThumbnailByPicID
SELECT thuThumb FROM PicThumbs WHERE picID = :picID AND thuThumb IS NOT NULL

#SelectThemeThumbnailByPicID
SELECT thuThumb FROM PicThumbs WHERE picID = :picID AND thuThumb IS NOT NULL

// No prices are kept here: the variant with the fewest pages, NULL when the product has none.
#SelectCheapestProductVariant
SELECT MIN(pvaID) FROM ProductVariant
WHERE proID = :proID
  AND pvaPageCount = (SELECT MIN(pvaPageCount) FROM ProductVariant WHERE proID = :proID)

// Text fragment for SelectThemes (GetFormatted with the theme id).
#Select theme condition
AND t.theID = %0:s

// ---- Page templates and their thumbnails (one per variant, colour style and mirroring) ----

#Select PageTemplates
SELECT pgtID, pgtName, pgtPictureCount, pgtSuitable, pgtInteligence, ptxXML
FROM PageTemplate WHERE degID = :degID AND ptxXML IS NOT NULL
ORDER BY pgtOrder, pgtID

#Select design PageTemplate
SELECT pgtID FROM PageTemplate WHERE degID = :degID ORDER BY pgtOrder, pgtID

#Select PageTemplate info
SELECT pgtID, degID, pgtPictureCount, pgtSuitable, pgtInteligence, ptxXML
FROM PageTemplate WHERE pgtID = :pgtID

// Right page templates, fewest pictures first.
#Select right page PageTemplates
SELECT pgtID, pgtPictureCount FROM PageTemplate
WHERE degID = :degID AND pgtSuitable IN (%%_psRight, %%_Both)
ORDER BY pgtPictureCount, pgtOrder, pgtID

#GET PageTemplatePictures
SELECT picID FROM PageTemplatePictures WHERE pgtID = :pgtID

#DELETE PageTemplatePictures
DELETE FROM PageTemplatePictures WHERE pgtID = :pgtID

#DELETE PicThumbs
DELETE FROM PicThumbs WHERE picID = :picID

#DELETE Picture
DELETE FROM Picture WHERE picID = :picID

#INSERT PageTemplate PicThumbs
INSERT INTO PicThumbs (picID, thuThumb, relIDLocal) VALUES (:picID, :thuThumb, %%_None)

#INSERT PageTemplatePictures
INSERT INTO PageTemplatePictures (pgtID, dstID, ptpVariant, ptpMirror, picID)
VALUES (:pgtID, :dstID, :ptpVariant, :ptpMirror, :picID)

// The thumbnails of a design's templates; %0:s and %1:s are the condition scripts below.
#PTS Select PageTemplatePictures
SELECT pgt.pgtID, pgt.pgtName, pgt.pgtPictureCount, pgt.pgtSuitable, pgt.pgtInteligence,
  ptp.dstID, ptp.ptpVariant, ptp.ptpMirror, ptp.picID
FROM PageTemplatePictures ptp
  JOIN PageTemplate pgt ON pgt.pgtID = ptp.pgtID
WHERE pgt.degID = :degID %0:s %1:s
ORDER BY pgt.pgtOrder, pgt.pgtPictureCount, pgt.pgtID, ptp.dstID, ptp.ptpVariant, ptp.ptpMirror

#PTS Select PageTemplatePictures no doublepage page condition
AND pgt.pgtSuitable <> %%_psDoubleLeft

// One-side templates of the other side show their mirrored thumbnails.
#PTS Select PageTemplatePictures left page condition
AND ((ptp.ptpMirror = 0 AND pgt.pgtSuitable IN (%%_psLeft, %%_Both, %%_psDoubleLeft, %%_ForeLeftBackRight))
  OR (ptp.ptpMirror = 1 AND pgt.pgtSuitable = %%_ForeRightBackLeft))

#PTS Select PageTemplatePictures right page condition
AND ((ptp.ptpMirror = 0 AND pgt.pgtSuitable IN (%%_psRight, %%_Both, %%_ForeRightBackLeft))
  OR (ptp.ptpMirror = 1 AND pgt.pgtSuitable = %%_ForeLeftBackRight))

// colID: the style's variant of the design's first colour, shown as its swatch.
#Read DesignStyles
SELECT dst.dstID, dst.dstXID,
  (SELECT dcv.colID FROM DesignColorVariants dcv
   WHERE dcv.dstID = dst.dstID
     AND dcv.dclID = (SELECT MIN(v.dclID) FROM DesignColorVariants v WHERE v.dstID = dst.dstID)) AS colID
FROM DesignStyle dst WHERE dst.degID = :degID
ORDER BY dst.dstID

#Read DesignStyle.dstXID by dstID
SELECT dstXID FROM DesignStyle WHERE dstID = :dstID

#CommitDesignUpdate
UPDATE Design SET relIDLocal = relIDWWW WHERE degID = :degID

// ---- Publications (DatabaseAccess, Publication) ---------------------------------------------

#SelectPublication by ID
SELECT pub.pubID, pub.pubName, pub.pubCreated, pub.pubState, pub.proID, COALESCE(pub.pvaID, 0) AS pvaID,
  pub.theID, ppu.ppuPublicGUID, ppu.ppuAuthorGUID,
  (SELECT lorValue FROM Localization l WHERE l.lorID = t.lorIDName AND l.lngID = lng.lngID) AS ThemeName
FROM Publication pub
  JOIN Theme t ON t.theID = pub.theID
  LEFT JOIN PublishedPublication ppu ON ppu.pubID = pub.pubID,
  Language lng
WHERE pub.pubID = :pubID AND (lng.lngID = :lngID OR (:lngID = -1 AND lng.lngDefault = 1))

#SelectPublicationName
SELECT pubName FROM Publication WHERE pubID = :pubID

#SelectAllPublications
SELECT pubID FROM Publication ORDER BY pubID

#SelectUnhiddenPublications
SELECT pubID FROM Publication WHERE pubHidden = 0 ORDER BY pubID

// Publications being made here (not yet ordered), as SelectPublicationsForUpload.
#SelectCreatedPublications
SELECT pubID FROM Publication
WHERE pubHidden = 0 AND pubState = %%_psInProgress
ORDER BY pubID

// Publications made here that have no public id yet (local ids are negative), oldest first.
#Select Publications with local pubID
SELECT pubID FROM Publication WHERE pubID < 0 ORDER BY pubID DESC

#Reopen Publication Images
UPDATE OfflineImages SET oimDeleted = 0 WHERE pubID = :pubID

// ---- Offline images (AlbumPicture, AlbumPictureList, PublicationUploadWorker) ---------------

#Select OfflineImage by ID
SELECT oim.oimID, oim.picID, oim.ppgID, oim.oimFileName, oim.oimCached, oim.oimRotation, oim.oimState,
  pic.picWidth, pic.picHeight, pic.picHiResFileDate, pic.picHiResFileSize, thu.thuThumbFixed
FROM OfflineImages oim
  JOIN Picture pic ON pic.picID = oim.picID
  LEFT JOIN PicThumbs thu ON thu.picID = oim.picID
WHERE oim.oimID = :oimID

#SelectImagesStatesByPubID
SELECT oimID, oimState, ppgID FROM OfflineImages WHERE pubID = :pubID AND oimDeleted = 0

#Set OfflineImage.oimDeleted
UPDATE OfflineImages SET oimDeleted = :oimDeleted WHERE oimID = :oimID

#Select OfflineImage oimQuality
SELECT oimQuality FROM OfflineImages WHERE oimID = :oimID

#Update OfflineImage oimQuality
UPDATE OfflineImages SET oimQuality = :oimQuality WHERE oimID = :oimID

// A copy, unplaced at the end, in another publication; an upload is per publication, so an
// uploaded picture is ready to be uploaded again there.
#Duplicate OfflineImage from
INSERT INTO OfflineImages (oimID, oimGUID, pubID, picID, ppgID, oimIDSrc, oimFileName, oimOriginFileName,
  oimOrder, oimRotation, oimState, oimQuality, oimCached, oimDeleted, oimUploadedSize)
SELECT :oimID, :oimGUID, :pubID, src.picID, NULL, src.oimID, src.oimFileName, src.oimOriginFileName,
  (SELECT COALESCE(MAX(o.oimOrder), 0) + 1 FROM OfflineImages o WHERE o.pubID = :pubID AND o.ppgID IS NULL),
  src.oimRotation, CASE WHEN src.oimState = %%_Uploaded THEN %%_Processed ELSE src.oimState END,
  src.oimQuality, src.oimCached, 0, 0
FROM OfflineImages src WHERE src.oimID = :oimIDSrc

// The placed pictures of a publication sent already (the others are SelectImagesToUpload).
#SelectAlreadyUploadedImages
SELECT CAST(COUNT(*) AS INTEGER) AS ImagesCount, SUM(pic.picHiResFileSize) AS ImagesSize
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.pubID = :pubID AND oim.ppgID IS NOT NULL AND oim.oimDeleted = 0
  AND oim.oimState = %%_Uploaded

// ---- Texts, XPS text boxes and their fonts --------------------------------------------------

#Select UnplacedTexts
SELECT utxID, utxText FROM UnplacedTexts WHERE pubID = :pubID ORDER BY utxID

#Insert UnplacedTexts
INSERT INTO UnplacedTexts (utxID, pubID, utxText) VALUES (:utxID, :pubID, :utxText)

#Delete UnplacedTexts
DELETE FROM UnplacedTexts WHERE utxID = :utxID

#Delete All PublicationXPS
DELETE FROM PublicationXPS WHERE pubID = :pubID

#Delete All PublicationXPSFonts
DELETE FROM PublicationXPSFonts WHERE pubID = :pubID

#Select PublicationXPS
SELECT pxpGUID FROM PublicationXPS WHERE pubID = :pubID AND ppgID = :ppgID AND pxpGUID = :pxpGUID

#Insert PublicationXPS
INSERT INTO PublicationXPS (pubID, ppgID, pxpGUID, pxpFile) VALUES (:pubID, :ppgID, :pxpGUID, :pxpFile)

#Update PublicationXPS
UPDATE PublicationXPS SET pxpFile = :pxpFile WHERE pubID = :pubID AND ppgID = :ppgID AND pxpGUID = :pxpGUID

#Insert Publication XPSFont
INSERT INTO PublicationXPSFonts (pubID, ppgID, pxfGUID, xfoHash) VALUES (:pubID, :ppgID, :pxfGUID, :xfoHash)

#Delete Publication XPSFonts
DELETE FROM PublicationXPSFonts WHERE pubID = :pubID AND ppgID = :ppgID AND pxfGUID = :pxfGUID

#Select XPSFont
SELECT xfoHash FROM XPSFonts WHERE xfoHash = :xfoHash

#Insert XPSFont
INSERT INTO XPSFonts (xfoHash, xfoFile) VALUES (:xfoHash, :xfoFile)

#Delete Unused XPSFonts
DELETE FROM XPSFonts
WHERE NOT EXISTS (SELECT 1 FROM PublicationXPSFonts pxf WHERE pxf.xfoHash = XPSFonts.xfoHash)

#Select XPSFonts
SELECT xfoHash FROM XPSFonts ORDER BY xfoHash

#Set All XPSFont Installed
UPDATE XPSFonts SET xfoInstalled = 1

#Set XPSFont NotInstalled
UPDATE XPSFonts SET xfoInstalled = 0 WHERE xfoHash = :xfoHash

#Select Missing Files
SELECT oim.picID, oim.oimFileName, pic.picHiResMD5 FROM OfflineImages oim
  JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.pubID = :pubID AND oim.oimDeleted = 0 AND oim.oimState = %%_FileNotFound

#UpdateOfflineImageFilename
UPDATE OfflineImages SET oimFileName = :oimFileName WHERE picID = :picID

// ---- Published books, monitors, design releases (CallaViaUtilities) --------------------------

#Read PublishedPublication.GUIDs
SELECT ppuPublicGUID, ppuAuthorGUID FROM PublishedPublication WHERE pubID = :pubID

// After the web service has removed the book, so a failed call keeps the local record.
#Delete Published Publication
DELETE FROM PublishedPublication WHERE pubID = :pubID

#Delete Monitors
DELETE FROM Monitors

#Insert Monitor
INSERT INTO Monitors (monOrder, monWidth, monHeight) VALUES (:monOrder, :monWidth, :monHeight)

// The newest web release of the designs known here (0 without designs); the web service
// answers with the designs released after it.
#GetMaxDesignRelease
SELECT COALESCE(MAX(relIDWWW), 0) FROM Design

#UpdateDesignVersion
UPDATE Design SET relIDWWW = :relIDWWW WHERE degID = :degID

// A preinstalled design package (designdata<ID>-<release>) is installed when the base data
// are at its release or later: one row always, NULL when they are older (or not installed).
#Verify preinstalled design release
SELECT MAX(relID) FROM "RELEASE" WHERE relID >= :relIDWWW

// ---- Publications and pages of the later editor (PublicationOperation, album browser) --------

#Debug read Publication info
SELECT pubID, degIDInner, degIDCover FROM Publication WHERE pubID = :pubID

// The pictures whose processing failed block the order of the publication.
#Read error images
SELECT oimID, oimFileName FROM OfflineImages
WHERE pubID = :pubID AND oimDeleted = 0 AND oimState = %%_ProcessingError
ORDER BY oimOrder

#Select pubID,picID from OfflineImage
SELECT pubID, picID FROM OfflineImages WHERE oimID = :oimID

#Update OfflineImage.ppgID
UPDATE OfflineImages SET ppgID = :ppgID WHERE oimID = :oimID

#CVS Update Page.dstID
UPDATE PublicationPage SET dstID = :dstID WHERE ppgID = :ppgID

#Clean PublicationPage.ppgLowQualityPictCount
UPDATE PublicationPage SET ppgLowQualityPictCount = 0 WHERE ppgID = :ppgID

// The publication takes the product, theme, designs and resolution of its new theme.
#Transform Publication
UPDATE Publication SET proID = :proID, pvaID = :pvaID, theID = :theID, degIDInner = :degIDInner,
  degIDCover = :degIDCover, pubResolution = :pubResolution
WHERE pubID = :pubID

// Inner pages from a position up to (not including) the last page :ppgID, which stays.
#Select PublicationPages from
SELECT ppgID, ppgPositionOrder FROM PublicationPage
WHERE pubID = :pubID AND ppgCover = 0 AND ppgPositionOrder >= :ppgPositionOrder
  AND ppgPositionOrder < (SELECT p.ppgPositionOrder FROM PublicationPage p WHERE p.ppgID = :ppgID)
ORDER BY ppgPositionOrder

// The pictures placed on those pages.
#Select Images at pages from
SELECT oim.oimID, oim.ppgID FROM OfflineImages oim
  JOIN PublicationPage ppg ON ppg.ppgID = oim.ppgID
WHERE ppg.pubID = :pubID AND ppg.ppgCover = 0 AND ppg.ppgPositionOrder >= :ppgPositionOrder
  AND ppg.ppgPositionOrder < (SELECT p.ppgPositionOrder FROM PublicationPage p WHERE p.ppgID = :ppgID)
ORDER BY ppg.ppgPositionOrder, oim.oimOrder

// A page with its thumbnail picture (Firebird: "::name" is a block variable).
#Delete page and thumb
EXECUTE BLOCK (ppgID INTEGER = :ppgID) AS
BEGIN
  DELETE FROM PicThumbs WHERE picID = (SELECT picID FROM PublicationPage WHERE ppgID = ::ppgID);
  DELETE FROM Picture WHERE picID = (SELECT picID FROM PublicationPage WHERE ppgID = ::ppgID);
  DELETE FROM PublicationPage WHERE ppgID = ::ppgID;
END

// ---- Undo steps of the later editor -----------------------------------------------------------

#UNDO Get Publication
SELECT pubID, proID, pvaID, theID, degIDInner, degIDCover, pubResolution FROM Publication WHERE pubID = :pubID

#UNDO TransformPublication
UPDATE Publication SET proID = :proID, pvaID = :pvaID, theID = :theID, degIDInner = :degIDInner,
  degIDCover = :degIDCover, pubResolution = :pubResolution
WHERE pubID = :pubID

#UNDO Get PublicationPage
SELECT ppgID, ppgPictureCount, ppgSuitable, ppgInteligence, pgtID, ppgAutoVariants, dstID, ppgXML
FROM PublicationPage WHERE ppgID = :ppgID

// The page's XML is written again when its spread is saved.
#UNDO ChangeTemplateStep PublicationPage
UPDATE PublicationPage SET ppgPictureCount = :ppgPictureCount, ppgSuitable = :ppgSuitable,
  ppgInteligence = :ppgInteligence, pgtID = :pgtID, ppgAutoVariants = :ppgAutoVariants, dstID = :dstID
WHERE ppgID = :ppgID

#UNDO ChangeTemplateImages OfflineImages
UPDATE OfflineImages SET ppgID = :ppgID WHERE oimID = :oimID

#UNDO CPV Get PublicationPage
SELECT ppgID, pubID, ppgPositionOrder, ppgLeftRight, ppgCover, ppgPictureCount, ppgSuitable,
  ppgInteligence, picID, pgtID, dstID, ppgAutoVariants, ppgXML
FROM PublicationPage WHERE ppgID = :ppgID

#UNDO update OflineImage ppgID
UPDATE OfflineImages SET ppgID = :ppgID WHERE oimID = :oimID

#UNDO Update OfflineImage.oimRotation
UPDATE OfflineImages SET oimRotation = :oimRotation WHERE oimID = :oimID

#UNDO select PageXML,AutoVariants by ppgID
SELECT ppgXML, ppgAutoVariants FROM PublicationPage WHERE ppgID = :ppgID
