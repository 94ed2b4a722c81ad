/*
 * Wraps the winscard.dll calls needed to list readers, open a direct connection and send control
 * commands. One PC/SC context is created on first need and shared by listReaders and
 * connectDirect, and connectDirect stores the connection handle in card. A subclass sets
 * operationControlCode and apduCommand and then calls sendCardControl, which fills
 * apduCommand.response. disconnect closes the handle and then the context. Any nonzero PC/SC
 * result is turned into an Exception that names the call.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Ralnono.Readers.Pcsc
{
    /// <summary>
    /// A reader reached through the PC/SC smart-card service (winscard.dll).
    /// </summary>
    public abstract class PcscReader
    {
        /// <summary>
        /// These values match the constants the PC/SC API defines under the same names.
        /// </summary>
        private const uint SCARD_SCOPE_USER = 0;
        private const uint SCARD_SHARE_DIRECT = 3;
        private const uint SCARD_PROTOCOL_UNDEFINED = 0;
        private const uint SCARD_LEAVE_CARD = 0;

        [DllImport("winscard.dll")]
        private static extern int SCardEstablishContext(uint dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext);

        [DllImport("winscard.dll")]
        private static extern int SCardReleaseContext(IntPtr hContext);

        [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
        private static extern int SCardListReaders(IntPtr hContext, string mszGroups, byte[] mszReaders, ref uint pcchReaders);

        [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
        private static extern int SCardConnect(IntPtr hContext, string szReader, uint dwShareMode, uint dwPreferredProtocols, out IntPtr phCard, out uint pdwActiveProtocol);

        [DllImport("winscard.dll")]
        private static extern int SCardDisconnect(IntPtr hCard, uint dwDisposition);

        [DllImport("winscard.dll")]
        private static extern int SCardControl(IntPtr hCard, uint dwControlCode, byte[] lpInBuffer, uint cbInBufferSize, byte[] lpOutBuffer, uint cbOutBufferSize, out uint lpBytesReturned);

        /// <summary>
        /// IntPtr.Zero means not open; establishContext and disconnect depend on this.
        /// </summary>
        private IntPtr context = IntPtr.Zero;
        private IntPtr card = IntPtr.Zero;

        public string readerName;
        /// <summary>
        /// Subclasses must set this and apduCommand before each sendCardControl call.
        /// </summary>
        protected uint operationControlCode;
        protected Apdu apduCommand;

        public abstract byte[] getFirmwareVersion();

        /// <summary>Names of the readers that PC/SC knows.</summary>
        public string[] listReaders()
        {
            establishContext();
            uint length = 0;
            // The first call passes no buffer, so PC/SC only reports the length needed; the second
            // call fills a buffer of that length.
            check("SCardListReaders", SCardListReaders(context, null, null, ref length));
            byte[] names = new byte[length];
            check("SCardListReaders", SCardListReaders(context, null, names, ref length));
            // The names come back as one null-separated list ending in a double null, so
            // "A\0B\0\0" splits into ["A", "B"] once the empty entries are removed.
            return Encoding.ASCII.GetString(names, 0, (int)length).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Connects to the reader itself, with no card needed.</summary>
        public void connectDirect()
        {
            // readerName must already be set; direct sharing with no protocol reaches the reader
            // even when no card is present.
            establishContext();
            uint activeProtocol;
            check("SCardConnect", SCardConnect(context, readerName, SCARD_SHARE_DIRECT, SCARD_PROTOCOL_UNDEFINED, out card, out activeProtocol));
        }

        public void disconnect()
        {
            // The card handle is closed before the context that owns it, and both are zeroed so
            // the next connectDirect creates a new context.
            check("SCardDisconnect", SCardDisconnect(card, SCARD_LEAVE_CARD));
            card = IntPtr.Zero;
            check("SCardReleaseContext", SCardReleaseContext(context));
            context = IntPtr.Zero;
        }

        /// <summary>Sends apduCommand.data as an escape command and keeps the reply in apduCommand.response.</summary>
        protected void sendCardControl()
        {
            // The reply can be at most lengthExpected bytes; with lengthExpected 64 and 6 bytes
            // returned, response holds exactly those 6 bytes.
            byte[] buffer = new byte[apduCommand.lengthExpected];
            uint returned;
            check("SCardControl", SCardControl(card, operationControlCode, apduCommand.data, (uint)apduCommand.data.Length, buffer, (uint)buffer.Length, out returned));
            apduCommand.response = new byte[returned];
            Array.Copy(buffer, apduCommand.response, returned);
        }

        private void establishContext()
        {
            // A context that already exists is reused, so calling listReaders and then
            // connectDirect needs only one context.
            if (context != IntPtr.Zero)
            {
                return;
            }
            check("SCardEstablishContext", SCardEstablishContext(SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, out context));
        }

        private static void check(string call, int result)
        {
            if (result != 0)
            {
                // X8 prints negative PC/SC codes as unsigned hex, so a result of -2146435069
                // produces "0x80100003", the text the tests match on.
                throw new Exception(call + ": 0x" + result.ToString("X8"));
            }
        }
    }
}
