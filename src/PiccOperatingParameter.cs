namespace UsbNfcBasicDeviceProgramming
{
    /// <summary>The byte that the reader reads and writes for this setting.</summary>
    public class PiccOperatingParameter
    {
        private byte _RawOperatingParameter;
        public PiccOperatingParameter(byte raw)
        {
            _RawOperatingParameter = raw;
        }
        public byte getRawOperatingParameter()
        {
            return _RawOperatingParameter;
        }
    }
}
