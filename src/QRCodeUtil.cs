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
        public Bitmap GenerateQR(string text, int size = 3)
        {
            var qrGenerator = new QRCodeGenerator();
            var qrCodeData = qrGenerator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q);
            var qrCode = new QRCode(qrCodeData);
            var qrCodeImage = qrCode.GetGraphic(size);
            return qrCodeImage;
        }
    }
}
