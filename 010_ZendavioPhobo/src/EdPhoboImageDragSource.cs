using Zendavio.BrimeRel;

namespace Zendavio.Phobo
{
    /// <summary>
    /// Is used as information in Drag&Drop operation.
    /// </summary>
    public class EdPhoboImageDragSource
    {
        #region Properties

        /// <summary>
        /// Both fields start null; a drop target must check each before use.
        /// </summary>
        public EdPhoboImage Image = null;
        public EdContainerMultiPage MultiPage = null;

        #endregion
    }
}
