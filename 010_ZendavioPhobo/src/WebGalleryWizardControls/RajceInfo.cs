using System.ServiceModel;
using Zendavio.Common;
using Zendavio.Common.Data;
using Zendavio.Phobo.Rajce.Net;

namespace Zendavio.Phobo.WebGalleryWizardControls
{
#if NET2
    internal
#else
    public
#endif
    class RajceInfo
    {
        public const string RajceErrorCodeTicketNotExists = "101";
        public const string RajceErrorCodeUserNotExists = "102";
        public const string RajceErrorCodeNoPermission = "103";
        public const string RajceErrorCodeUnknownAPIKey = "104";
        public const string RajceErrorCodeTicketExpired = "105";

        public int PubID;
        public string Ticket;
        public string LoginUsername;
        public string LoginFullname;
        public string Username;
        public ulong? UserID;

        public ApiAlbum[] Albums;
        public ulong? AlbumID;

        public RajceThumb[] Thumbs;
    }
}
