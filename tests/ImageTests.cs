/*
 * Exercises the image helpers end to end: QR and barcode output is verified by decoding it with
 * ZXing, and the bitmap conversions by checking sizes and single pixel colours. Filled makes solid
 * test bitmaps at a fixed resolution, and HasPixel with IsDark looks for any dark or coloured ink
 * rather than an exact layout.
 */
using Retail.Util;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Xunit;
using ZXing;

public class ImageTests
{
    private static Bitmap Filled(int width, int height, Color color)
    {
        var bitmap = new Bitmap(width, height);
        bitmap.SetResolution(96, 96); // libgdiplus leaves a new bitmap at 0 dpi, where Windows gives 96
        using (Graphics g = Graphics.FromImage(bitmap))
            g.Clear(color);
        return bitmap;
    }

    private static bool HasPixel(Image image, Func<Color, bool> test)
    {
        var bitmap = (Bitmap)image;
        // Scans column by column and stops at the first pixel that passes the test.
        return Enumerable.Range(0, bitmap.Width).Any(x => Enumerable.Range(0, bitmap.Height).Any(y => test(bitmap.GetPixel(x, y))));
    }

    private static bool IsDark(Color c) => c.GetBrightness() < 0.3;

    [Fact]
    public void QRCodeImageReadsBack()
    {
        // The QR bitmap is square and must decode back to exactly the encoded text.
        Bitmap qr = QRCodeUtil.Instance.GenerateQR("https://shop.example/receipt/42", 4);
        Assert.Equal(qr.Width, qr.Height);
        Assert.Equal("https://shop.example/receipt/42", new BarcodeReader().Decode(qr).Text);
    }

    [Fact]
    public void ImageConversions()
    {
        BitMapUtil util = BitMapUtil.Instance;
        var photo = Filled(800, 600, Color.Red);

        byte[] png = util.ImageToByteArray(photo);
        Image back = util.ByteArrayToImage(png);
        Assert.Equal(new Size(800, 600), back.Size);
        // A null image gives an empty byte array and an empty array gives a null image, neither
        // throwing.
        Assert.Empty(util.ImageToByteArray(null));
        Assert.Null(util.ByteArrayToImage(new byte[0]));

        Assert.Equal("image/png", util.GetEncoder(ImageFormat.Png).MimeType);
        // Scaling by a percentage keeps the aspect ratio, 800 by 600 at 50 becoming 400 by 300,
        // whereas scaling to a Size stretches to it exactly.
        Assert.Equal(new Size(400, 300), util.Scaling(photo, 50).Size);
        Assert.Equal(new Size(80, 20), util.Scaling(photo, new Size(80, 20)).Size);
        // RGBtoColor tolerates spaces around the comma-separated parts.
        Assert.Equal(Color.FromArgb(10, 20, 30), util.RGBtoColor("10, 20,30"));

        // ResizeImage takes an Image, PNG bytes or the same bytes as Base64, and gives the exact
        // target size for each.
        Assert.Equal(new Size(30, 40), util.ResizeImage(photo, new Size(30, 40)).Size);
        Assert.Equal(new Size(30, 40), util.ResizeImage(png, new Size(30, 40)).Size);
        Assert.Equal(new Size(30, 40), util.ResizeImage(Convert.ToBase64String(png), new Size(30, 40)).Size);
    }

    [Fact]
    public void MonoConversionInvertsAroundTheThreshold()
    {
        var source = Filled(2, 1, Color.White);
        source.SetPixel(1, 0, Color.Black);
        // The mono conversion inverts, turning the white pixel black and the black one white;
        // raising the threshold to 1 leaves the white pixel white.
        Bitmap mono = BitMapUtil.Instance.ConvertAsMono(source);
        Assert.Equal(Color.Black.ToArgb(), mono.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.White.ToArgb(), mono.GetPixel(1, 0).ToArgb());
        Assert.Equal(Color.White.ToArgb(), BitMapUtil.Instance.ConvertAsMono(source, 1f).GetPixel(0, 0).ToArgb());
    }

