/*
 * Picks the editor for a drive parameter. GetKind checks in a fixed order. Options on the read
 * value, or on a name-value parameter, make it a choice. Next, a value the drive reports as a
 * DateTime or a TimeSpan wins over the declared type. Only then does the parameter type decide.
 * Resolve maps the kind to one factory and returns an EditViewModelChoice with that one editor set
 * and the others left null.
 */
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// A value with options is a choice. A value the drive gives as a DateTime or a TimeSpan is
    /// edited as such; otherwise the parameter type decides, and text with numeric limits is a
    /// number.
    /// </summary>
    public class EditViewModelResolver : IEditViewModelResolver
    {
        private readonly IEditChoiceViewModelFactory _choiceFactory;
        private readonly IEditDateViewModelFactory _dateFactory;
        private readonly IEditDifferenceViewModelFactory _differenceFactory;
        private readonly IEditNumericViewModelFactory _numericFactory;
        private readonly IEditStringViewModelFactory _stringFactory;
        private readonly INumericConverter _numericConverter;

        public EditViewModelResolver(IEditChoiceViewModelFactory choiceFactory, IEditDateViewModelFactory dateFactory,
            IEditDifferenceViewModelFactory differenceFactory, IEditNumericViewModelFactory numericFactory,
            IEditStringViewModelFactory stringFactory, INumericConverter numericConverter)
        {
            _choiceFactory = choiceFactory;
            _dateFactory = dateFactory;
            _differenceFactory = differenceFactory;
            _numericFactory = numericFactory;
            _stringFactory = stringFactory;
            _numericConverter = numericConverter;
        }

        public EditKind GetKind(IDeviceParameter parameter, IDeviceParameterValue value)
        {
            // The null-conditional chain counts a missing value, a missing option list or a
            // parameter that is not a name-value one as having no options, because Count > 0 on a
            // null int? is false.
            if (value?.ValueOptions?.Count > 0 || (parameter as IDeviceNameValueParameter)?.ValueOptions?.Count > 0)
            {
                return EditKind.Choice;
            }

            // These checks come before the type switch, so a parameter declared as another type
            // but read as a date is still edited as a date. With a null value they are skipped.
            if (value?.ValueAsDateTime != null)
            {
                return EditKind.Date;
            }

            if (value?.ValueAsTimeSpan != null)
            {
                return EditKind.Difference;
            }

            switch (parameter.Type)
            {
                // ByteString is its own kind, but Resolve has no case for it and hands it to the
                // string factory through its default branch.
                case ParameterType.ByteString:
                    return EditKind.ByteString;
                case ParameterType.Date:
                case ParameterType.TimeDate:
                case ParameterType.TimeOfDay:
                    return EditKind.Date;
                case ParameterType.Time:
                    return EditKind.Difference;
                case ParameterType.Integer:
                case ParameterType.Decimal:
                case ParameterType.Numeric:
                case ParameterType.FloatType:
                case ParameterType.LocalValue:
                case ParameterType.Continuous:
                case ParameterType.Discrete:
                    return EditKind.Numeric;
                // A text parameter is numeric only when both Min and Max parse through the numeric
                // converter; for example, when Min parses but Max does not, the kind is String.
                case ParameterType.CharString:
                    return _numericConverter.TryParse(parameter.Min, out _) && _numericConverter.TryParse(parameter.Max, out _)
                        ? EditKind.Numeric
                        : EditKind.String;
                // Any type not listed falls back to a plain text editor.
                default:
                    return EditKind.String;
            }
        }

        public IEditViewModelChoice Resolve(IDeviceParameter parameter, byte? index, IDeviceParameterValue value)
        {
            switch (GetKind(parameter, value))
            {
                case EditKind.Choice:
                    return new EditViewModelChoice { ChoiceViewModel = _choiceFactory.Create(parameter, index) };
                case EditKind.Date:
                    return new EditViewModelChoice { DateViewModel = _dateFactory.Create(parameter, index) };
                case EditKind.Difference:
                    return new EditViewModelChoice { DifferenceViewModel = _differenceFactory.Create(parameter, index) };
                case EditKind.Numeric:
                    return new EditViewModelChoice { NumericViewModel = _numericFactory.Create(parameter, index) };
                // Covers String and ByteString, and any other kind without its own case.
                default:
                    return new EditViewModelChoice { StringViewModel = _stringFactory.Create(parameter, index) };
            }
        }
    }
}
