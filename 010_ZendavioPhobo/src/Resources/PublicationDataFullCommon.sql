// Data package of an ordered publication: its header, pages and the pictures placed on them
// (ReplicationPackage.Create "PublicationDataFull" from Zendavio.Phobo.BusLa.Resources, parameter :pubID).
// The picture files themselves go up one by one (PublicationImagesUpload).

#ReplicationPackageConfig
<?xml version="1.0" encoding="utf-8"?>
<ReplicationPackageConfig>
  <DataTables>
    <DataTable Name="Publication" PrimaryKey="pubID" ScriptName="Publication" WithDelete="false" />
    <DataTable Name="PublicationPage" PrimaryKey="ppgID" ScriptName="PublicationPage" WithDelete="false" />
    <DataTable Name="OfflineImages" PrimaryKey="oimID" ScriptName="OfflineImages" WithDelete="false" />
    <DataTable Name="Picture" PrimaryKey="picID" ScriptName="Picture" WithDelete="false" />
  </DataTables>
</ReplicationPackageConfig>

#Publication
SELECT pubID, pubName, pubState, pubPublicationType, pubResolution, pubCreated, proID, pvaID, theID,
  degIDInner, degIDCover, lngID
FROM Publication WHERE pubID = :pubID

#PublicationPage
SELECT ppgID, pubID, ppgPositionOrder, ppgLeftRight, ppgCover, ppgSuitable, ppgInteligence,
  ppgPictureCount, ppgXML, pgtID, dstID
FROM PublicationPage WHERE pubID = :pubID

#OfflineImages
SELECT oimID, oimGUID, pubID, picID, ppgID, oimOrder, oimRotation
FROM OfflineImages WHERE pubID = :pubID AND ppgID IS NOT NULL AND oimDeleted = 0

#Picture
SELECT pic.picID, pic.picFileType, pic.picWidth, pic.picHeight, pic.picResolutionX, pic.picResolutionY,
  pic.picHiResFileSize, pic.picHiResMD5
FROM Picture pic
WHERE pic.picID IN (SELECT picID FROM OfflineImages WHERE pubID = :pubID AND ppgID IS NOT NULL AND oimDeleted = 0)
