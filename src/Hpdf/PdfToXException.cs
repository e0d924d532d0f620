/*
 * Exception that carries a PdfToX conversion status in the public PdfToXResult field, with the
 * default message.
 */
using System;
namespace Hpdf
{
    public class PdfToXException : Exception
    {
        public PdfToX.ConversionResultStatus PdfToXResult;
        
        public PdfToXException(PdfToX.ConversionResultStatus result):base()
        {
            PdfToXResult = result;
        }
    }
}
