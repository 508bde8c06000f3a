// Stand-in for two enums of the Rajce web-gallery API (another company's service) that the
// program's API classes ApiAlbum and ApiMedium name for fields: no code reads their values, so
// they are declared without members.
namespace Zendavio.Phobo.Rajce.Net
{
    public enum EnableComments
    {
    }

    public enum MediumType
    {
    }
}
