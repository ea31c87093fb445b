/*
 * One element of a wizard page. Length and Value are always present, while most descriptive fields
 * are nullable and need a HasValue check before use. ChoiceListFilter and ArrayFilter each come
 * with a separate nullable length byte, ChoiceCount goes with the Choices list, and the Boolean
 * flags tell which optional parts the element uses.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IWizardPageParameter
{
    int Length { get; }
    int Value { get; }
    byte Description { get; }
    bool IsDriveParameter { get; }
    bool HasTextOverride { get; }
    bool HasChoicelistFilter { get; }
    bool HasArrayFilter { get; }
    bool IsChoiceListParameter { get; }
    bool IsArrayParameter { get; }
    ushort? TextId { get; }
    ushort? HelpId { get; }
    ushort? ParameterNumber { get; }
    ushort? ActiveIndex { get; }
    byte? ChoiceListFilterLength { get; }
    byte[] ChoiceListFilter { get; }
    byte? ArrayFilterLength { get; }
    byte[] ArrayFilter { get; }
    int? MinValue { get; }
    int? MaxValue { get; }
    int? Scale { get; }
    ushort? UnitTextId { get; }
    byte? ChoiceCount { get; }
    IList<IWizardPageParameterChoice> Choices { get; }
}
