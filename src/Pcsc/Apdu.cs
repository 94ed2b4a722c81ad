namespace Ralnono.Readers.Pcsc
{
    /// <summary>A command to the reader and the response it gave.</summary>
    public class Apdu
    {
        public byte[] data;
        public int lengthExpected;
        public byte[] response;
    }
}
