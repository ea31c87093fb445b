/*
 * Holds the port name, fixed at construction, and a changeable baud rate; Name shows 0 as "auto",
 * for example Serial(COM3:auto).
 */
namespace GARDEZO.Communication.Serial
{
    public class SerialPortSettings
    {
        public SerialPortSettings(string portName, int baudRate)
        {
            PortName = portName;
            BaudRate = baudRate;
        }

        public string PortName { get; private set; }
        public int BaudRate { get; set; }
        public string Name => $"Serial({PortName}:{(BaudRate == 0 ? "auto" : BaudRate.ToString())})";
    }
}
