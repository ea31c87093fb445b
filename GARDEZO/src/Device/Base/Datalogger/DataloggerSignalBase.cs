using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;

namespace GARDEZO.Device.Base.Datalogger
{
    /// <summary>
    /// This class provides the basic representation of a signal which can be logged by a datalogger
    /// This class is used when a signal can not be found in the device reference (or using no )
    /// </summary>
    public class DataloggerSignalBase : IDataloggerSignal
    {
        /// <summary>
        /// All fields are set once in the constructor; the signal is immutable after creation.
        /// </summary>
        private readonly string _name;
        private readonly uint _dataType;
        private readonly SignalCategoryType _category;
        private readonly bool _isReadOnlyParameter;
        private readonly string _comment;
        

        /// <summary>
        /// Signal constructor
        /// </summary>
        /// <param name="dataType">Datatype of the signal</param>
        /// <param name="name">The name of the signal</param>
        /// <param name="category">Which kind of signal</param>
        /// <param name="comment">A commment as described in the datalogger to identify the signal</param>
        public DataloggerSignalBase(uint dataType, string name, SignalCategoryType category, string comment) : this(dataType,name, null, category, comment)
        {
        }

        /// <summary>
        /// Signal constructor
        /// </summary>
        /// <param name="name">The name of the signal</param>
        /// <param name="category">Which kind of signal</param>
        /// <param name="comment">A comment as described in the datalogger to identify the signal</param>
        public DataloggerSignalBase(string name, SignalCategoryType category, string comment) : this( 0, name, null, category, comment)
        {
        }

        /// <summary>
        /// Signal constructor
        /// </summary>
        /// <param name="name">The name of the signal</param>
        /// /// <param name="reference">The reference of the signal if applicable (not possible if it is just a signal e.g. temperature on the PCB)</param>
        /// <param name="category">Which kind of signal</param>
        /// <param name="comment">A comment as described in the datalogger to identify the signal</param>
        public DataloggerSignalBase(string name, IReference reference, SignalCategoryType category, string comment) : this(0, name, reference, category, comment)
        {
        }

        /// <summary>
        /// Signal constructor
        /// </summary>
        /// <param name="dataType">Datatype of the signal</param>
        /// <param name="name">The name of the signal</param>
        /// <param name="reference">The reference of the signal if applicable (not possible if it is just a signal e.g. temperature on the PCB)</param>
        /// <param name="category">Which kind of signal</param>
        /// <param name="comment">A comment as described in the datalogger to identify the signal</param>
        /// <param name="isReadOnlyParameter">Defines wether the signal can be manipulated or not(by e.g. using signal insepction to simulate an error)</param>
        public DataloggerSignalBase(uint dataType, string name, IReference reference, SignalCategoryType category, string comment, bool isReadOnlyParameter = false)
        {
            _dataType = dataType;
            Reference = reference;
            _name = name;
            _category = category;
            _comment = comment;
            _isReadOnlyParameter = isReadOnlyParameter;
        }

        /// <summary>
        /// Name of the signal
        /// </summary>
        public string Name { get { return _name; } }
        
        /// <summary>
        /// The reference of the signal
        /// </summary>
        public IReference Reference { get; }
        
        /// <summary>
        /// Datatype of the signal
        /// </summary>
        public uint DataType { get { return _dataType; } }
        
        /// <summary>
        /// The category of the signal
        /// </summary>
        public SignalCategoryType Category { get { return _category; } }

        /// <summary>
        /// Defines if the signal is read only
        /// </summary>
        public bool IsReadOnlyParameter { get { return _isReadOnlyParameter; } }

        /// <summary>
        /// The comment of the signal
        /// </summary>
        public string Comment { get { return _comment; } }
    }
}
