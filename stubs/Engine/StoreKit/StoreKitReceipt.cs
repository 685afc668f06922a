// Stand-in for Prime31's StoreKit plugin: the receipt that src/Prime31/StoreKitAppReceipt carries.
// There is no App Store here; no purchase is ever made, so a receipt holds nothing.
namespace Prime31
{
    public class StoreKitReceipt
    {
    }
}
