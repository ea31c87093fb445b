/*
 * Pairs a display name with an integer value, as held in a parameter's Values list.
 */
namespace GARDEZO.Communication.FC.Parameter.Model
{
    public class FcConversionPair
    {
        public string Name { get; set; }

        public int Value { get; set; }
    }
}
