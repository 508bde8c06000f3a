/*
 * Declares the schema version this program expects, the list of Phobo hotfix ids, and
 * PhoboDatabaseInfo, whose FillFields registers the database's columns by name. Each column gets a
 * DBFieldStructure with a DBTypes value and a boolean, and each VarChar or Char column also a
 * length; no other type is given one. The version enum and the hotfix enum meet at one number: the
 * last hotfix id equals sqlVersion. Columns are registered in groups by the prefix of their names,
 * and no name is registered twice.
 */
using Zendavio.Common.Data;

namespace Zendavio.SQL.Calroren
{
  /// <summary>
  /// Version of the Phobo database this program expects (I_Version.verVersion); the schema
  /// (Zendavio.Phobo.sql.Database.sql) creates its version row at this number.
  /// </summary>
  public enum enSQLVer
  {
    /// <summary>
    /// Equal to the highest hotfix id below (2040); when a hotfix is added, the two values stop
    /// matching unless this one is raised too.
    /// </summary>
    sqlVersion = 2040
  }

  /// <summary>
  /// Hotfixes of the Phobo database: value = hotfix id, name without its "hf_" prefix = the
  /// DatabaseHotfix name of the class that applies it.
  /// </summary>
  public enum enHotFixes
  {
    /// <summary>
    /// Ids rise with each member but are not consecutive (2016 is followed by 2018, 2019 by 2022),
    /// so code must not step from one hotfix to the next by adding one.
    /// </summary>
    hf_20070724PK = 2015,
    hf_20070726PK = 2016,
    hf_20070730PK = 2018,
    hf_20070801PK = 2019,
    hf_20070828PK = 2022,
    hf_20070910PK = 2026,
    hf_20070916PK = 2028,
    hf_20070922PK = 2031,
    hf_20071024PK = 2035,
    hf_20071026PK = 2037,
    /// <summary>
    /// The last and highest id, the same number as enSQLVer.sqlVersion.
    /// </summary>
    hf_20071127PK = 2040
  }

  /// <summary>
  /// Description of the Phobo database: every column of the schema, so that a parameter named
  /// after a column (or given a column as its prototype) gets that column's type and size.
  /// Its assembly also carries the upgrade archive (the resource ending in hotfixes.zip).
  /// </summary>
  public class PhoboDatabaseInfo : DBDatabaseDescription
  {
    public PhoboDatabaseInfo()
    {
      databaseName = "Phobo";
    }

