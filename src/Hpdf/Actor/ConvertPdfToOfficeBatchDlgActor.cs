/*
 * Supplies a parameter-set converter bound to this actor's SetId that registers twelve entries.
 * Each entry pairs a slot from 0 to 11 with one HPDFSETID_PDF_TO_OFFICE item: the output format,
 * PDF path, output path and page range. The rest are the DOCX and XLSX options, the image
 * conversion type and DPI, and the OCR code and language.
 */
using Talretec.Controls;
using Talretec.Controls.Presentations.Xaml;
using Talretec.Controls.Widgets;
using Hpdf.Define;

namespace Hpdf.Actor
{
    class ConvertPdfToOfficeBatchDlgActor : HpdfDlgActor
    {
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The converter is built fresh on each call and returned to the caller, and every
            // entry added below belongs to this one instance.
            Talretec.Office.Dlg.ParameterSetConverter converter =
                new Talretec.Office.Dlg.ParameterSetConverter(0, this.SetId);

            // Slots run 0 to 11 in order with no gaps, and the second and fourth arguments always
            // match each other. They are 1 for the PDF path, output path, page range and OCR
            // language, and 5 for every other entry.
            converter.Add(0, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_FORMAT, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(1, 1, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PDF_PATH, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(2, 1, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OUT_PATH, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(3, 1, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_PAGE_RANGE, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(4, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_DOCX_IMODE, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(5, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_DOCX_SUPPORT_RTL, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(6, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_XLSX_SINGLE_TABLE, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(7, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_XLSX_TABLES_FROM_CONTENT, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            // Like every other entry, this one passes false and ConvertDir.Both.
            converter.Add(8, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_IMAGE_CONVERSION_TYPE, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(9, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_IMAGE_PAGE_DPI, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            converter.Add(10, 5, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_CODE, 5, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);
            // Slot 11 is the last one and each slot number is used once, so the next free slot is
            // 12.
            converter.Add(11, 1, (int)HpdfSetId.HPDFSETID_PDF_TO_OFFICE.HPDFITID_PDF_TO_OFFICE_OCR_LANGUAGE, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);

            return converter;

        }

    }
}
