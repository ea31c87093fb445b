/*
 * Describes one parameter to FcParameterService: its number, index, data type code and decimal
 * conversion index, plus a name and named values.
 */
using System;
using System.Collections.Generic;

using GARDEZO.Core.Transport.FC.Parameter;

namespace GARDEZO.Communication.FC.Parameter.Model
{
    public class FcParameter : IFcParameter
    {
        public string Name { get; set; }

        public string Id { set
        {
            // An Id of the form "g-n" sets the number to g×100 + n, so "3-02" gives 302. Text
            // without a dash, or with non-numeric parts, throws.
            var split = value.Split('-');

            var index = Convert.ToByte(split[0]);

            ParameterNumber = (ushort)(Convert.ToUInt16(split[1]) + (index * 100));
        }
        }

        public short ConversionIndex { get; set; }

        public byte DataType { get; set; }

        public List<FcConversionPair> Values { get; set; }

        public byte ParameterIndex { get; set; }
        public ushort ParameterNumber { get; set; }
    }
}
