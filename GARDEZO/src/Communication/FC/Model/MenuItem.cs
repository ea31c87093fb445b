/*
 * Plain settable record of one menu entry: texts, unit, limits, default, data type, conversion
 * index and flags. Limits and default are kept as strings, and no value is checked.
 */
using GARDEZO.Core.Transport.FC.DataModel;
using GARDEZO.Core.Variable;

namespace GARDEZO.Communication.FC.Model
{
    public class MenuItem : IFCMenuItem
    {
        public string MenuIndex { get; set; }
        
        public string Text { get; set; }
        
        public string HelpText { get; set; }
        
        public string Unit { get; set; }

        public string LowerLimit { get; set; }

        public string UpperLimit { get; set; }

        public string Default { get; set; }

        public FcDataType DataType { get; set; }

        public string ConversionIndex { get; set; }

        public bool IsReadOnly { get; set; }
        
        public bool TextAvailable { get; set; }

        public uint NumberOfElements { get; set; }
    }
}
