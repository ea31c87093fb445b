using WLCP.Common.Source.Helpers.Device;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.Helpers.Views.Graphing;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Tests.Common
{
    /// <summary>
    /// Parameter lists, editing and graph (part 3), registered as ViewModelLocator.Initialize does.
    /// </summary>
    public partial class AppWiring
    {
        partial void RegisterEditingPart()
        {
            var ioc = Ioc;
            ioc.Register<IChoiceConverter, ChoiceConverter>();
            ioc.Register<IChoiceParameterFactory, ChoiceParameterFactory>();
            ioc.Register<IEditChoiceViewModelFactory, EditChoiceViewModelFactory>();
            ioc.Register<ITimeDifferenceParameterFactory, TimeDifferenceParameterFactory>();
            ioc.Register<IEditDifferenceViewModelFactory, TimeDifferenceViewModelFactory>();
            ioc.Register<IEditDateViewModelFactory, EditDateViewModelFactory>();
            ioc.Register<IDateTimeParameterFactory, DateTimeParameterFactory>();
            ioc.Register<IDateTimeConverter, DateTimeConverterImpl>();
            ioc.Register<IArrayParameterFactory, ArrayParameterFactory>();
            ioc.Register<StringParameterFactory>();
            ioc.Register<ByteStringParameterFactory>();
            ioc.Register<IStringParameterFactory>(() => new ChooserStringParameterFactory(
                ioc.GetInstance<StringParameterFactory>(), ioc.GetInstance<ByteStringParameterFactory>()));
            ioc.Register<IEditStringViewModelFactory, EditStringViewModelFactory>();
            ioc.Register<IEditNumericViewModelFactory, EditNumericViewModelFactory>();
            ioc.Register<IPercentageParameterFactory, PercentageParameterFactory>();
            ioc.Register<IPercentageValueFactory, PercentageValueFactory>();
            ioc.Register<INumericParameterFactory, NumericParameterFactory>();
            ioc.Register<INumericConverter, NumericConverter>();
            ioc.Register<IEditViewModelResolver, EditViewModelResolver>();
            ioc.Register<IConverterCreator, ParameterTypeConverterCreator>();
            ioc.Register<IOxyGrapherFactory, OxyGrapherFactory>();

            ioc.Register<ParameterListViewModel>();
            ioc.Register<ParamListViewModel2>();
            ioc.Register<ParameterEditValueListViewModel>();
            ioc.Register<ParameterEditDateViewModel>();
            ioc.Register<ParameterEditDifferenceViewModel>();
            ioc.Register<ParameterEditStringViewModel>();
            ioc.Register<ParameterEditByteStringViewModel>();
            ioc.Register<ParameterEditArrayViewModel>();
            ioc.Register<ParameterEditNumericViewModel>();
            ioc.Register<ParameterGraphViewModel>();
        }
    }
}
