using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Device;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using System.Collections.Generic;

namespace GARDEZO.Core.Drive.Data
{
  // enumerations

  /// <since>1.0.0.0</since>
  public delegate void Progress(Phase phase, int current, int total);

  /// <since>1.0.0.0</since>
  public enum Phase
  {
    /// <since>1.0.0.0</since>
    DatabaseComponent,
    /// <since>1.0.0.0</since>
    Menu,
    /// <since>1.0.0.0</since>
    MenuItem,
  };

  /// <since>1.1.0.0</since>
  public interface IDataModelService
  {
    /// <since>1.0.0.0</since>
    string GetDataTypeName(ushort dataType);
    /// <since>1.3.0.0</since>
    IList<IMenuElement> GetRootMenu(MenuType menuType = MenuType.Main, IArchive supportArchive = null, Progress progress = null);
    /// <since>1.7.0.0</since>
    IList<IMenuElement> GetRootMenu(IReference reference);
    /// <since>1.7.0.0</since>
    IList<IMenuElement> GetMenu(IMenuElement reference);
    /// <since>1.7.0.0</since>
    IList<IMenuItem> GetMenuItems(IList<IMenuElement> references);
    /// <since>1.7.5.20</since>
    IList<IMenuItem> GetMenuItems(IList<IReference> references);
    /// <since>1.7.0.0</since>
    IEnumerable<IVariable> GetVariables(VariableType type, IArchive supportArchive = null);
    /// <since>1.1.0.0</since>
    IList<IRestoreReference> GetParameterRestoreList();
    /// <since>1.1.0.0</since>
    void StartStopParameterRestore(bool start);
    /// <since>1.9.0.0</since>
    bool SetPassword(string password);
  }
}
