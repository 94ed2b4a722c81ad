/*
 * Drives each public operation of Acr1251U_1252U against the first listed reader. Most tests write
 * a value, then read it back and compare. xUnit builds a new instance for each test, so every test
 * connects in the constructor and disconnects in Dispose. Replies start with a five-byte header,
 * and valueOf strips it so only the returned value is compared.
 */
using System;
using System.Linq;
using UsbNfcBasicDeviceProgramming;
using Xunit;

namespace Tests
{
    /// <summary>Each job of Acr1251U_1252U on the stand-in reader: writes a value and reads back what the reader holds.</summary>
    public class Acr1251U_1252UTests : IDisposable
    {
        private readonly Acr1251U_1252U reader;

        public Acr1251U_1252UTests()
        {
            reader = new Acr1251U_1252U(new Acr1251U_1252U().listReaders()[0]);
            reader.connectDirect();
        }

        public void Dispose()
        {
            reader.disconnect();
        }

        private static byte[] valueOf(byte[] response)
        {
            // Drops the five-byte reply header. The firmware test shows that byte 4 of that header
            // holds the count of the bytes that follow it.
            return response.Skip(5).ToArray();
        }

        [Fact]
        public void reachReader()
        {
            Assert.Contains(reader.readerName, reader.listReaders());
            // Once disconnected, the card handle is zero, so the next control call must fail with
            // the PC/SC invalid-handle code.
            reader.disconnect();
            Exception e = Assert.Throws<Exception>(() => reader.getBuzzerStatus());
            Assert.Contains("0x80100003", e.Message);
            // The test reconnects here because Dispose will disconnect again.
            reader.connectDirect();
            reader.setBuzzerStatus(2);
            Assert.Equal(2, reader.getBuzzerStatus());
        }

        [Fact]
        public void reachReaderErrors()
        {
            Exception unknown = Assert.Throws<Exception>(() => new Acr1251U_1252U("No such reader").connectDirect());
            // 0x80100009 is the PC/SC unknown-reader result, and the message begins with the name
            // of the call that failed.
            Assert.Contains("SCardConnect: 0x80100009", unknown.Message);
            // A reader object that was never connected has no card handle, so even a read must
            // throw.
            Assert.Throws<Exception>(() => new Acr1251U_1252U(reader.readerName).getLedStatus());
        }

        [Fact]
        public void firmwareVersion()
        {
            byte[] firmware = reader.getFirmwareVersion();
            // Byte 4 of the header must equal the number of bytes after the header, and the
            // firmware text must be at least two printable ASCII characters.
            Assert.Equal(firmware.Length - 5, firmware[4]);
            Assert.True(firmware[4] > 1);
            Assert.All(valueOf(firmware), b => Assert.InRange(b, (byte)0x20, (byte)0x7E));
        }

        [Fact]
        public void ledStatus()
        {
            Assert.Equal(0x0B, reader.setLedStatus(new LedStatus(0x0B)).getRawLedStatus());
            Assert.Equal(0x0B, reader.getLedStatus().getRawLedStatus());
        }

        [Fact]
        public void buzzerDuration()
        {
            reader.setBuzzerStatus(7);
            Assert.Equal(7, reader.getBuzzerStatus());
        }

        [Fact]
        public void ledBuzzerBehaviorPicc()
        {
            Assert.Equal(0x8F, reader.setLedBuzzerBehaviorPicc(new LedBuzzerBehaviorPicc(0x8F)).getRawLedBuzzerBehaviorPicc());
            Assert.Equal(0x8F, reader.readLedBuzzerBehaviorPicc().getRawLedBuzzerBehaviorPicc());
        }

        [Fact]
        public void piccOperatingParameter()
        {
            Assert.Equal(0x03, reader.setPiccOperatingParameter(new PiccOperatingParameter(0x03)).getRawOperatingParameter());
            Assert.Equal(0x03, reader.readPiccOperatingParameter().getRawOperatingParameter());
        }

        [Fact]
        public void automaticPiccPolling()
        {
            Assert.Equal(0x8B, reader.setAutomaticPiccPolling(new AutoPiccPollingSettings(0x8B)).getRawPollingSettings());
            Assert.Equal(0x8B, reader.readAutomaticPiccPolling().getRawPollingSettings());
        }

