using Cynorix.ClrExtension;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// The contract of the interaction manager: a frame application loads DTMs, DTM user interfaces and static functions through it
    /// and gets interactors back.
    /// </summary>
    public interface IInteractionManager
    {
        /// <summary>
        /// Initializes the interaction manager on the calling thread.
        /// </summary>
        /// <param name="uiThread"><see langword="true"/> if the calling thread is the user interface thread.</param>
        void Initialize(bool uiThread);

        /// <summary>
        /// Loads a DTM and returns its interactor.
        /// </summary>
        IDtm LoadDtm(DtmObjectLoadingInfo objectLoadingInfo);

        /// <summary>
        /// Loads a DTM information builder and returns its interactor.
        /// </summary>
        IDtmInfoBuilder LoadDtmInfoBuilder(DtmObjectLoadingInfo objectLoadingInfo);

        /// <summary>
        /// Loads a DTM user interface and returns its interactor.
        /// </summary>
        IDtmUiFunction LoadDtmUiFunction(DtmObjectLoadingInfo objectLoadingInfo);

        /// <summary>
        /// Loads a static function and returns its interactor.
        /// </summary>
        IStaticFunction LoadStaticFunction(DtmObjectLoadingInfo objectLoadingInfo);

        /// <summary>
        /// Resolves the folder of the DTM assembly and sets it as <see cref="DtmObjectLoadingInfo.DtmRootPath"/>.
        /// </summary>
        string ResolveRootPath(DtmObjectLoadingInfo objectLoadingInfo);

        /// <summary>
        /// Resolves the folder of the DTM user interface assembly and sets it as <see cref="DtmObjectLoadingInfo.DtmRootPath"/>.
        /// </summary>
        string ResolveDtmUiFunctionRootPath(DtmObjectLoadingInfo objectLoadingInfo);
    }
}
