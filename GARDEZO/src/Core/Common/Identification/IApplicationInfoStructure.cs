/*
 * Read-only description of an application: name, type and id, parameter, application and
 * firmware-variable revisions, the FU_FB_Library value, and author, date and comment strings.
 */
namespace GARDEZO.Core.Common.Identification
{
    public interface IApplicationInfoStructure
    {
        #region PROPERTIES

        string Name { get; }
        ushort Type { get; }
        string Id { get; }
        ushort Parameter_Revision { get; }
        ushort Application_Revision { get; }
        ushort FwVars_Version { get; }
        byte FwVars_Revision { get; }
        ushort FU_FB_Library { get; }
        string Author_String { get;}
        string Date { get; }
        string Comment_String { get; }

        #endregion
    }
}