        [Fact]
        public void serialNumber()
        {
            reader.setSerialNumber(new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, valueOf(reader.readSerialNumber()));
            // After locking, a later set must be ignored, so {6} does not replace {4, 5}, and
            // writes take effect again only after unlockSerialNumber.
            reader.setAndLockSerialNumber(new byte[] { 4, 5 });
            reader.setSerialNumber(new byte[] { 6 });
            Assert.Equal(new byte[] { 4, 5 }, valueOf(reader.readSerialNumber()));
            reader.unlockSerialNumber();
            reader.setSerialNumber(new byte[] { 7 });
            Assert.Equal(new byte[] { 7 }, valueOf(reader.readSerialNumber()));
        }

        [Fact]
        public void ppsSetting()
        {
            Assert.Equal(new byte[] { 0x11 }, valueOf(reader.setDevicePPSSetting(0x11)));
            Assert.Equal(new byte[] { 0x11 }, valueOf(reader.readPPSSetting()));
            // The 1252 form of the setting is stored and returned as two bytes, unlike the single
            // byte used by the other form.
            Assert.Equal(new byte[] { 0x21, 0x21 }, valueOf(reader.setDevicePPSSetting1252(0x21)));
            Assert.Equal(new byte[] { 0x21, 0x21 }, valueOf(reader.readPPSSetting1252()));
            reader.setCurerntPPSSetting(PPS_SETTING.FASTEST_MODE);
            Assert.Equal(PPS_SETTING.FASTEST_MODE, reader.getCurrentPPSSetting());
        }

        [Fact]
        public void c2OutputFormat()
        {
            reader.sendC2OutputFormat(2, 1);
            Assert.Equal(new byte[] { 2, 1 }, valueOf(reader.readC2OutputFormat()));
        }

        [Fact]
        public void c2KeyboardLayout()
        {
            reader.sendC2KeyboardLayout(6);
            Assert.Equal(new byte[] { 6 }, valueOf(reader.readC2KeyboardLayout()));
        }

        [Fact]
        public void c2Characters2Add()
        {
            reader.SendC2Characters2Add(0x2C, 0x0D);
            Assert.Equal(new byte[] { 0x2C, 0x0D }, valueOf(reader.readC2Characters2Add()));
            reader.SendC2Characters2Add(0x23, 0x2D, 0x0A);
            // When three values are passed, the first one is read back last: (0x23, 0x2D, 0x0A)
            // comes back as 0x2D, 0x0A, 0x23.
            Assert.Equal(new byte[] { 0x2D, 0x0A, 0x23 }, valueOf(reader.readC2Characters2Add()));
            reader.SendC2CharactersCus(0x23, 0x2D, 0x0A, new byte[] { 1, 2, 3, 4 }, new byte[] { 5, 6, 7, 8 }, new byte[] { 9, 10, 11, 12 });
            // After the three reordered values, the readback lists the arrays as second, third,
            // first: {5..8}, {9..12}, {1..4}.
            Assert.Equal(new byte[] { 0x2D, 0x0A, 0x23, 5, 6, 7, 8, 9, 10, 11, 12, 1, 2, 3, 4 }, valueOf(reader.readC2Characters2Add()));
        }

        [Fact]
        public void c2BuzzerLedControl()
        {
            reader.sendC2BuzzerLEDCtrl(0x15);
            Assert.Equal(new byte[] { 0x15 }, valueOf(reader.readC2BuzzerLEDCtrl()));
        }

        [Fact]
        public void c2HostMode()
        {
            reader.sendC2HostMode(0x02);
            Assert.Equal(new byte[] { 0x02 }, valueOf(reader.readC2HostMode()));
        }

        [Fact]
        public void bluetoothHid()
        {
            Assert.Equal(new byte[] { 0x06, 0x03 }, valueOf(reader.sendACR1552BLEHID(0x03)));
            // The two-byte value in the setter's reply must match what this raw escape command
            // reads back.
            Assert.Equal(new byte[] { 0x06, 0x03 }, valueOf(reader.sendEscapeCommand(new byte[] { 0xE0, 1, 0, 0x4B, 0 })));
        }

        [Fact]
        public void escapeCommand()
        {
            // Here the whole reply is compared with no header stripped, and the raw command must
            // change the value that getBuzzerStatus reports, which the next line checks.
            Assert.Equal(new byte[] { 0xE1, 0, 0, 0, 1, 0x33 }, reader.sendEscapeCommand(new byte[] { 0xE0, 0, 0, 0x28, 1, 0x33 }));
            Assert.Equal(0x33, reader.getBuzzerStatus());
        }
    }
}
