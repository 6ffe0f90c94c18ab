/// <summary>
/// StoreKit 트랜잭션 생성 이벤트 상태
/// </summary>
public enum StoreKitTransactionState {
	Purchasing,
	Purchased,
	Failed,
	Restored,
	Deferred
}
