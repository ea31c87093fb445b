/*
 * Describes one value on a wizard page. Flags mark choice-list and array parameters, each with its
 * own filter bytes. Min, Max, Scale and ArrayCount are nullable, so a parameter may lack them.
 */
using System.Collections.Generic;

namespace WLCP.Core.Device
{
    /// <summary>
    /// A parameter shown on a wizard page.
    /// </summary>
    public interface IWizardParameter
    {
        double Value { get; }

        bool IsChoiceListParameter { get; }

        bool IsArrayParameter { get; }

        string Text { get; }

        string Help { get; }

        ushort TextId { get; }

        ushort HelpId { get; }

        byte[] ChoiceListFilter { get; }

        byte[] ArrayFilter { get; }

        int? ArrayCount { get; }

        /// <summary>
        /// Each tuple pairs an element index with its value.
        /// </summary>
        IList<(int index, double value)> ArrayValues { get; }

        double? Min { get; }

        double? Max { get; }

        int? Scale { get; }

        string UnitText { get; }

        ushort UnitTextId { get; }

        bool IsVisible { get; }

        IList<IWizardParameterChoice> Choices { get; }
    }
}
