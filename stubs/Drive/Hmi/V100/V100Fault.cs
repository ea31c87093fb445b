// Stand-in for one entry of a V100 drive's fault log (a device we lack).
namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// A fault the drive has logged: code, name, and whether it is still active.
    /// </summary>
    public class V100Fault
    {
        public V100Fault(uint code, string name, bool active)
        {
            Code = code;
            Name = name;
            Active = active;
        }

        public uint Code { get; }

        public string Name { get; }

        public bool Active { get; set; }
    }
}
