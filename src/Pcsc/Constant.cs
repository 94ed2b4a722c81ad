/*
 * Named byte constants for the values zero, one, two, three and six.
 */
namespace Ralnono.Readers.Pcsc
{
    public static class Constant
    {
        public const byte ZERO = 0x00;
        public const byte ONE = 0x01;
        public const byte TWO = 0x02;
        public const byte THREE = 0x03;
        public const byte SIX = 0x06;
    }
}
