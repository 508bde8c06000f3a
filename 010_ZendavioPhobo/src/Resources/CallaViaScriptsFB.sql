// Firebird scripts of the Phobo database (resource Zendavio.Phobo.Resources.CallaViaScriptsFB.sql);
// see CallaViaScriptsCommon.sql. In EXECUTE BLOCK bodies "::name" is a block variable.

// No row while the database has no release, i.e. before the base data are installed.
#GetCurrentRelease
SELECT FIRST 1 relID FROM "RELEASE" ORDER BY relID DESC

// A publication gets its public id: its pages and pictures go with it.
#UpdatePublicationID
EXECUTE BLOCK (pubID INTEGER = :pubID, newPubID INTEGER = :newPubID) AS
BEGIN
  UPDATE Publication SET pubID = ::newPubID WHERE pubID = ::pubID;
  UPDATE PublicationPage SET pubID = ::newPubID WHERE pubID = ::pubID;
  UPDATE OfflineImages SET pubID = ::newPubID WHERE pubID = ::pubID;
END

// A closed publication is made again under a new local id and can be edited.
#ReOpen Publication
EXECUTE BLOCK (pubID INTEGER = :pubID, pubIDNew INTEGER = :pubIDNew) AS
BEGIN
  UPDATE Publication SET pubID = ::pubIDNew, pubState = %%_psInProgress WHERE pubID = ::pubID;
  UPDATE PublicationPage SET pubID = ::pubIDNew WHERE pubID = ::pubID;
  UPDATE OfflineImages SET pubID = ::pubIDNew WHERE pubID = ::pubID;
END

// Pages at and after a position, with their thumbnails.
#Delete Pages
EXECUTE BLOCK (pubID INTEGER = :pubID, ppgPositionOrder INTEGER = :ppgPositionOrder) AS
BEGIN
  DELETE FROM PicThumbs WHERE picID IN
    (SELECT picID FROM PublicationPage WHERE pubID = ::pubID AND ppgPositionOrder >= ::ppgPositionOrder);
  DELETE FROM Picture WHERE picID IN
    (SELECT picID FROM PublicationPage WHERE pubID = ::pubID AND ppgPositionOrder >= ::ppgPositionOrder);
  DELETE FROM PublicationPage WHERE pubID = ::pubID AND ppgPositionOrder >= ::ppgPositionOrder;
END

// Raises the user exception ERROR when the picture is on a page already.
#Place OfflineImage
EXECUTE BLOCK (oimID INTEGER = :oimID, ppgID INTEGER = :ppgID, oimOrder INTEGER = :oimOrder) AS
BEGIN
  UPDATE OfflineImages SET ppgID = ::ppgID, oimOrder = ::oimOrder WHERE oimID = ::oimID AND ppgID IS NULL;
  IF (ROW_COUNT = 0) THEN EXCEPTION ERROR 'The picture is placed already.';
END

#SelectImageForThumbCreation
SELECT FIRST 1 oim.oimID, oim.oimGUID, oim.picID, oim.oimFileName, oim.oimOriginFileName,
  pic.picHiResFileSize, pic.picHiResFileDate
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimState IN (%%_Checking, %%_Copied)
ORDER BY oim.oimID

#SelectImageForCopyToCache
SELECT FIRST 1 oim.oimID, oim.picID, oim.oimFileName, oim.oimOriginFileName,
  pic.picHiResFileSize, pic.picHiResFileDate
FROM OfflineImages oim JOIN Picture pic ON pic.picID = oim.picID
WHERE oim.oimState = %%_Copying
ORDER BY oim.oimID

// A template for a right page with room for the pictures, the smallest that fits first.
#Select best PageTemplate by pgtPictureCount
SELECT FIRST 1 pgtID FROM PageTemplate
WHERE degID = :degID AND pgtSuitable IN (%%_psRight, %%_Both)
ORDER BY CASE WHEN pgtPictureCount >= :pgtPictureCount THEN 0 ELSE 1 END,
  ABS(pgtPictureCount - :pgtPictureCount), pgtOrder, pgtID

// ---- Image processing of the later version (009 BusLa); see CallaViaScriptsCommon.sql ----------

// Locks the image's row until the transaction ends.
#Lock OfflineImage
SELECT oimID FROM OfflineImages WHERE oimID = :oimID WITH LOCK

// The thumbnail size for the largest screen (Monitors), at most the picture's longer side and at
// least :ThumbSizeFixed; :ThumbSizeFixed while no screen is stored.
#SelectOptimizedOfflineImageThumbSize
SELECT CAST(MAXVALUE(CAST(:ThumbSizeFixed AS INTEGER),
  MINVALUE(COALESCE((SELECT MAX(MAXVALUE(monWidth, monHeight)) FROM Monitors), CAST(:ThumbSizeFixed AS INTEGER)),
    MAXVALUE(pic.picWidth, pic.picHeight))) AS INTEGER) AS ThumbSize
FROM Picture pic WHERE pic.picID = :picID

// A publication with its pages, images and their pictures; a picture another publication's image
// also uses stays.
#Delete Publication
EXECUTE BLOCK (pubID INTEGER = :pubID) AS
BEGIN
  DELETE FROM PicThumbs WHERE picID IN (SELECT picID FROM PublicationPage WHERE pubID = ::pubID);
  DELETE FROM Picture WHERE picID IN (SELECT picID FROM PublicationPage WHERE pubID = ::pubID);
  DELETE FROM PublicationPage WHERE pubID = ::pubID;
  DELETE FROM PicThumbs WHERE picID IN (SELECT picID FROM OfflineImages WHERE pubID = ::pubID)
    AND NOT EXISTS (SELECT 1 FROM OfflineImages o WHERE o.picID = PicThumbs.picID AND o.pubID <> ::pubID);
  DELETE FROM Picture WHERE picID IN (SELECT picID FROM OfflineImages WHERE pubID = ::pubID)
    AND NOT EXISTS (SELECT 1 FROM OfflineImages o WHERE o.picID = Picture.picID AND o.pubID <> ::pubID);
  DELETE FROM OfflineImages WHERE pubID = ::pubID;
  DELETE FROM UnplacedTexts WHERE pubID = ::pubID;
  DELETE FROM PublicationXPS WHERE pubID = ::pubID;
  DELETE FROM PublishedPublication WHERE pubID = ::pubID;
  DELETE FROM Publication WHERE pubID = ::pubID;
END

// ---- Scripts of the later program version -----------------------------------------------------

// The links to a publication published on the web site, made or replaced.
#Update Published Publication
UPDATE OR INSERT INTO PublishedPublication (pubID, ppuPublicGUID, ppuAuthorGUID)
VALUES (:pubID, :ppuPublicGUID, :ppuAuthorGUID)
MATCHING (pubID)
