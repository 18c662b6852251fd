using System;

/// <summary>
/// Billing used in the editor, driven by StoreController.EditorBillingSettings.
/// </summary>
public class EditorBillingService {
	/// <summary>
	/// A product the editor billing pretends the store knows, listed in the editor settings.
	/// </summary>
	[Serializable]
	public class IAPProductData {
	}
}
