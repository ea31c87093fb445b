/*
 * Declares a wizard parameter as value and display data, plus text, help and unit ids.
 */
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Core.Drive.Wizard
{
  public interface IWizardParameter : IVariableItem, IVisibleItem
  {
    ushort TextId { get; }
    ushort HelpId { get; }
    ushort UnitTextId { get; }
  }
}
