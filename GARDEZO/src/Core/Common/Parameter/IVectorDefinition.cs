/*
 * Read-only vector layout: byte id, type and item length; short variable counts, length and size;
 * and first, first-free and last positions given both as indices and as offsets.
 */
namespace GARDEZO.Core.Common.Parameter
{
    public interface IVectorDefinition
    {
        byte ID { get; }

        byte Type { get; }

        byte ItemLength { get; }

        short VariableMaxNum { get; }

        short VariableNum { get; }

        short FirstIndex { get; }

        short FirstFreeIndex { get; }

        short LastIndex { get; }

        short VectorLength { get; }

        short VectorSize { get; }

        short FirstOffset { get; }
        
        short FirstFreeOffset { get; }

        short LastOffset { get; }
    }
}
