/*
 * EncryptUtil must round-trip any text, including non-ASCII characters, and turn input it did not
 * produce into an empty string rather than an exception.
 */
using Retail.Util;
using System;
using Xunit;

public class EncryptUtilTests
{
    [Fact]
    public void EncryptedTextDecryptsBack()
    {
        string secret = EncryptUtil.Instance.EncryptString("Card 4111-1111 한글");
        Assert.DoesNotContain("4111", secret);
        Assert.Equal("Card 4111-1111 한글", EncryptUtil.Instance.DecryptString(secret));
        Assert.Equal("", EncryptUtil.Instance.EncryptString(""));
    }

    [Fact]
    public void TextThatIsNotItsOwnDecryptsToEmpty()
    {
        // Both malformed Base64 and a well-formed block of zero bytes decrypt to empty text.
        Assert.Equal("", EncryptUtil.Instance.DecryptString("not base64!"));
        Assert.Equal("", EncryptUtil.Instance.DecryptString(Convert.ToBase64String(new byte[16])));
    }
}
