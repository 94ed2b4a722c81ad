namespace UsbNfcBasicDeviceProgramming
{
    /// <summary>The byte that the reader reads and writes for this setting.</summary>
    public class LedStatus
    {
        private byte _RawLedStatus;
        public LedStatus(byte raw)
        {
            _RawLedStatus = raw;
        }
        public byte getRawLedStatus()
        {
            return _RawLedStatus;
        }
    }
}
