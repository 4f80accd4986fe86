// Stand-in for Motorola.Snapi (the SNAPI scanner driver and its wrapper are not available): the
// namespace ValsaVik imports. Without the driver no SNAPI scanner can be reached, so the manager
// opens nothing and lists no devices; ValsaVik reads its scanners from serial ports instead.
using System;
using System.Collections.Generic;

namespace Motorola.Snapi
{
    /// <summary>
    /// The SNAPI scanners attached to this machine.
    /// </summary>
    public sealed class BarcodeScannerManager
    {
        private static readonly BarcodeScannerManager instance = new BarcodeScannerManager();

        private BarcodeScannerManager()
        {
        }

        public static BarcodeScannerManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Raised with each scanned barcode; never raised here, since no scanner is open.
        /// </summary>
        public event EventHandler<string> DataReceived;

        /// <summary>
        /// Opens the SNAPI driver; false, as there is none.
        /// </summary>
        public bool Open()
        {
            return false;
        }

        /// <summary>
        /// The scanner IDs; none without the driver.
        /// </summary>
        public IList<string> GetDevices()
        {
            return new List<string>();
        }
    }
}
