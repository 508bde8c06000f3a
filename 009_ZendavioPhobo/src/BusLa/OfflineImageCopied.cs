namespace Zendavio.Phobo.BusLa
{
    /// <summary>
    /// Says whether, and to which kind of drive, an image was copied for offline use.
    /// </summary>
    public enum OfflineImageCopied
    {
        No = 0,
        Removable = 1,
        FixedDisk = 2,
        // The later callers' names: copied from a fixed disk (as always), from removable media.
        IsCopied = FixedDisk,
        IsCopiedRemovable = Removable
    }
}
