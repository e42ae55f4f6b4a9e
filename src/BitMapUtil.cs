/*
 * Image helpers on System.Drawing, reached through one lazily created shared instance. Byte arrays
 * and base64 text are decoded to an Image by ByteArrayToImage and then passed to ResizeImage or
 * ResizeImagePreserveAspect, which draw into a new bitmap. The decoded source is disposed inside
 * those overloads, and the new image goes to the caller, who must dispose it. Other members
 * threshold pixels to black and white, scale by percent or exact size, parse comma-separated RGB
 * text, and render barcodes with BarcodeLib, searching for a width it accepts.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Retail.Util
{
    public class BitMapUtil
    {
        /// <summary>
        /// Single shared instance, created on the first read of Instance and returned on every
        /// later read.
        /// </summary>
        private static BitMapUtil m_BitMapUtil;

        private BitMapUtil()
        {
        }

        public static BitMapUtil Instance
        {
            get
            {
                if (m_BitMapUtil == null)
                {
                    m_BitMapUtil = new BitMapUtil();
                }

                return m_BitMapUtil;
            }
        }

        public Bitmap ConvertAsMono(Bitmap bitmap)
        {
            try
            {
                // Uses 0.2 as the threshold, on the 0-to-1 scale that Color.GetBrightness returns.
                return ConvertAsMono(bitmap, 0.2F);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a new 32-bit ARGB bitmap of the same size and leaves the input untouched; pixels
        /// are read and written one at a time with GetPixel and SetPixel, so cost grows with width
        /// times height.
        /// </summary>
        public Bitmap ConvertAsMono(Bitmap bitmap, float pThreshold)
        {
            try
            {
                Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

                Bitmap bitmap2 = new Bitmap(rect.Width, rect.Height, PixelFormat.Format32bppArgb);

                for (int i = 0; i < bitmap.Width; i++)
                {
                    for (int j = 0; j < bitmap.Height; j++)
                    {
                        // A pixel brighter than the threshold becomes black and any other becomes
                        // white; with the default 0.2, a grey of brightness 0.5 turns black and a
                        // dark pixel at 0.1 turns white.
                        bitmap2.SetPixel(i, j, bitmap.GetPixel(i, j).GetBrightness() > pThreshold ? Color.Black : Color.White);
                    }
                }
                return bitmap2;
            }
            catch
            {
                throw;
            }
        }

        public Image ByteArrayToImage(byte[] byteArray)
        {
            try
            {
                // Null or empty input gives null without an exception; any other bytes are decoded
                // by ImageConverter, and data it cannot decode raises an exception.
                if (byteArray == null || byteArray.Length.Equals(0))
                    return null;

                ImageConverter converter = new ImageConverter();
                return (Image)converter.ConvertFrom(byteArray);
            }
            catch
            {
                throw;
            }
        }

        public byte[] ImageToByteArray(Image image)
        {
            try 
            {
                // A null image gives an empty array, so a zero length means no image.
                if (image == null)
                    return new byte[0];

                ImageConverter converter = new ImageConverter();
                return (byte[])converter.ConvertTo(image, typeof(byte[]));
            }
            catch
            {
                throw;
            }
        }

        public ImageCodecInfo GetEncoder(ImageFormat format)
        {
            try
            {
                // Returns the first codec from the GetImageDecoders list whose FormatID equals the
                // format's Guid, or null when none matches.
                ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
                foreach (ImageCodecInfo codec in codecs)
                {
                    if (codec.FormatID == format.Guid)
                    {
                        return codec;
                    }
                }
                return null;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 사진 비율 조절
        /// </summary>
        /// <param name="imgPhoto"></param>
        /// <param name="Percent"></param>
        /// <returns></returns>
        public Image Scaling(Image imgPhoto, Int32 Percent)
        {
            try
            {
                if (imgPhoto == null)
                    return null;

                // Percent is a whole-number percentage: 50 gives 0.5, so a 333 x 200 image becomes
                // 166 x 100, because the int cast drops the fraction of 166.5.
                Single nPercent = ((float)Percent / 100);

                Int32 oriWidth = imgPhoto.Width;
                Int32 oriHeight = imgPhoto.Height;

                Int32 newWidth = (int)(oriWidth * nPercent);
                Int32 newHeight = (int)(oriHeight * nPercent);

                return Scaling(imgPhoto, new Size(newWidth, newHeight));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 사진 크기 조절
        /// </summary>
        /// <param name="imgPhoto"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public Image Scaling(Image imgPhoto, Size size)
        {
            try
            {
                if (imgPhoto == null)
                    return null;

                Int32 oriWidth = imgPhoto.Width;
                Int32 oriHeight = imgPhoto.Height;
                Int32 newWidth = size.Width;
                Int32 newHeight = size.Height;

                Int32 sourceX = 0;
                Int32 sourceY = 0;
                Int32 destX = 0;
                Int32 destY = 0;

                // The target is 24-bit RGB with no alpha channel, so source transparency does not
                // carry over; the whole source is stretched to the new size without keeping its
                // aspect ratio.
                Bitmap bmPhoto = new Bitmap(newWidth, newHeight, PixelFormat.Format24bppRgb);

                Graphics grPhoto = Graphics.FromImage(bmPhoto);
                grPhoto.DrawImage(imgPhoto, new Rectangle(destX, destY, newWidth, newHeight),
                                            new Rectangle(sourceX, sourceY, oriWidth, oriHeight),
                                            GraphicsUnit.Pixel);

                // Only the Graphics is disposed here; the returned bitmap is the caller's to
                // dispose.
                grPhoto.Dispose();
                return bmPhoto;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// R,G,B 스트링을 Color 값으로 변환
        /// </summary>
        /// <param name="rgb"></param>
        /// <returns></returns>
        public Color RGBtoColor(String rgb)
        {
            try
            {
                // Expects text such as "255, 128, 0". Parts are trimmed before parsing and any
                // after the third are ignored; fewer than three parts throw
                // IndexOutOfRangeException, and a value outside 0 to 255 makes Color.FromArgb
                // throw.
                String[] s = rgb.Split(',');
                return Color.FromArgb(Int32.Parse(s[0].Trim()),
                                      Int32.Parse(s[1].Trim()),
                                      Int32.Parse(s[2].Trim()));
            }
            catch
            {
                throw;
            }
        }

        public Image ResizeImage(String base64, Size size)
        {
            // Invalid base64 makes Convert.FromBase64String throw FormatException; the decoded
            // image is disposed once ResizeImage has drawn it into a new bitmap.
            using (Image image = ByteArrayToImage(Convert.FromBase64String(base64)))
                return this.ResizeImage(image, size);
        }

        public Image ResizeImage(byte[] byteArray, Size size)
        {
            // A null or empty array decodes to null, and the Image overload turns that into a null
            // result.
            using (Image image = ByteArrayToImage(byteArray))
                return this.ResizeImage(image, size);
        }

        public Image ResizeImage(Image image, Size size)
        {
            if (image == null)
                return null;

            Rectangle r = new Rectangle(0, 0, size.Width, size.Height);
            // Copies the source resolution so that the result reports the same DPI as the input.
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // SourceCopy overwrites target pixels instead of blending them, and the
                // high-quality modes give bicubic resampling with smoothed edges.
                g.CompositingMode = CompositingMode.SourceCopy;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // TileFlipXY makes interpolation sample mirrored pixels beyond the border,
                    // which keeps a faint dark or transparent fringe off the edges of the result.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    g.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }
            return bitmap;
        }

        public Image ResizeImagePreserveAspect(String base64, Size size, bool whiteBackground)
        {
            using (Image image = ByteArrayToImage(Convert.FromBase64String(base64)))
                return this.ResizeImagePreserveAspect(image, size, whiteBackground);
        }

        public Image ResizeImagePreserveAspect(byte[] byteArray, Size size, bool whiteBackground)
        {
            using (Image image = ByteArrayToImage(byteArray))
                return this.ResizeImagePreserveAspect(image, size, whiteBackground);
        }

        public Image ResizeImagePreserveAspect(Image image, Size containerSize, bool whiteBackground)
        {
            if (image == null)
                return null;

            //The smallest ratio that fits the image in the container
            double resizeRatio = Math.Min((double)containerSize.Width / image.Width, (double)containerSize.Height / image.Height);
            // Example: a 400 x 100 image in a 200 x 100 container gives ratios 0.5 and 1.0, so the
            // ratio is 0.5 and the fitted size is 200 x 50; Convert.ToInt32 rounds to nearest,
            // with halves going to even.
            int newHeight = Convert.ToInt32(image.Height * resizeRatio);
            int newWidth = Convert.ToInt32(image.Width * resizeRatio);
            Image resized = ResizeImage(image, new Size(newWidth, newHeight));

            // Padding happens only when it is requested and the fitted image leaves a gap in
            // either direction; otherwise the fitted image itself is returned.
            if (whiteBackground && (resized.Size.Width < containerSize.Width || resized.Size.Height < containerSize.Height))
            {
                Bitmap background = new Bitmap(containerSize.Width, containerSize.Height);
                using (Graphics g = Graphics.FromImage(background))
                {
                    // Centres the image: for the 200 x 50 case above, x is 0 and y is 50 - 25 =
                    // 25, and the clamps keep the origin from going negative.
                    int x = (containerSize.Width / 2) - (resized.Width / 2);
                    int y = (containerSize.Height / 2) - (resized.Height / 2);
                    if (x < 0)
                    {
                        x = 0;
                    }
                    if (y < 0)
                    {
                        y = 0;
                    }

                    g.Clear(Color.White);
                    Rectangle r = new Rectangle(x, y, resized.Width, resized.Height);
                    // The canvas is painted from the source image, scaled into the centred
                    // rectangle; resized only supplies that size and is disposed before the canvas
                    // is returned.
                    g.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                }
                resized.Dispose();
                return background;
            }
            else
            {
                return resized;
            }
        }

        public Image GetBarcodeLibImage(BarcodeLib.TYPE iType,
                                        String StringToEncode,
                                        BarcodeLib.AlignmentPositions Alignment,
                                        BarcodeLib.LabelPositions LabelPosition,
                                        RotateFlipType rotateFlipType,
                                        Color ForeColor,
                                        Color BackColor,
                                        int Width,
                                        int Height,
                                        bool includeLable)
        {
            try
            {
                int encodeWidth = Width;
                bool isCreateImage = false;
                Image origImg = null;

                // A zero width or height, or blank text, skips encoding and falls to the branch
                // that builds a blank image of the requested size.
                if (Width != 0 && Height != 0 && !string.IsNullOrWhiteSpace(StringToEncode))
                {
                    using (BarcodeLib.Barcode b = new BarcodeLib.Barcode())
                    {
                        b.IncludeLabel = includeLable;
                        b.Alignment = Alignment;
                        b.LabelPosition = LabelPosition;
                        b.RotateFlipType = rotateFlipType;

                        try
                        {
                            origImg = b.Encode(iType, StringToEncode, ForeColor, BackColor, Width, Height);
                            isCreateImage = true;
                        }
                        catch
                        {
                            // When encoding at the requested width throws, a binary search over
                            // widths from Width to Width + 800 looks for the narrowest one that
                            // encodes. With Width 300 it first tries 700; a success sets e to 699
                            // and the next try is 499; a failure there sets s to 500, and so on
                            // until s passes e.
                            int s = encodeWidth;
                            int e = encodeWidth + 800;
                            for (; s <= e; )
                            {
                                encodeWidth = (s + e) / 2;

                                try
                                {
                                    Image encoded = b.Encode(iType, StringToEncode, ForeColor, BackColor, encodeWidth, Height);
                                    // Each success disposes the previous image, so only the
                                    // narrowest successful encoding is kept.
                                    origImg?.Dispose();
                                    origImg = encoded;
                                    isCreateImage = true;
                                    e = encodeWidth - 1;
                                }
                                catch
                                {
                                    s = encodeWidth + 1;
                                }
                            }
                        }
                    }
                }

                // Search results are never narrower than Width, so when encodeWidth differs from
                // Width the image is scaled back to Width x Height and the wider original is
                // disposed.
                if (isCreateImage)
                {
                    if (encodeWidth == Width)
                    {
                        return origImg;
                    }
                    else
                    {
                        using (origImg)
                            return this.ResizeImage(origImg, new Size(Width, Height));
                    }
                }
                else
                {
                    // When nothing could be encoded, a white bitmap of the requested size is
                    // returned instead.
                    Bitmap emptyImage = new Bitmap(Width, Height);
                    using (Graphics g = Graphics.FromImage(emptyImage))
                    {
                        g.Clear(Color.White);
                    }
                    return emptyImage;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
