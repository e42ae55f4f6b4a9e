/*
 * Builds ZPL label text for a barcode price tag through one lazily created shared instance.
 * GetZebraPrint picks a layout from the dimension value and the length of the name. Long names get
 * the same two-line layout in both dimensions, while short names get one text line and a barcode
 * placement that differs by dimension. Every layout opens with ^XA, places fields at ^FO x,y
 * origins, draws a Code 128 barcode with ^BC and ends with ^XZ, so each returned string is one
 * complete label.
 */
using System;
using System.Text;

namespace Retail.Util
{
    public sealed class BarcodeUtil
    {
        /// <summary>
        /// Holds the single instance; it stays null until Instance is first read.
        /// </summary>
        private static BarcodeUtil barcodeUtil;

        private BarcodeUtil()
        {
        }
        public static BarcodeUtil Instance
        {
            get
            {
                // The first read creates the instance and later reads return that same object; the
                // private constructor leaves this getter as the only way to get one.
                if (barcodeUtil == null)
                {
                    barcodeUtil = new BarcodeUtil();
                }
                return barcodeUtil;
            }
        }

        /// <summary>
        /// itemName must not be null, since both supported branches read its Length; barcode, price
        /// and currency are appended as given.
        /// </summary>
        public string GetZebraPrint(string itemName, 
                                    string barcode, 
                                    string price, 
                                    string currency, 
                                    int dimension)
        {
            if (dimension == 1)
            {
                // Names longer than 32 characters are split at the first space found from index
                // 31, so the second half keeps its leading space; with no space there the name is
                // split after its 32nd character.
                if (itemName.Length > 32)
                {
                    int idx = itemName.IndexOf(" ", 31);
                    if (idx < 0) idx = 32;
                    // Worked example: in a 40-character name whose first space at or after index
                    // 31 is at 35, str1 gets 35 characters and str2 gets 5 characters starting
                    // with that space.
                    string str1 = itemName.Substring(0, idx);
                    string str2 = itemName.Substring(idx, (itemName.Length-idx));
                    StringBuilder sb = new StringBuilder();

                    // ^FB600,1,0,C makes a 600-dot-wide, one-line, centred field block, and ^LRY
                    // turns on reverse printing of fields.
                    sb.AppendLine("^XA");
                    sb.AppendLine("^FB600,1,0,C");
                    sb.AppendLine("^LRY");
                    sb.AppendLine("^FO130,80^AC^FD");
                    sb.AppendLine(str1);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^FO370,100^AC^FD");
                    sb.AppendLine(str2);
                    sb.AppendLine("^FS");
                    // ^BY1,2,120 sets a 1-dot module width, a wide-to-narrow ratio of 2 and a
                    // 120-dot height for the ^BC field, which is placed at y 120, below the second
                    // name line at y 100.
                    sb.AppendLine("^BY1,2,120");
                    sb.AppendLine("^FO330,120^BC^FD");
                    sb.AppendLine(barcode);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^FO370,260^AC^FD");
                    // Price and currency share one ^FD field, and AppendLine follows each of them
                    // with a line break.
                    sb.AppendLine(price);
                    sb.AppendLine(currency);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^XZ");

                    return sb.ToString();
                }
                else
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("^XA");
                    sb.AppendLine("^FB600,1,0,C");
                    sb.AppendLine("^LRY");
                    sb.AppendLine("^FO130,80^AC^FD");
                    sb.AppendLine(itemName);
                    sb.AppendLine("^FS");
                    // A short name leaves room for a wider barcode: 2-dot modules, 100 dots high,
                    // starting further left at x 240.
                    sb.AppendLine("^BY2,2,100");
                    sb.AppendLine("^FO240,110^BC^FD");
                    sb.AppendLine(barcode);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^FO360,240^AC^FD");
                    sb.AppendLine(price);
                    sb.AppendLine(currency);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^XZ");

                    return sb.ToString();
                }
            }
            else if (dimension == 2)
            {
                // Dimension 2 uses a shorter 24-character limit, splitting at the first space from
                // index 23, or after the 24th character when there is none.
                if (itemName.Length > 24)
                {
                    int idx = itemName.IndexOf(" ", 23);
                    if (idx < 0) idx = 24;
                    string str1 = itemName.Substring(0,idx);
                    string str2 = itemName.Substring(idx,(itemName.Length-idx));
                    StringBuilder sb = new StringBuilder();

                    // Apart from the shorter split limit, this layout matches the dimension 1
                    // long-name layout field for field.
                    sb.AppendLine("^XA");
                    sb.AppendLine("^FB600,1,0,C");
                    sb.AppendLine("^LRY");
                    sb.AppendLine("^FO130,80^AC^FD");
                    sb.AppendLine(str1);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^FO370,100^AC^FD");
                    sb.AppendLine(str2);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^BY1,2,120");
                    sb.AppendLine("^FO330,120^BC^FD");
                    sb.AppendLine(barcode);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^FO370,260^AC^FD");
                    sb.AppendLine(price);
                    sb.AppendLine(currency);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^XZ");

                    return sb.ToString();
                }
                else
                {
                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine("^XA");
                    sb.AppendLine("^FB600,1,0,C");
                    sb.AppendLine("^LRY");
                    sb.AppendLine("^FO130,80^AC^FD");
                    sb.AppendLine(itemName);
                    sb.AppendLine("^FS");
                    // This short-name layout keeps 1-dot modules at x 330 and moves the price up
                    // to y 220.
                    sb.AppendLine("^BY1,2,100");
                    sb.AppendLine("^FO330,100^BC^FD");
                    sb.AppendLine(barcode);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^FO370,220^AC^FD");
                    sb.AppendLine(price);
                    sb.AppendLine(currency);
                    sb.AppendLine("^FS");
                    sb.AppendLine("^XZ");

                    return sb.ToString();
                }
            }
            else
            {
                // Any dimension other than 1 or 2 yields null instead of a label, so callers must
                // check the result.
                return null;
            }
        }
    }
}
