namespace UsbNfcBasicDeviceProgramming
{
    /// <summary>The byte that the reader reads and writes for this setting.</summary>
    public class LedBuzzerBehaviorPicc
    {
        private byte _RawLedBuzzerBehaviorPicc;
        public LedBuzzerBehaviorPicc(byte raw)
        {
            _RawLedBuzzerBehaviorPicc = raw;
        }
        public byte getRawLedBuzzerBehaviorPicc()
        {
            return _RawLedBuzzerBehaviorPicc;
        }
    }
}
