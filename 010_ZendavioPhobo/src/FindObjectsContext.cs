using System;

namespace Zendavio.Phobo {
  /// <summary>
  /// How well a found file matches a missing picture: not at all, by its name, or by its content.
  /// </summary>
  public enum MissingFileMatchLevel { None, Name, Hash }

  public class MissingFileInfo {
    public Int32 PicID;
    public String OimFileName;
    public String PicHiResMD5;
    /// <summary>
    /// Raised only by the search, and read by the report.
    /// </summary>
    public MissingFileMatchLevel MatchLevel;
  }

  public class FindMissingContext {
    public Int32 PubID;
    public String Path;
    public Boolean Recursive;
    /// <summary>
    /// Both pages share this array. The search updates its entries in place.
    /// </summary>
    public MissingFileInfo[] MissingFiles;
  }

}
