namespace GoogleMobileAds.Api {
    /// <summary>
    /// Represents an object that holds in-app purchase data.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The sku of a purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Notify ad player that purchase is finished
        /// </summary>
        void FinishPurchase();
    }
}
