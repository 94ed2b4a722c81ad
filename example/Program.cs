/*
 * Runs one pass against the first reader PC/SC lists: it connects directly, prints the reader name
 * and firmware text, sets the buzzer duration from the first argument, then prints the buzzer and
 * LED values the reader reports.
 */
using System;
using System.Text;
using UsbNfcBasicDeviceProgramming;

namespace Example
{
    /// <summary>Sets the buzzer duration given as the argument on the first reader, and reads back what it holds.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                string[] readers = new Acr1251U_1252U().listReaders();
                Acr1251U_1252U reader = new Acr1251U_1252U(readers[0]);
                reader.connectDirect();
                Console.WriteLine("Reader: " + reader.readerName);
                byte[] firmware = reader.getFirmwareVersion();
                // The reply has a five-byte header before the text, so decoding starts at index 5
                // and covers the remaining Length - 5 bytes.
                Console.WriteLine("Firmware: " + Encoding.ASCII.GetString(firmware, 5, firmware.Length - 5));
                // A missing argument, a non-number or a value above 255 throws here and ends in
                // the catch below with exit code 1.
                reader.setBuzzerStatus(byte.Parse(args[0]));
                Console.WriteLine("Buzzer duration: " + reader.getBuzzerStatus());
                Console.WriteLine("LED status: " + reader.getLedStatus().getRawLedStatus().ToString("X2"));
                reader.disconnect();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
