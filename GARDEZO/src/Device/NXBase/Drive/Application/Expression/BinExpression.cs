/*
 * Holds two sub-expressions and a Function delegate, and evaluates to that delegate applied to
 * both operand values, computed afresh on each read of Value.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public class BinExpression : IExpression
    {
        private readonly IExpression _exp1;
        private readonly IExpression _exp2;
        private readonly Function _function;

        public BinExpression(IExpression exp1, IExpression exp2, Function function)
        {
            _exp1 = exp1;
            _exp2 = exp2;
            _function = function;

        }

        public long Value
            => _function(_exp1.Value, _exp2.Value);

        public string ValueAsString
            => null;

        /// <summary>
        /// Takes the larger operand size. For example, a size 2 operand and a size 4 operand give
        /// 4.
        /// </summary>
        public int Size => (_exp1.Size >= _exp2.Size) ? _exp1.Size : _exp2.Size;

        public string Name { get; private set; }
    }
}
