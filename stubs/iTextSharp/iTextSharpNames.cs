// Adapter, not the real iTextSharp: classic iTextSharp is not served, iTextSharp.LGPLv2.Core is.
// It gives the controllers the two member names they call and hands on to that package.
namespace iTextSharp.text.html.simpleparser
{
    public class HTMLWorker : HtmlWorker
    {
        public HTMLWorker(IDocListener document) : base(document) { }
    }
}

namespace iTextSharp.text.pdf
{
    public static class PdfContentByteNames
    {
        public static void SetRGBColorFill(this PdfContentByte contentByte, int red, int green, int blue)
        {
            contentByte.SetRgbColorFill(red, green, blue);
        }
    }
}
