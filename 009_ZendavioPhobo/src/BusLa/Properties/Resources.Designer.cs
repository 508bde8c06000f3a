namespace Zendavio.Phobo.BusLa.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [DebuggerNonUserCode, CompilerGenerated, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Zendavio.Phobo.BusLa.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ApplicationHotfix_ObsoleteInstalation
        {
            get
            {
                return ResourceManager.GetString("ApplicationHotfix_ObsoleteInstalation", resourceCulture);
            }
        }

        internal static string CoverPageSingle
        {
            get
            {
                return ResourceManager.GetString("CoverPageSingle", resourceCulture);
            }
        }

        internal static string ImageProcessing_CacheCopyFileName
        {
            get
            {
                return ResourceManager.GetString("ImageProcessing_CacheCopyFileName", resourceCulture);
            }
        }

        internal static string PublicationUpload_CheckInstalledFonts
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_CheckInstalledFonts", resourceCulture);
            }
        }

        internal static string PublicationUpload_CommitingPublicationUpload
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_CommitingPublicationUpload", resourceCulture);
            }
        }

        internal static string PublicationUpload_GeneratingXPSDocuments
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_GeneratingXPSDocuments", resourceCulture);
            }
        }

        internal static string PublicationUpload_PreparingPublication
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_PreparingPublication", resourceCulture);
            }
        }

        internal static string PublicationUpload_PublicationList
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_PublicationList", resourceCulture);
            }
        }

        internal static string PublicationUpload_PublishBook
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_PublishBook", resourceCulture);
            }
        }

        internal static string PublicationUpload_PublishBook_prepare
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_PublishBook_prepare", resourceCulture);
            }
        }

        internal static string PublicationUpload_PublishBook_send
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_PublishBook_send", resourceCulture);
            }
        }

        internal static string PublicationUpload_UploadFailed
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_UploadFailed", resourceCulture);
            }
        }

        internal static string PublicationUpload_UploadingPictures
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_UploadingPictures", resourceCulture);
            }
        }

        internal static string PublicationUpload_UploadingPublicationDefinition
        {
            get
            {
                return ResourceManager.GetString("PublicationUpload_UploadingPublicationDefinition", resourceCulture);
            }
        }

        internal static string Updates_AbortingDownload
        {
            get
            {
                return ResourceManager.GetString("Updates_AbortingDownload", resourceCulture);
            }
        }

        internal static string Updates_DesignNoMoreAvailable
        {
            get
            {
                return ResourceManager.GetString("Updates_DesignNoMoreAvailable", resourceCulture);
            }
        }

        internal static string Updates_DownloadFailed
        {
            get
            {
                return ResourceManager.GetString("Updates_DownloadFailed", resourceCulture);
            }
        }

        internal static string Updates_Downloading
        {
            get
            {
                return ResourceManager.GetString("Updates_Downloading", resourceCulture);
            }
        }

        internal static string Updates_DownloadingDesign
        {
            get
            {
                return ResourceManager.GetString("Updates_DownloadingDesign", resourceCulture);
            }
        }

        internal static string Updates_DownloadingDesignStart
        {
            get
            {
                return ResourceManager.GetString("Updates_DownloadingDesignStart", resourceCulture);
            }
        }

        internal static string Updates_DownloadingFont
        {
            get
            {
                return ResourceManager.GetString("Updates_DownloadingFont", resourceCulture);
            }
        }

        internal static string Updates_GettingDesignInfo
        {
            get
            {
                return ResourceManager.GetString("Updates_GettingDesignInfo", resourceCulture);
            }
        }

        internal static string Updates_InstallingDesign
        {
            get
            {
                return ResourceManager.GetString("Updates_InstallingDesign", resourceCulture);
            }
        }

        internal static string Updates_ResumingDownload
        {
            get
            {
                return ResourceManager.GetString("Updates_ResumingDownload", resourceCulture);
            }
        }

        internal static string Updates_StoppingDownload
        {
            get
            {
                return ResourceManager.GetString("Updates_StoppingDownload", resourceCulture);
            }
        }

        internal static string Updates_StoppingStalledDownload
        {
            get
            {
                return ResourceManager.GetString("Updates_StoppingStalledDownload", resourceCulture);
            }
        }

        internal static string Updates_WaitingForStop
        {
            get
            {
                return ResourceManager.GetString("Updates_WaitingForStop", resourceCulture);
            }
        }
    }
}
