namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents an object that verifies and handles in-app purchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Callback invoked when an in-app purchase has occurred.
        /// </summary>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Checks if the purchase detail includes a valid sku.
        /// </summary>
        /// <param name="sku">The sku of a product for a purchase</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Content to verify in app purchase is valid.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
