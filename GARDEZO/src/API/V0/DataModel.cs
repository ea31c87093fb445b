/*
 * Gives access to a drive's data model: variable lists, menu trees, data type names, parameter
 * restore and a password check. Every call goes to the wrapped IDataModelService, aliased here as
 * Devices. Only GetVariableList does more than forward, translating the API's VariableType into
 * the core enum first.
 */
using System;
using System.Collections.Generic;
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Variable;
using Devices = GARDEZO.Core.Drive.Data.IDataModelService;

namespace GARDEZO.API.V0
{
    public class DataModel : MappableBase<Devices>
    {
        public DataModel(Devices original) : base(original) { }

        /// <summary>
        /// Maps each API variable type to the core value of the same name, e.g.
        /// VariableType.Firmware becomes Core.Drive.Data.VariableType.Firmware; any value outside
        /// the three cases throws InvalidDataException and never reaches the service.
        /// </summary>
        public IEnumerable<IVariable> GetVariableList(VariableType type, IArchive supportArchive = null)
        {
            switch (type)
            {
                case VariableType.Application:
                    return OriginalObject.GetVariables(Core.Drive.Data.VariableType.Application, supportArchive);
                case VariableType.Firmware:
                    return OriginalObject.GetVariables(Core.Drive.Data.VariableType.Firmware, supportArchive);
                case VariableType.IVariable:
                    return OriginalObject.GetVariables(Core.Drive.Data.VariableType.IVariable, supportArchive);
                default:
                    throw new System.IO.InvalidDataException("Invalid variable type");
            }
        }

        /// <summary>
        /// With no arguments this asks for the Main menu, with no support archive and no progress
        /// reporting.
        /// </summary>
        public IList<IMenuElement> GetRootMenu(MenuType menuType = MenuType.Main, IArchive supportArchive = null, Progress progress = null)
            => OriginalObject.GetRootMenu(menuType, supportArchive, progress);

        public IList<IMenuElement> GetRootMenu(IReference reference)
            => OriginalObject.GetRootMenu(reference);

        /// <summary>
        /// Takes one IMenuElement, such as one returned by GetRootMenu, and returns a list of
        /// further elements, so the menu can be read one level per call.
        /// </summary>
        public IList<IMenuElement> GetMenu(IMenuElement reference)
            => OriginalObject.GetMenu(reference);

        public IList<IMenuItem> GetMenuItems(IList<IMenuElement> references)
            => OriginalObject.GetMenuItems(references);

        public IList<IMenuItem> GetMenuItems(IList<IReference> references)
            => OriginalObject.GetMenuItems(references);

        public string GetDataTypeName(ushort dataType)
            => OriginalObject.GetDataTypeName(dataType);

        /// <summary>
        /// GetParameterRestoreList and StartStopParameterRestore only forward; the start flag is
        /// passed through as given.
        /// </summary>
        public IList<IRestoreReference> GetParameterRestoreList()
            => OriginalObject.GetParameterRestoreList();

        public void StartStopParameterRestore(bool start)
            => OriginalObject.StartStopParameterRestore(start);

        /// <summary>
        /// Sends password to MtnFc device
        /// </summary>
        /// <remarks>
        /// This method actually doesn't set any password. Instead we're using it as a password checking service
        /// </remarks>
        /// <param name="password">Password to check against stored password in device</param>
        /// <returns>True if the password is correct otherwise returns false</returns>
        public bool SetPassword(string password)
            => OriginalObject.SetPassword(password);
    }
}