    /// <summary>
    /// Names must match the schema's spelling exactly, pgtInteligence and ppgInteligence included,
    /// because a parameter finds its column type through this name.
    /// </summary>
    protected override void FillFields()
    {
      // verVersion is the column that holds the number enSQLVer.sqlVersion names.
      AddField("verVersion", new DBFieldStructure(DBTypes.Int, false));
      AddField("verTriggerVersion", new DBFieldStructure(DBTypes.Int, false));
      // 32 characters fit an MD5 hash as hex text: 16 bytes at two digits each, as
      // ConvertUtils.BytesToHexString produces; picHiResMD5 and xfoHash use the same length.
      AddField("verTriggerMD5", new DBFieldStructure(DBTypes.VarChar, true, 32));
      AddField("verDBGUID", new DBFieldStructure(DBTypes.VarChar, true, 32));
      AddField("hotID", new DBFieldStructure(DBTypes.Int, false));
      AddField("hotName", new DBFieldStructure(DBTypes.VarChar, true, 50));
      AddField("hotBase", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("relID", new DBFieldStructure(DBTypes.Int, false));
      AddField("relName", new DBFieldStructure(DBTypes.VarChar, true, 50));
      AddField("relDate", new DBFieldStructure(DBTypes.DateTime, true));
      AddField("lngID", new DBFieldStructure(DBTypes.Int, true));
      // lngISOCode is the only VarChar of 10, so parameters named after it get that size.
      AddField("lngISOCode", new DBFieldStructure(DBTypes.VarChar, false, 10));
      AddField("lngName", new DBFieldStructure(DBTypes.VarChar, true, 50));
      AddField("lngDefault", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("lorID", new DBFieldStructure(DBTypes.Int, false));
      // lorValue, oimFileName and oimOriginFileName share the length 1000; only utxText is longer.
      AddField("lorValue", new DBFieldStructure(DBTypes.VarChar, true, 1000));
      AddField("proID", new DBFieldStructure(DBTypes.Int, false));
      AddField("proState", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("proKind", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("proPublicationType", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("proCoverType", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("proSizeType", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("proPaperSizeX", new DBFieldStructure(DBTypes.Int, true));
      AddField("proPaperSizeY", new DBFieldStructure(DBTypes.Int, true));
      // proNote is the only column given 250.
      AddField("proNote", new DBFieldStructure(DBTypes.VarChar, true, 250));
      AddField("proOrder", new DBFieldStructure(DBTypes.Int, false));
      // Columns named with another group's prefix (picID, lorIDName, lorIDDescription) sit here
      // among the pro columns; since each name is registered once, picID is not repeated with the
      // later pic columns.
      AddField("picID", new DBFieldStructure(DBTypes.Int, true));
      AddField("lorIDName", new DBFieldStructure(DBTypes.Int, true));
      AddField("lorIDDescription", new DBFieldStructure(DBTypes.Int, true));
      AddField("pvaID", new DBFieldStructure(DBTypes.Int, true));
      AddField("pvaPageCount", new DBFieldStructure(DBTypes.Int, false));
      AddField("degID", new DBFieldStructure(DBTypes.Int, false));
      AddField("degName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("degPublicationType", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("degResolution", new DBFieldStructure(DBTypes.Int, false));
      AddField("degPageWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("degPageHeight", new DBFieldStructure(DBTypes.Int, true));
      AddField("relIDLocal", new DBFieldStructure(DBTypes.Int, true));
      AddField("relIDWWW", new DBFieldStructure(DBTypes.Int, true));
      // Line, Rect, Pict and Text each have a StrokeWidth and StrokeColor column, Rect and Text
      // also a colour column, and Text a style; all of them are Int.
      AddField("degLineStrokeWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("degLineStrokeColor", new DBFieldStructure(DBTypes.Int, true));
      AddField("degRectStrokeWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("degRectStrokeColor", new DBFieldStructure(DBTypes.Int, true));
      AddField("degRectColor", new DBFieldStructure(DBTypes.Int, true));
      AddField("degPictStrokeWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("degPictStrokeColor", new DBFieldStructure(DBTypes.Int, true));
      AddField("degTextStrokeWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("degTextStrokeColor", new DBFieldStructure(DBTypes.Int, true));
      AddField("degTextColor", new DBFieldStructure(DBTypes.Int, true));
      AddField("degTextStyle", new DBFieldStructure(DBTypes.Int, true));
      AddField("theID", new DBFieldStructure(DBTypes.Int, false));
      AddField("degIDInner", new DBFieldStructure(DBTypes.Int, false));
      AddField("degIDCover", new DBFieldStructure(DBTypes.Int, true));
      AddField("theOrder", new DBFieldStructure(DBTypes.Int, false));
      AddField("tpiID", new DBFieldStructure(DBTypes.Int, false));
      AddField("tpiOrder", new DBFieldStructure(DBTypes.Int, false));
      AddField("layID", new DBFieldStructure(DBTypes.Int, false));
      AddField("layCover", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("layPageCount", new DBFieldStructure(DBTypes.Int, false));
      // lpgPositionOrder and lpgLeftRight use the same types as ppgPositionOrder and ppgLeftRight
      // further down; pgtPictureCount, pgtSuitable and pgtInteligence likewise match their ppg
      // counterparts.
      AddField("lpgID", new DBFieldStructure(DBTypes.Int, false));
      AddField("lpgPositionOrder", new DBFieldStructure(DBTypes.Int, false));
      AddField("lpgLeftRight", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("pgtID", new DBFieldStructure(DBTypes.Int, true));
      AddField("pgtName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("pgtOrder", new DBFieldStructure(DBTypes.Int, false));
      AddField("pgtPictureCount", new DBFieldStructure(DBTypes.Int, false));
      AddField("pgtSuitable", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("pgtInteligence", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("picIDMirror", new DBFieldStructure(DBTypes.Int, true));
      // XML and file payloads (ptxXML, pubDefaults, ppgXML, pxpFile, xfoFile) are Image columns,
      // like the thumbnails.
      AddField("ptxXML", new DBFieldStructure(DBTypes.Image, true));
      AddField("dstID", new DBFieldStructure(DBTypes.Int, true));
      AddField("dstXID", new DBFieldStructure(DBTypes.Int, false));
      AddField("dstName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      // A colour has four Int value columns, numbered 0 to 3, beside its SmallInt model, space and
      // alpha; colRGBPreview is a separate Int.
      AddField("colID", new DBFieldStructure(DBTypes.Int, true));
      AddField("colName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("colModel", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("colSpace", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("colAlpha", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("colColorValue0", new DBFieldStructure(DBTypes.Int, false));
      AddField("colColorValue1", new DBFieldStructure(DBTypes.Int, false));
      AddField("colColorValue2", new DBFieldStructure(DBTypes.Int, false));
      AddField("colColorValue3", new DBFieldStructure(DBTypes.Int, false));
      AddField("colRGBPreview", new DBFieldStructure(DBTypes.Int, true));
      AddField("fonID", new DBFieldStructure(DBTypes.Int, false));
      AddField("fonFamilyName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("fonStyleName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("fonDisplayName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("fonFontPack", new DBFieldStructure(DBTypes.SmallInt, false));
      // The fonWPF columns keep family, style, weight and stretch as text, family at 100
      // characters and the others at 50.
      AddField("fonWPFFamily", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("fonWPFStyle", new DBFieldStructure(DBTypes.VarChar, true, 50));
      AddField("fonWPFWeight", new DBFieldStructure(DBTypes.VarChar, true, 50));
      AddField("fonWPFStretch", new DBFieldStructure(DBTypes.VarChar, true, 50));
      AddField("dclID", new DBFieldStructure(DBTypes.Int, true));
      AddField("dtsID", new DBFieldStructure(DBTypes.Int, false));
      AddField("dtsXID", new DBFieldStructure(DBTypes.Int, false));
      AddField("fonIDFallback", new DBFieldStructure(DBTypes.Int, true));
      // The dts font size, indent, margins and line spacing are Int; only dtsUsage, dtsResizable
      // and dtsAlign are SmallInt.
      AddField("dtsFontSize", new DBFieldStructure(DBTypes.Int, false));
      AddField("dclIDBack", new DBFieldStructure(DBTypes.Int, true));
      AddField("dtsUsage", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("dtsResizable", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("dtsAlign", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("dtsIndent", new DBFieldStructure(DBTypes.Int, false));
      AddField("dtsLeftMargin", new DBFieldStructure(DBTypes.Int, false));
      AddField("dtsRightMargin", new DBFieldStructure(DBTypes.Int, false));
      AddField("dtsTopMargin", new DBFieldStructure(DBTypes.Int, false));
      AddField("dtsBottomMargin", new DBFieldStructure(DBTypes.Int, false));
      AddField("dtsLineSpacing", new DBFieldStructure(DBTypes.Int, true));
      AddField("gurID", new DBFieldStructure(DBTypes.Int, false));
      // gurGUID is the only fixed-length Char column; its 40 characters match the VarChar length
      // of pxpGUID, pxfGUID and the two ppu GUID columns.
      AddField("gurGUID", new DBFieldStructure(DBTypes.Char, false, 40));
      AddField("gurName", new DBFieldStructure(DBTypes.VarChar, true, 100));
      AddField("pubID", new DBFieldStructure(DBTypes.Int, false));
      AddField("pubName", new DBFieldStructure(DBTypes.VarChar, false, 50));
      AddField("pubState", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("pubPublicationType", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("pubResolution", new DBFieldStructure(DBTypes.Int, false));
      // relDate, pubCreated, pubUploaded and picHiResFileDate are the only DateTime columns.
      AddField("pubCreated", new DBFieldStructure(DBTypes.DateTime, false));
      AddField("pubUploaded", new DBFieldStructure(DBTypes.DateTime, true));
      AddField("pubHidden", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("pubDefaults", new DBFieldStructure(DBTypes.Image, true));
      AddField("ppgID", new DBFieldStructure(DBTypes.Int, true));
      AddField("ppgPositionOrder", new DBFieldStructure(DBTypes.Int, false));
      AddField("ppgLeftRight", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("ppgCover", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("ppgSuitable", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("ppgInteligence", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("ppgPictureCount", new DBFieldStructure(DBTypes.Int, false));
      AddField("ppgLowQualityPictCount", new DBFieldStructure(DBTypes.Int, false));
      AddField("ppgOverflowTextCount", new DBFieldStructure(DBTypes.Int, false));
      AddField("ppgAutoVariants", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("ppgXML", new DBFieldStructure(DBTypes.Image, true));
      AddField("picParentID", new DBFieldStructure(DBTypes.Int, true));
      AddField("picFileType", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("picColorType", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("picWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("picHeight", new DBFieldStructure(DBTypes.Int, true));
      // The two resolution columns are the only Float ones, so they can hold values that are not
      // whole numbers.
      AddField("picResolutionX", new DBFieldStructure(DBTypes.Float, true));
      AddField("picResolutionY", new DBFieldStructure(DBTypes.Float, true));
      AddField("picThumbFileType", new DBFieldStructure(DBTypes.SmallInt, true));
      AddField("picThumbWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("picThumbHeight", new DBFieldStructure(DBTypes.Int, true));
      AddField("picThumbFixedWidth", new DBFieldStructure(DBTypes.Int, true));
      AddField("picThumbFixedHeight", new DBFieldStructure(DBTypes.Int, true));
      // picHiResFileDate and picHiResFileSize form a date and size pair of the kind
      // FileUtils.VerifyFile checks. The size is the only BigInt column, wide enough for a long
      // such as FileInfo.Length, which Int would overflow above 2,147,483,647 bytes.
      AddField("picHiResFileDate", new DBFieldStructure(DBTypes.DateTime, true));
      AddField("picHiResFileSize", new DBFieldStructure(DBTypes.BigInt, true));
      AddField("picHiResMD5", new DBFieldStructure(DBTypes.VarChar, true, 32));
      // thuThumb and thuThumbFixed are Image columns; when such a value is read as a byte array,
      // ConvertUtils.DBObjectToImage turns it back into a Bitmap.
      AddField("thuThumb", new DBFieldStructure(DBTypes.Image, true));
      AddField("thuThumbFixed", new DBFieldStructure(DBTypes.Image, true));
      AddField("oimID", new DBFieldStructure(DBTypes.Int, false));
      // oimGUID is the only column of type Guid; the other GUID-named columns are text.
      // ConvertUtils.DBObjectToGuid reads a Guid, a 16-byte array or a string, so it accepts
      // either form.
      AddField("oimGUID", new DBFieldStructure(DBTypes.Guid, false));
      AddField("oimIDSrc", new DBFieldStructure(DBTypes.Int, true));
      // Both file name columns allow 1000 characters, room for a rooted path as well as a bare
      // name; FileUtils.IsLinkedFile tells the two apart.
      AddField("oimFileName", new DBFieldStructure(DBTypes.VarChar, true, 1000));
      AddField("oimOriginFileName", new DBFieldStructure(DBTypes.VarChar, true, 1000));
      AddField("oimOrder", new DBFieldStructure(DBTypes.Int, false));
      AddField("oimRotation", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("oimState", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("oimQuality", new DBFieldStructure(DBTypes.SmallInt, true));
      AddField("oimCached", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("oimDeleted", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("oimUploadedSize", new DBFieldStructure(DBTypes.Int, false));
      AddField("ptpVariant", new DBFieldStructure(DBTypes.Int, false));
      AddField("ptpMirror", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("utxID", new DBFieldStructure(DBTypes.Int, false));
      // utxText has the largest VarChar length in the list, 4000.
      AddField("utxText", new DBFieldStructure(DBTypes.VarChar, true, 4000));
      AddField("pxpGUID", new DBFieldStructure(DBTypes.VarChar, true, 40));
      AddField("pxpFile", new DBFieldStructure(DBTypes.Image, true));
      AddField("xfoHash", new DBFieldStructure(DBTypes.VarChar, false, 32));
      AddField("xfoFile", new DBFieldStructure(DBTypes.Image, true));
      AddField("xfoInstalled", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("pxfGUID", new DBFieldStructure(DBTypes.VarChar, false, 40));
      AddField("ppuPublicGUID", new DBFieldStructure(DBTypes.VarChar, true, 40));
      AddField("ppuAuthorGUID", new DBFieldStructure(DBTypes.VarChar, true, 40));
      AddField("monOrder", new DBFieldStructure(DBTypes.Int, false));
      AddField("monWidth", new DBFieldStructure(DBTypes.Int, false));
      AddField("monHeight", new DBFieldStructure(DBTypes.Int, false));
      // qryID is the only name ending in ID that is registered as SmallInt rather than Int.
      AddField("qryID", new DBFieldStructure(DBTypes.SmallInt, false));
      AddField("qryOrder", new DBFieldStructure(DBTypes.Int, false));
      // keyID1 to keyID3 are three Int columns; only keyID1 has false as its boolean.
      AddField("keyID1", new DBFieldStructure(DBTypes.Int, false));
      AddField("keyID2", new DBFieldStructure(DBTypes.Int, true));
      AddField("keyID3", new DBFieldStructure(DBTypes.Int, true));
    }
  }
}
