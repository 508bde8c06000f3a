// Data package of a publication's header, sent to the web service before ordering
// (ReplicationPackage.Create "PublicationDataShort" from Zendavio.Phobo.BusLa.Resources, parameter :pubID).

#ReplicationPackageConfig
<?xml version="1.0" encoding="utf-8"?>
<ReplicationPackageConfig>
  <DataTables>
    <DataTable Name="Publication" PrimaryKey="pubID" ScriptName="Publication" WithDelete="false" />
  </DataTables>
</ReplicationPackageConfig>

#Publication
SELECT pubID, pubName, pubState, pubPublicationType, pubResolution, pubCreated, proID, pvaID, theID,
  degIDInner, degIDCover, lngID
FROM Publication WHERE pubID = :pubID
