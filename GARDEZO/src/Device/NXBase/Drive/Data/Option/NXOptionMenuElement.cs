/*
 * Common base for option-board menu nodes and items, keeping the option-table row, the option data
 * set and the firmware text table for text lookup. MenuIndex is the index string given at
 * construction, and every element reports itself visible.
 */
namespace GARDEZO.Device.NXBase.Drive.Data.Option
{
    using Base;
    using Core.Platform.Data.Collection;
    using Core.Platform.Data.DataTable;
    using Core.DataTable;

    public abstract class NXOptionMenuElement : NXMenuElementBase
    {
        private readonly string _optionId;
        protected readonly IDataTableRow OptionTableRow;
        protected readonly IDataSet Options;
        protected readonly IDataTable FirmwareTexts;
        private readonly string _index;

        public NXOptionMenuElement(string optionId, IDataTableRow optionTableRow, IDataSet options, IDataTable firmwareTexts, string index)
        {
            _optionId = optionId;
            OptionTableRow = optionTableRow;
            Options = options;
            FirmwareTexts = firmwareTexts;
            _index = index;
        }

        /// <summary>
        /// Resolved on each read from the row's TEXTSOURCE. FIRMWARE looks up TEXTINDEX in the
        /// firmware texts' Index column; OPTIONCARD looks it up in the table named optionId plus
        /// ".TEXTS" (for optionId "OPT1", that is "OPT1.TEXTS"). Only the first matching row is
        /// used, and an unknown source or no match yields null.
        /// </summary>
        public override string Text
        {
            get
            {
                // Firmware texts always come from the L100 column; option-card texts come from
                // ENGLISH.
                string language = "L100";
                string textIndex = OptionTableRow["TEXTINDEX"].ToString();
                string textSource = OptionTableRow["TEXTSOURCE"].ToString();

                switch (textSource)
                {
                    case "FIRMWARE":
                        {
                            var textRow = FirmwareTexts.Rows.Select("Index", textIndex, SelectQuery.Equals);
                            if (textRow.Count > 0)
                                return textRow[0][language].ToString();
                        }
                        break;

                    case "OPTIONCARD":
                        {
                            var textRow = Options[_optionId + ".TEXTS"].Rows.Select("TEXTINDEX", textIndex, SelectQuery.Equals);
                            if (textRow.Count > 0)
                                return textRow[0]["ENGLISH"].ToString();
                        }
                        break;
                }

                return null;
            }
        }

        public override string MenuIndex => _index;
        public override bool IsVisible => true;
    }
}
