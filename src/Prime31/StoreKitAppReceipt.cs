/*
 * Plain data shapes for an app receipt: a status code and environment around a nested receipt,
 * plus one in-app purchase item.
 */
namespace Prime31
{
    public class StoreKitAppReceipt
    {
        public int status;
        public string environment;
        public StoreKitReceipt receipt;
    }

    /// <summary>
    /// Every item field, including quantity and the millisecond dates, is a string, so callers must
    /// parse numbers themselves.
    /// </summary>
    public class StoreKitReceiptInAppItem
    {
        public string quantity;
        public string product_id;
        public string transaction_id;
        public string original_transaction_id;
        public string purchase_date;
        public string purchase_date_ms;
        public string purchase_date_pst;
        public string original_purchase_date;
        public string original_purchase_date_ms;
        public string original_purchase_date_pst;
        public string is_trial_period;
    }
}
