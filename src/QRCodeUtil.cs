/*
 * Renders text as a QR code bitmap through QRCoder, using one lazily created instance.
 */
using QRCoder;
using System.Drawing;

namespace Retail.Util
{
    public sealed class QRCodeUtil
    {
        private static QRCodeUtil util;
        public static QRCodeUtil Instance
        {
            get
            {
                if (util == null)
                {
                    util = new QRCodeUtil();
                }
                return util;
            }
        }
        private QRCodeUtil()
        {
        }
        /// <summary>
        /// Uses error-correction level Q. size is the number of pixels per module, so the default 3
        /// draws each module as a 3×3 block. The caller owns the returned Bitmap and must dispose
        /// it.
        /// </summary>
        public Bitmap GenerateQR(string text, int size = 3)
        {
            using var qrGenerator = new QRCodeGenerator();
            using var qrCodeData = qrGenerator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q);
            using var qrCode = new QRCode(qrCodeData);
            return qrCode.GetGraphic(size);
        }
    }
}
