/*
 * Presents a list of VLT variable values as one array-shaped variable value that can be indexed by
 * position, counted, and formatted as a single string. When parameter indices are supplied,
 * reading an element checks that element's visibility, offset by the first index, and marks hidden
 * ones. The array itself always reports as visible. Its scalar value properties are plain settable
 * storage.
 */
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Device.VLT.Common.Variable
{
    public class VLTArrayVariableValue : IVariableValue, ICollection<IVariableValue>
    {
        private readonly System.Collections.Generic.IList<VLTVariableValue> _children;

        /// <summary>
        /// Optional; when null, elements are returned without any visibility check.
        /// </summary>
        private readonly IParameterIndices _indices;
        /// <summary>
        /// Offset added to a local position before asking _indices about visibility.
        /// </summary>
        private readonly int _firstIndex;

        public VLTArrayVariableValue(System.Collections.Generic.IList<VLTVariableValue> children, ushort dataType = 0, IParameterIndices indices = null, int firstIndex = 0)
        {
            _children = children;
            _indices = indices;
            _firstIndex = firstIndex;
            DataType = dataType;
        }

        public string Name { get; private set; }

        IVariableValue ICollection<IVariableValue>.this[int index]
        {
            get
            {
                // Visibility is looked up at _firstIndex + index, so with _firstIndex 2, element 0
                // is checked as index 2. The hidden flag is ORed into the child object itself, and
                // later reads do not clear it.
                if (_indices != null && !_indices.GetIsVisible((ushort)(_firstIndex+index)))
                {
                    _children[index].Attributes |= VariableAttributes.IsHidden;
                }
                return _children[index];
            }
        }

        IVariableValue ICollection<IVariableValue>.this[string name]
        {
            get { throw new System.NotSupportedException(); }
        }

        public int Count
        {
            get
            {
                return _children.Count;
            }
        }

        public bool Contains(string name)
        {
            throw new System.NotSupportedException();
        }

        public ushort DataType { get; private set; }

        public string GetFormattedValue(string formatter = null)
        {
            var formattedString = "{";
            // Each element is formatted with the same formatter, then wrapped in quotes and
            // followed by a comma. The final comma is removed before the closing brace, so
            // elements 1 and 2 give {"1","2"}.
            for (var i = 0; i < Count; i++)
            {
                formattedString += string.Format("\"{0}\",", _children[i].GetFormattedValue(formatter));
            }

            return string.Format("{0}}}", formattedString.Remove(formattedString.Length - 1));
        }

        public string DefaultFormatter { get; private set; }

        public object UnformattedValue { get; set; }

        public string ValueAsString { get; set; }

        public double ValueAsDouble { get; set; }

        public byte[] ValueAsBinary { get; set; }

        public System.DateTime? ValueAsDateTime { get; set; }

        public System.TimeSpan? ValueAsTimeSpan { get; set; }

        public VariableAttributes Attributes { get; }

        public bool IsHidden
        {
            get
            {
                //Always show arrays, hide elements within the array instead.
                return false;
            }
        }
    }
}
