using Zendavio.Phobo.Rajce;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
    /// <summary>
    /// The work a RajceDelegateWorker does with the gallery's client; its result becomes the
    /// worker's Result.
    /// </summary>
    public delegate bool RajceDelegateWorkerDelegate(RajceDelegateWorker aWorker, RajceAPIPortTypeClient aServer);
}
