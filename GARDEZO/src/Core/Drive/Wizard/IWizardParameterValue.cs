/*
 * Declares the result of reading or changing a wizard parameter: a success flag and an optional
 * value.
 */
namespace GARDEZO.Core.Drive.Wizard
{
  public interface IWizardParameterValue
  {
    bool Ok { get; }
    int? Value { get; }
  }
}
