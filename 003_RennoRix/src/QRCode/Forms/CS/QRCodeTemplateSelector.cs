/*
 * Picks the row template for a scanned code: SendedQRCode when its Sended flag is true, otherwise
 * QRCode, which also covers null and items of any other type.
 */
using Xamarin.Forms;

namespace RennoRix.QRCode.Forms.CS
{
    /// <summary>
    /// Odoslaný kód zobrazí šablónou SendedQRCode, neodoslaný šablónou QRCode.
    /// </summary>
    public class QRCodeTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SendedQRCode { get; set; }
        public DataTemplate QRCode { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is SQLite_Database.QRCode rlc_QRCode && rlc_QRCode.Sended ? SendedQRCode : QRCode;
        }
    }
}
