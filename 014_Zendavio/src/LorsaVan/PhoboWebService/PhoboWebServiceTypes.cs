/*
 * Declares the XML shapes of the service's data types (LoginInfo, VoucherInfo, AddressInfo,
 * PublicationState, CheckForUpdatesResult and the font types) and the wrapped SOAP message
 * contracts for several operations. Each data class fixes the order of its elements, so the
 * serializer writes and expects them in exactly that sequence. Every type sits in the service's
 * XML namespace, so element names match what the service reads and writes. Request contracts put
 * WebUserAuthHeader, where present, into the SOAP header and their other fields into the wrapped
 * body. Response contracts carry the operation's result, or nothing when the operation has none.
 */
namespace Zendavio.LorsaVan.PhoboWebService {
    using System.Xml.Serialization;
    using System.ServiceModel;

    // Data types and message contracts of the service that the proxy files name but do not hold.

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class LoginInfo {
        /// <summary>
        /// Order sets each element's position in the XML. With XmlSerializer, once one member uses
        /// Order, every serialized member must use it, so a new property needs the next number (13
        /// here) or building the serializer throws.
        /// </summary>
        [XmlElement(Order=0)] public bool RegistrationComplete { get; set; }
        /// <summary>
        /// IsNullable=true on a nullable int writes a null SubID as an element marked xsi:nil
        /// instead of leaving it out, and a nil element in a reply reads back as null.
        /// </summary>
        [XmlElement(IsNullable=true, Order=1)] public System.Nullable<int> SubID { get; set; }
        /// <summary>
        /// Value-type members without IsNullable are always written. An element missing from a
        /// reply leaves the type's default, such as 0 or false.
        /// </summary>
        [XmlElement(Order=2)] public int DomID { get; set; }
        [XmlElement(Order=3)] public int OfiID { get; set; }
        [XmlElement(Order=4)] public int CrcID { get; set; }
        [XmlElement(Order=5)] public string CrcShortName { get; set; }
        [XmlElement(Order=6)] public int CrcInvRoundCode { get; set; }
        [XmlElement(Order=7)] public bool Dealer { get; set; }
        [XmlElement(Order=8)] public bool CanCOD { get; set; }
        [XmlElement(Order=9)] public string Alias { get; set; }
        [XmlElement(Order=10)] public decimal NoTransFeeLimit { get; set; }
        [XmlElement(Order=11)] public decimal CODLimit { get; set; }
        /// <summary>
        /// RealizationDate is a plain DateTime, so it is always sent. If it is absent from a reply
        /// it stays DateTime.MinValue.
        /// </summary>
        [XmlElement(Order=12)] public System.DateTime RealizationDate { get; set; }
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class VoucherInfo {
        [XmlElement(Order=0)] public int Status { get; set; }
        /// <summary>
        /// VouID, Discount and DiscountAbs are nullable independently, so a reply can carry any mix
        /// of them as nil.
        /// </summary>
        [XmlElement(IsNullable=true, Order=1)] public System.Nullable<int> VouID { get; set; }
        [XmlElement(Order=2)] public bool FreeTransport { get; set; }
        [XmlElement(IsNullable=true, Order=3)] public System.Nullable<decimal> Discount { get; set; }
        [XmlElement(IsNullable=true, Order=4)] public System.Nullable<decimal> DiscountAbs { get; set; }
        [XmlElement(Order=5)] public bool OneOnly { get; set; }
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class AddressInfo {
        [XmlElement(Order=0)] public bool MakeCurrent { get; set; }
        [XmlElement(Order=1)] public bool SameInvAddress { get; set; }
        /// <summary>
        /// No ElementName is given, so each element takes the property name exactly as spelled,
        /// lower case included. Renaming a property changes the XML and the service no longer
        /// matches it.
        /// </summary>
        [XmlElement(Order=2)] public int subID { get; set; }
        [XmlElement(Order=3)] public int suhID { get; set; }
        [XmlElement(Order=4)] public string suhName { get; set; }
        [XmlElement(Order=5)] public string suhName2 { get; set; }
        [XmlElement(Order=6)] public string suhStreet { get; set; }
        [XmlElement(Order=7)] public string suhCity { get; set; }
        [XmlElement(Order=8)] public string suhZIP { get; set; }
        [XmlElement(Order=9)] public int suhcntID { get; set; }
        [XmlElement(Order=10)] public string suhPhone { get; set; }
        [XmlElement(Order=11)] public int suhinvID { get; set; }
        [XmlElement(Order=12)] public string suhinvName { get; set; }
        [XmlElement(Order=13)] public string suhinvName2 { get; set; }
        [XmlElement(Order=14)] public string suhinvStreet { get; set; }
        [XmlElement(Order=15)] public string suhinvCity { get; set; }
        [XmlElement(Order=16)] public string suhinvZIP { get; set; }
        /// <summary>
        /// suhinvcntID is the only nullable member here. suhcntID and the other ints are always
        /// sent, as 0 when unset.
        /// </summary>
        [XmlElement(IsNullable=true, Order=17)] public System.Nullable<int> suhinvcntID { get; set; }
        [XmlElement(Order=18)] public string suhinvVATNumber { get; set; }
        [XmlElement(Order=19)] public string suhinvDIC { get; set; }
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class PublicationState {
        [XmlElement(Order=0)] public int ID { get; set; }
        [XmlElement(Order=1)] public int State { get; set; }
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class CheckForUpdatesResult {
        /// <summary>
        /// A null string is left out of the XML rather than sent as nil, because IsNullable
        /// defaults to false.
        /// </summary>
        [XmlElement(Order=0)] public string Updates { get; set; }
        [XmlElement(Order=1)] public string Packages { get; set; }
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class RequiredFontInfo {
        [XmlElement(Order=0)] public string DisplayName { get; set; }
        [XmlElement(Order=1)] public string WPFFamily { get; set; }
        [XmlElement(Order=2)] public string WPFStyle { get; set; }
        [XmlElement(Order=3)] public string WPFWeight { get; set; }
        [XmlElement(Order=4)] public string WPFStretch { get; set; }
        [XmlElement(Order=5)] public int FontPack { get; set; }
        [XmlElement(Order=6)] public string URL { get; set; }
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class RequiredFontDownloadInfo {
        /// <summary>
        /// The nested RequiredFontInfo is written as a child element with its own ordered children.
        /// A null FontInfo is omitted.
        /// </summary>
        [XmlElement(Order=0)] public RequiredFontInfo FontInfo { get; set; }
        [XmlElement(Order=1)] public string Filename { get; set; }
        [XmlElement(Order=2)] public string Hash { get; set; }
        /// <summary>
        /// Size is a long, so sizes beyond the int range are carried.
        /// </summary>
        [XmlElement(Order=3)] public long Size { get; set; }
    }

    // Results of operations the program never calls.
    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class DownloadFileInfo {
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class PriceInfo {
    }

    [XmlType(Namespace="http://vendor.example/Phobo")]
    public class MergeReleaseResult {
    }

    /// <summary>
    /// IsWrapped=true puts the members under one StoreFileChunk element in the service namespace.
    /// Each field name becomes its element name, in Order.
    /// </summary>
    [MessageContract(WrapperName="StoreFileChunk", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class StoreFileChunkRequest {
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public string aFileName;
        /// <summary>
        /// A byte array is written as base64 text inside the element.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=1)] public byte[] aFileData;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=2)] public int aOffset;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=3)] public string aHash;
    }

    /// <summary>
    /// The reply carries only an empty StoreFileChunkResponse wrapper.
    /// </summary>
    [MessageContract(WrapperName="StoreFileChunkResponse", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class StoreFileChunkResponse {
    }

    [MessageContract(WrapperName="GetLoginInfo", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class GetLoginInfoRequest {
        /// <summary>
        /// MessageHeader sends WebUserAuthHeader in the SOAP header, not the body. The GetLoginInfo
        /// body wrapper is therefore empty and the header is the call's only input.
        /// </summary>
        [MessageHeader(Namespace="http://vendor.example/Phobo")] public WebUserAuthHeader WebUserAuthHeader;
    }

    [MessageContract(WrapperName="GetLoginInfoResponse", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class GetLoginInfoResponse {
        /// <summary>
        /// The field name must equal the element the service writes inside the response wrapper, or
        /// the result reads as null.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public LoginInfo GetLoginInfoResult;
    }

    [MessageContract(WrapperName="SavePublicationData", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class SavePublicationDataRequest {
        [MessageHeader(Namespace="http://vendor.example/Phobo")] public WebUserAuthHeader WebUserAuthHeader;
        /// <summary>
        /// The header travels apart from these body members, which follow in Order: aPubID, then
        /// aFinal.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public int aPubID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=1)] public bool aFinal;
    }

    [MessageContract(WrapperName="SavePublicationDataResponse", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class SavePublicationDataResponse {
    }

    [MessageContract(WrapperName="HideOtherPublications", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class HideOtherPublicationsRequest {
        [MessageHeader(Namespace="http://vendor.example/Phobo")] public WebUserAuthHeader WebUserAuthHeader;
        /// <summary>
        /// The array becomes one aPubIDs element with a child element for each ID.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public int[] aPubIDs;
    }

    [MessageContract(WrapperName="HideOtherPublicationsResponse", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class HideOtherPublicationsResponse {
    }

    /// <summary>
    /// This contract has no header member, so the request goes without the sign-in header.
    /// </summary>
    [MessageContract(WrapperName="GetTransportTable", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class GetTransportTableRequest {
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public int AcntID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=1)] public int AlngID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=2)] public int aDomID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=3)] public int aSubID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=4)] public System.DateTime aDate;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=5)] public int aOfiID;
        /// <summary>
        /// The per-member XmlElement(IsNullable=true) lets aProID and aPvaID go as nil elements.
        /// The remaining members are always sent with a value.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=6)] [XmlElement(IsNullable=true)] public System.Nullable<int> aProID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=7)] [XmlElement(IsNullable=true)] public System.Nullable<int> aPvaID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=8)] public decimal aQuantity;
    }

    [MessageContract(WrapperName="GetTransportTableResponse", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class GetTransportTableResponse {
        /// <summary>
        /// The result is a typed data table nested in Transports, read from the response wrapper.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public Transports.TransportDataTable GetTransportTableResult;
    }

    /// <summary>
    /// This contract also has no header member, unlike GetLoginInfo, SavePublicationData and
    /// HideOtherPublications.
    /// </summary>
    [MessageContract(WrapperName="GetVoucherInfo", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class GetVoucherInfoRequest {
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public string aVoucher;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=1)] public int aSubID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=2)] public int aOfiID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=3)] public int aProID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=4)] public int aPvaID;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=5)] public System.DateTime aDate;
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=6)] public int acrcID;
        /// <summary>
        /// Here only aordID is nullable. aProID and aPvaID are plain ints in this contract, while
        /// GetTransportTable lets them be nil.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=7)] [XmlElement(IsNullable=true)] public System.Nullable<int> aordID;
    }

    [MessageContract(WrapperName="GetVoucherInfoResponse", WrapperNamespace="http://vendor.example/Phobo", IsWrapped=true)]
    public class GetVoucherInfoResponse {
        /// <summary>
        /// The reply's VoucherInfo is read into this field by its element name.
        /// </summary>
        [MessageBodyMember(Namespace="http://vendor.example/Phobo", Order=0)] public VoucherInfo GetVoucherInfoResult;
    }
}
