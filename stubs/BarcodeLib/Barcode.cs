// Stand-in for the BarcodeLib library, which no package registry serves here: only the members that
// Retail.Util calls. ZXing.Net encodes the symbology; this class draws the bars at the asked size.
using System;
using System.Collections.Generic;
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace BarcodeLib
{
    public enum TYPE { CODE128, CODE39, CODE93, EAN13, EAN8, UPCA, UPCE, Interleaved2of5, Codabar, MSI }

    public enum AlignmentPositions { CENTER, LEFT, RIGHT }

    public enum LabelPositions { TOPLEFT, TOPCENTER, TOPRIGHT, BOTTOMLEFT, BOTTOMCENTER, BOTTOMRIGHT }

    public class Barcode : IDisposable
    {
        private static readonly BarcodeFormat[] Formats =
        {
            BarcodeFormat.CODE_128, BarcodeFormat.CODE_39, BarcodeFormat.CODE_93, BarcodeFormat.EAN_13, BarcodeFormat.EAN_8,
            BarcodeFormat.UPC_A, BarcodeFormat.UPC_E, BarcodeFormat.ITF, BarcodeFormat.CODABAR, BarcodeFormat.MSI
        };

        public bool IncludeLabel { get; set; }
        public AlignmentPositions Alignment { get; set; }
        public LabelPositions LabelPosition { get; set; } = LabelPositions.BOTTOMCENTER;
        public RotateFlipType RotateFlipType { get; set; }

        /// <summary>
        /// Draws the bars in foreColor on backColor at exactly width x height, with the text above or
        /// under them as LabelPosition says when IncludeLabel. Throws when the width gives less than
        /// one pixel per module, or when the text can't be encoded in the symbology.
        /// </summary>
        public Image Encode(TYPE iType, string StringToEncode, Color foreColor, Color backColor, int width, int height)
        {
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            BitMatrix bars = new MultiFormatWriter().encode(StringToEncode, Formats[(int)iType], 0, 0, hints);
            int moduleWidth = width / bars.Width;
            if (moduleWidth < 1)
                throw new ArgumentException(string.Format("{0} modules need a width of at least {0} pixels", bars.Width));

            int barsWidth = bars.Width * moduleWidth;
            int left = Alignment == AlignmentPositions.LEFT ? 0
                     : Alignment == AlignmentPositions.RIGHT ? width - barsWidth
                     : (width - barsWidth) / 2;

            Bitmap image = new Bitmap(width, height);
            image.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(image))
            using (Brush brush = new SolidBrush(foreColor))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, height / 8), GraphicsUnit.Pixel))
            {
                g.Clear(backColor);
                int barsHeight = IncludeLabel ? height - font.Height : height;
                int barsTop = IncludeLabel && LabelPosition <= LabelPositions.TOPRIGHT ? font.Height : 0;
                for (int x = 0; x < bars.Width; x++)
                {
                    if (bars[x, 0])
                        g.FillRectangle(brush, left + x * moduleWidth, barsTop, moduleWidth, barsHeight);
                }
                if (IncludeLabel)
                {
                    var format = new StringFormat
                    {
                        Alignment = (int)LabelPosition % 3 == 0 ? StringAlignment.Near
                                  : (int)LabelPosition % 3 == 2 ? StringAlignment.Far
                                  : StringAlignment.Center
                    };
                    g.DrawString(StringToEncode, font, brush, new RectangleF(0, barsTop > 0 ? 0 : barsHeight, width, font.Height), format);
                }
            }
            image.RotateFlip(RotateFlipType);
            return image;
        }

        public void Dispose()
        {
        }
    }
}