    [Fact]
    public void PreserveAspectPadsOnlyWhenWhiteIsAsked()
    {
        var wide = Filled(400, 200, Color.Blue);
        byte[] png = BitMapUtil.Instance.ImageToByteArray(wide);

        // Without padding, 400 by 200 fitted into 100 by 100 gives 100 by 50; with white padding
        // the canvas is the full 100 by 100, the picture sits centred vertically and the band
        // above it is white.
        Assert.Equal(new Size(100, 50), BitMapUtil.Instance.ResizeImagePreserveAspect(wide, new Size(100, 100), false).Size);
        var padded = (Bitmap)BitMapUtil.Instance.ResizeImagePreserveAspect(png, new Size(100, 100), true);
        Assert.Equal(new Size(100, 100), padded.Size);
        Assert.Equal(Color.White.ToArgb(), padded.GetPixel(50, 5).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), padded.GetPixel(50, 50).ToArgb());
        // When the target already has the source's two-to-one ratio, no padding is added.
        Assert.Equal(new Size(100, 50), BitMapUtil.Instance.ResizeImagePreserveAspect(Convert.ToBase64String(png), new Size(100, 50), true).Size);
    }

    [Fact]
    public void BarcodeImageOfTheAskedSize()
    {
        Image image = BitMapUtil.Instance.GetBarcodeLibImage(BarcodeLib.TYPE.CODE128, "12345678", BarcodeLib.AlignmentPositions.CENTER,
            BarcodeLib.LabelPositions.BOTTOMCENTER, RotateFlipType.RotateNoneFlipNone, Color.Black, Color.White, 300, 100, true);
        // The barcode is drawn to exactly the requested size, and its bottom ten rows hold dark
        // label text on a white background.
        Assert.Equal(new Size(300, 100), image.Size);
        Assert.Equal("12345678", new BarcodeReader().Decode((Bitmap)image).Text);
        Bitmap label = ((Bitmap)image).Clone(new Rectangle(0, 90, 300, 10), image.PixelFormat);
        Assert.True(HasPixel(label, IsDark));
        Assert.Equal(Color.White.ToArgb(), label.GetPixel(5, 5).ToArgb());

        Image turned = BitMapUtil.Instance.GetBarcodeLibImage(BarcodeLib.TYPE.CODE128, "ROT-90", BarcodeLib.AlignmentPositions.CENTER,
            BarcodeLib.LabelPositions.BOTTOMCENTER, RotateFlipType.Rotate90FlipNone, Color.Black, Color.White, 200, 80, false);
        // A quarter-turn rotation swaps the dimensions, 200 by 80 becoming 80 by 200, so the image
        // is turned back before decoding.
        Assert.Equal(new Size(80, 200), turned.Size);
        turned.RotateFlip(RotateFlipType.Rotate270FlipNone);
        Assert.Equal("ROT-90", new BarcodeReader().Decode((Bitmap)turned).Text);
    }

    [Fact]
    public void NarrowBarcodeIsScaledDownAndBadTextGivesBlank()
    {
        Image narrow = BitMapUtil.Instance.GetBarcodeLibImage(BarcodeLib.TYPE.CODE128, "12345678", BarcodeLib.AlignmentPositions.CENTER,
            BarcodeLib.LabelPositions.BOTTOMCENTER, RotateFlipType.RotateNoneFlipNone, Color.Black, Color.White, 20, 100, false);
        // A width of 20 still gives a 20 by 100 image that contains dark bars, so the bars are
        // scaled down to fit.
        Assert.Equal(new Size(20, 100), narrow.Size);
        Assert.True(HasPixel(narrow, IsDark));

        // Text EAN-13 cannot encode, letters or a blank, yields an all-white image of the
        // requested size instead of an exception.
        foreach (string text in new[] { "88012ABC67893", " " })
        {
            Image blank = BitMapUtil.Instance.GetBarcodeLibImage(BarcodeLib.TYPE.EAN13, text, BarcodeLib.AlignmentPositions.CENTER,
                BarcodeLib.LabelPositions.BOTTOMCENTER, RotateFlipType.RotateNoneFlipNone, Color.Black, Color.White, 120, 60, true);
            Assert.Equal(new Size(120, 60), blank.Size);
            Assert.False(HasPixel(blank, c => c.ToArgb() != Color.White.ToArgb()));
        }
    }

    [Fact]
    public void TextImagesAndBase64()
    {
        // Without size arguments the text image is 230 by 30; the colour overload draws in the
        // given colour at the given size.
        Bitmap text = ConvertUtil.CreateImageFromText("Total 1,500");
        Assert.Equal(new Size(230, 30), text.Size);
        Assert.True(HasPixel(text, IsDark));
        Bitmap red = ConvertUtil.CreateImageFromText("Paid", Color.Red, 60, 20);
        Assert.True(HasPixel(red, c => c.R > 200 && c.G < 100));

        // The Base64 text decodes to bytes that load back at the same size.
        string base64 = ConvertUtil.ToBase64String(red, ImageFormat.Png);
        Assert.Equal(new Size(60, 20), BitMapUtil.Instance.ByteArrayToImage(Convert.FromBase64String(base64)).Size);
    }
}
