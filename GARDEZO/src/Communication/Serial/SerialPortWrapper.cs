/*
 * Keeps the underlying stream from being finalized while the port is open: Open suppresses
 * finalization of BaseStream, and Dispose re-registers it before the base disposal. Errors from
 * touching BaseStream, such as after a failed Open, are swallowed.
 */
using System;

namespace GARDEZO.Communication.Serial
{
    public class SerialPortWrapper : System.IO.Ports.SerialPort
    {
        public new void Open()
        {
            try
            {
                base.Open();
            }
            finally
            {
                try
                {
                    GC.SuppressFinalize(BaseStream);
                }
                catch { }
            }
        }

        public new void Dispose()
        {
            Dispose(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Container != null)
                {
                    Container.Dispose();
                }
            }

            try
            {
                GC.ReRegisterForFinalize(BaseStream);
            }
            catch { }

            base.Dispose(disposing);
        }
    }
}
