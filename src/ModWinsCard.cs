/*
 * Declares the winscard.dll entry points and constants Form1 needs. Each function returns a status
 * that callers compare with SCARD_S_SUCCESS, and handles come back through ref IntPtr parameters
 * that later calls take by value.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace NFC_Master_WiFi_NFC_Writer
{
    // The Windows smart-card API (PC/SC, winscard.dll): the calls and constants that Form1 uses.
    [StandardModule]
    internal sealed class ModWinsCard
    {
        public const int SCARD_S_SUCCESS = 0;
        public const int SCARD_SCOPE_USER = 0;
        public const int SCARD_SHARE_DIRECT = 3;
        public const int SCARD_PROTOCOL_UNDEFINED = 0;
        public const int SCARD_LEAVE_CARD = 0;

        [DllImport("winscard.dll")]
        public static extern int SCardEstablishContext(int dwScope, IntPtr pvReserved1, IntPtr pvReserved2, ref IntPtr phContext);

        /// <summary>
        /// With no CharSet set, the ANSI variant is bound, so pcchReaders counts bytes. A null
        /// mszReaders returns only the size needed, which UpdateReader uses to size its buffer.
        /// </summary>
        [DllImport("winscard.dll")]
        public static extern int SCardListReaders(IntPtr hContext, byte[] mszGroups, byte[] mszReaders, ref int pcchReaders);

        [DllImport("winscard.dll")]
        public static extern int SCardConnect(IntPtr hContext, string szReader, int dwShareMode, int dwPreferredProtocols, ref IntPtr phCard, ref int pdwActiveProtocol);

        [DllImport("winscard.dll")]
        public static extern int SCardControl(IntPtr hCard, int dwControlCode, byte[] lpInBuffer, int nInBufferSize, byte[] lpOutBuffer, int nOutBufferSize, ref int lpBytesReturned);

        [DllImport("winscard.dll")]
        public static extern int SCardDisconnect(IntPtr hCard, int dwDisposition);
    }
}
