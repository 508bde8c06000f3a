/*
 * Runs offline-image work on background threads, each with its own database connection. The
 * abstract base builds an ImageProcessing over that connection in BeforeRun and drops it in
 * AfterRun, so Processing is usable only while Run executes. The copy thread caches file copies
 * one at a time and sets the thumbs thread's Event after each one. The thumbs thread builds
 * thumbnails until ProcessCreateThumb reports none left. Both report progress through the static
 * ProcessingThreads events and block on their own Event until woken again.
 */
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.SQL.Calroren;
namespace Zendavio.Phobo
{
    #region Types

    public abstract class ImageProcessingThread : WinFormsDBThread
    {
        #region Private Fields

        private readonly Identity userIdentity;

        private ImageProcessing processing;

        #endregion Private Fields

        #region Public Constructors

        public ImageProcessingThread(Identity aUserIdentity)
        {
            userIdentity = aUserIdentity;
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void AfterRun()
        {
            base.AfterRun();
            // Cleared after the base has disconnected, so Processing returns null once Run has
            // finished.
            processing = null;
        }

        protected override void BeforeRun()
        {
            base.BeforeRun();

            // base.BeforeRun must run first because it creates and connects DBComponents, which is
            // null until then.
            processing = new ImageProcessing(DBComponents, UserIdentity);
        }



        #endregion Protected Methods

        #region Protected Properties

        protected ImageProcessing Processing
        {
            get { return processing; }
        }

        #endregion Protected Properties

        #region Public Properties

        public Identity UserIdentity
        {
            get { return userIdentity; }
        }

        #endregion Public Properties
    }

    public sealed class ThreadProcessingCopy : ImageProcessingThread
    {
        #region Private Fields


        /// <summary>
        /// Reference na objekt, který 'vlastní' metody a vlastnosti zpracování thumbů ve vlastním vlákne
        /// </summary>
        private readonly ThreadProcessingThumbs threadProcessingThumbs;
        #endregion Private Fields

        #region Public Constructors

        public ThreadProcessingCopy(Identity aUserIdentity, ThreadProcessingThumbs aThreadProcessingThumbs)
            : base(aUserIdentity)
        {
            // Kept only so that each successful copy can set this thread's Event and wake it.
            threadProcessingThumbs = aThreadProcessingThumbs;
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Metda, která se spouští při startu thread objektu
        /// </summary>
        protected override void Run()
        {
            // Each pass first reports the NoCachedCopy count. It then copies while
            // ProcessFileCopyToCache returns true, waking the thumbs thread and reporting the
            // count again after every copy. Once that call returns false, the thread sleeps on
            // Event. Terminated is checked before every copy, so a stop request is noticed between
            // files.
            while (!Terminated)
            {
                ProcessingThreads.OnCopyRemaining(this, Processing.StateRemainingCount(enOfflineImageState.NoCachedCopy)); 
                while (!Terminated && Processing.ProcessFileCopyToCache())
                {
                    threadProcessingThumbs.Event.Set();
                    ProcessingThreads.OnCopyRemaining(this, Processing.StateRemainingCount(enOfflineImageState.NoCachedCopy));
                }
                Event.WaitOne();
            }
        }
        #endregion Protected Methods
    }

    public sealed class ThreadProcessingThumbs : ImageProcessingThread
    {
        #region Public Constructors

        public ThreadProcessingThumbs(Identity aUserIdentity)
            : base(aUserIdentity)
        {
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Metda, která se spouští při startu thread objektu
        /// </summary>
        protected override void Run()
        {
            while (!Terminated)
            {
               while(!Terminated)
                { 
                   ProcessingThreads.OnThumbRemaining(this, Processing.StateRemainingCount(enOfflineImageState.NoThumbs));

                   int? oimID = Processing.ProcessCreateThumb();
                    // A null id ends the batch: listeners get ThumbCreationFinished, the inner
                    // loop breaks, and the thread waits on Event until WakeupThumbsThread or the
                    // copy thread sets it.
                    if (!oimID.HasValue)
                    {
                        ProcessingThreads.OnThumbCreationFinished(this);
                        break;
                    }
                    ProcessingThreads.OnThumbCreated(this, oimID.Value);
                }
                Event.WaitOne();
            }
        }



        #endregion Protected Methods
    }
    #endregion Types



}
