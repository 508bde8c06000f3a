namespace Zendavio.Phobo
{
    /// <summary>
    /// Progress of the image threads, relayed by ProcessingThreads: the number of images still
    /// waiting for a cached copy or for thumbnails, and the ID of each offline image whose thumbnail
    /// was just made. They are raised on the worker threads.
    /// </summary>
    public delegate void ThreadProcessingCopyRemainingNotify(ThreadProcessingCopy aSender, int aRemaining);

    public delegate void ThreadProcessingThumbsRemainingNotify(ThreadProcessingThumbs aSender, int aRemaining);

    public delegate void ThreadProcessingThumbsNewItemNotify(ThreadProcessingThumbs aSender, int aOimID);
}
