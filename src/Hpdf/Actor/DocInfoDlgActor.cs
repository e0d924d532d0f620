/*
 * Gives the document-information dialog a converter between the engine's document set and the
 * dialog's numbered slots, and takes everything else from HpdfDlgActor. Each Add lists a slot
 * number first and a document item third; in every entry the second and fourth numbers are equal
 * and the last two arguments are false and toEngineSetOnly. The slots run 2 and 3, then 7 to 22,
 * so slots 0, 1 and 4 to 6 get no mapping here.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using HpdfAppModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    class DocInfoDlgActor : HpdfDlgActor
    {
        #region overriden from HpdfDlgActor
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Built with 0 and the SetId that HpdfActor.OnInit copied from the command.
            // HpdfDlgActor.OnInit stores the converter, and OnPopup uses it for both ToDlgSet and
            // ToEngineSet.
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            // The file path and local path come first, at slots 2 and 3.
            converter.Add(
                2, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_FILEPATH, 1,
                false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                3, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_LOCALPATH, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            // Title, subject, author and keywords fill slots 7 to 10, in that order.
            converter.Add(
                7, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_TITLE, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                8, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_SUBJECT, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                9, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_AUTHOR, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                10, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_KEYWORDS, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            // Application, producer, creation date and modification date continue at slots 11 to
            // 14. Like the text fields, they use 1 in the second and fourth positions.
            converter.Add(
                11, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PDF_APPLICATION, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                12, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PDF_PRODUCER, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                13, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PDF_CREATEDATE, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                14, 1,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PDF_MODIFIEDDATE, 1,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            // From here on the entries use 5 instead of 1: first the security method at slot 15,
            // then one permission per slot.
            converter.Add(
                15, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_SECURITY_METHOD, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            // The permissions run printing 16, assembly 17, copying 18, copying for accessibility
            // 19, commenting 20, form fields 21 and signing 22.
            converter.Add(
                16, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_PRINTING, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                17, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_ASSEMBLY, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                18, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_COPYING, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                19, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_COPYING_FOR_ACCESSIBILITY, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                20, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_COMMENTING, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                21, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_FORMFIELD, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            converter.Add(
                22, 5,
                (int)HpdfSetId.HPDFSETID_DOCUMENT.HPDFITID_DOCUMENT_PERM_SIGNING, 5,
                false, 
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.toEngineSetOnly);

            // Because this converter is returned, OnPopup disposes the engine set after converting
            // it, and a dialog closed with OK yields a newly built engine set.
            return converter;
        }
        #endregion
    }
}
