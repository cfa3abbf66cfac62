/*
 * Declares the store operations: SKU setup, purchase, consume by token, restore, close, debug
 * logging.
 */
using UnityEngine;

internal interface StoreDefinition {
	void Initialize(string[] skus);
	void Purchase(string sku);
	void PurchaseAndConsume(string sku);
	void Restore();
	void Consume(string sku, string token);
	void Close ();
	void SetDebug(bool enabled);
}
